/*
 * Plays a slow-motion bullet shot. FireBullet freezes game time, spawns the "Bullet" resource,
 * places the bullet camera beside it and sets State to 1. Update then advances a state machine on
 * unscaled time, because scaled time is frozen: State 1 slides the bullet forward for 2 s with the
 * camera trailing, and State 2 flies it to the target. Finished then restores time, hides and
 * destroys the bullet and schedules the controller's camera deactivation. Start must run first
 * because FireBullet uses BulletCam.
 */
using UnityEngine;

public class CreateBullet : MonoBehaviour
{
    GameObject Bullet;

    Transform Model;

    Camera BulletCam;

    bool IsFired;
    float StartTime;
    Quaternion StartRot;
    Vector3 StartPos;
    Vector3 TargetPos;

    public PlayScreenController PlayScreenCtrl;

    int State;

    Vector3 BulletInitialPos;
    Vector3 CamMaxPos;

    float Distance;
    float StartToTargetTime;

    // Use this for initialization
    void Start()
    {
        BulletCam = GameObject.FindGameObjectWithTag("BulletCam").GetComponent<Camera>();
    }

    public void FireBullet(Vector3 StartPosition, Vector3 TargetPosition, Quaternion Rot)
    {
        Time.timeScale = 0f;
        BulletCam.enabled = true;
        PlayScreenCtrl.BulletCamActivated();
        BulletCam.transform.rotation = Rot;
        Bullet = Instantiate(Resources.Load("Bullet")) as GameObject;
        Model = Bullet.transform.Find("Model");
        Bullet.transform.rotation = Rot;
        Bullet.transform.position = StartPosition;
        // The bullet starts 0.8 units behind the muzzle point along its forward axis, and State 1
        // carries it to 0.6 units ahead, both in the bullet's rotated frame.
        BulletInitialPos = Bullet.transform.TransformPoint(new Vector3(0, 0, -0.8f));
        StartPos = Bullet.transform.TransformPoint(new Vector3(0, 0, 0.6f));
        Bullet.transform.position = BulletInitialPos;
        Distance = Vector3.Distance(StartPosition, TargetPosition);
        // Flight takes one second per 10 units, so a 50-unit shot gives a StartToTargetTime of 5
        // s.
        StartToTargetTime = Distance / 10f;
        CamMaxPos = Bullet.transform.TransformPoint(new Vector3(0, 0, -3));
        BulletCam.transform.position = Bullet.transform.TransformPoint(new Vector3(-0.3f, 0, -0.35f));
        IsFired = true;
        StartTime = Time.unscaledTime;
        TargetPos = TargetPosition;
        State = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (!IsFired)
            return;
        
        Vector3 f = new Vector3(-0.15f, 0, -0.35f);
        Vector3 s = new Vector3(0.06f, 0, -0.15f);
        switch (State)
        {
            case 1:
                float diff = (Time.unscaledTime - StartTime);
                float finalTime = diff / 2;
                Bullet.transform.position = Vector3.Lerp(BulletInitialPos, StartPos, finalTime);
                Vector3 bulletRot = Model.transform.localRotation.eulerAngles;
                // Spins the model 2 degrees about its local z axis each frame, so the spin speed
                // follows the frame rate.
                Model.localRotation = Quaternion.Euler(bulletRot.x, bulletRot.y, bulletRot.z + 2.0f);
                BulletCam.transform.position = Bullet.transform.TransformPoint(f);
                if (diff > 2)
                {
                    State = 2;
                    StartTime = Time.unscaledTime;
                }
                break;
            case 2:
                float diff2 = Time.unscaledTime - StartTime;
                float finalTime2 = diff2 / StartToTargetTime;
                Bullet.transform.position = Vector3.Lerp(StartPos, TargetPos, finalTime2);
                Vector3 bulletRot2 = Model.transform.localRotation.eulerAngles;
                Model.localRotation = Quaternion.Euler(bulletRot2.x, bulletRot2.y, bulletRot2.z + 2.0f);
                // The camera offset eases from f toward s but stops updating 0.2 s before arrival
                // (4.8 s into a 5 s flight), so the camera stays put while the bullet reaches the
                // target.
                if (diff2 < StartToTargetTime - 0.2f)
                {
                    Vector3 bulletCamPos = Vector3.Lerp(f, s, finalTime2 * 0.9f);

                    BulletCam.transform.position = Bullet.transform.TransformPoint(bulletCamPos);
                }
                if (diff2 > StartToTargetTime)
                {
                    State = 3;
                    Finished();
                }
                break;
        }

    }

    private void Finished()
    {
        // Time scale is restored before the Invoke call, because Invoke delays run on scaled time
        // and would never elapse at scale 0.
        Time.timeScale = 1f;
        Model.gameObject.SetActive(false);
        PlayScreenCtrl.Invoke("BulletCamDeactivated", 0.5f);
        Destroy(Bullet);
    }
}
