using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;


public class PlayerShooting : MonoBehaviour
{
    int damagePerShot = 20;                  // The damage inflicted by each bullet.
    float timeBetweenBullets = 0.3f;         // The time between each shot.
    float range = 100000f;                      // The distance the gun can fire.
    public PlayScreenController PlayScreenCtrl;
    public PlayerAnimations PlayerAnimController;
    float effectsDisplayTime = 0.2f;         // The proportion of the timeBetweenBullets that the effects will display for.


    float timer;                                    // A timer to determine when to fire.
    Ray shootRay;                                   // A ray from the gun end forwards.
    RaycastHit shootHit;                            // A raycast hit to get information about what was hit.
    RaycastHit[] shootHits;

    int shootableMask;                              // A layer mask so the raycast only hits things on the shootable layer.
    ParticleSystem gunParticles;                    // Reference to the particle system.
    LineRenderer gunLine;                           // Reference to the line renderer.
    AudioSource gunAudio;                           // Reference to the audio source.
    Light gunLight;                                 // Reference to the light component.


    int bulletCount;                                // The amount of bullets fired.


    public GameObject Bullet;
    public GameObject BulletHolder;
    GameObject[] bullets;                  // All of the bullets that are remaain to be fired.

    WeaponsManager WeaponsMngr;
    int possibleTargetMask;
    SoundManager SoundMngr;

    public GameObject Blood;          

    void Awake()
    {
        // Create a layer mask for the Shootable layer.
        shootableMask = LayerMask.GetMask("Shootable");
        possibleTargetMask = LayerMask.GetMask("PossibleTarget");
    }
	
    void Start()
    {
        SoundMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<SoundManager>();
        WeaponsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<WeaponsManager>();

        bullets = new GameObject[WeaponsMngr.SelectedWeapon.ClipSize];

        for (int i = 0; i < bullets.Length; i++)
        {
           GameObject bullet = Instantiate(Bullet);
           bullets[i] = bullet;
           bullet.transform.parent = BulletHolder.transform;
        }


        BulletCount = bullets.Length;

    }

    public int BulletCount
    {
        get
        {
            return bulletCount;
        }
        set
        {
            if (value < 0)
                value = 0;
            if (value > bullets.Length)
                value = bullets.Length;

            bulletCount = value;

            for (int i = 0; i < bullets.Length; i++)
            {
                bullets[i].GetComponent<Image>().color = (i < bulletCount) ? Color.white : new Color(0, 0, 0, 0.3f);
            }

            if (bulletCount == 0)
            {           
                PlayScreenCtrl.ReloadStarted();
                PlayerAnimController.Reload();
                InvokeRepeating("AddBullet", 0.3f, WeaponsMngr.SelectedWeapon.ReloadTime / WeaponsMngr.SelectedWeapon.ClipSize);
            }   
               
        
        }
    }

    void AddBullet()
    {
        if (BulletCount++ == bullets.Length)
        {
            CancelInvoke("AddBullet");
            PlayScreenCtrl.ReloadFinished();
        }
    }

    void Update()
    {
        if (!PlayScreenCtrl.IsGameStarted)
            return;
            
        // Add the time since Update was last called to the timer.
        timer += Time.deltaTime;
    }

    public void Shoot()
    {
        // If the time between shots hasn't passed, there are no bullets or a reload is running, don't shoot.
        if (timer < timeBetweenBullets || BulletCount <= 0 || PlayScreenCtrl.IsReloading)
            return;

            SoundMngr.Shoot.Play();

            float t = 0f;

            // Reset the timer of the shooting.
            timer = 0f;
            List<HitData> hitDatas = new List<HitData>();

            shootRay.origin = transform.position;
            shootRay.direction = transform.forward;

            Debug.DrawRay(transform.position, transform.forward * range, Color.green, 20f);
            // Perform the raycast against gameobjects on the possible target layer.
            shootHits = Physics.RaycastAll(shootRay, range, possibleTargetMask);

            for (int i = 0; i < shootHits.Length; i++)
            {
                shootHit = shootHits[i];

                Collider col1 = shootHit.collider;
                GameObject parentOfCol = shootHit.collider.gameObject;

                if (parentOfCol.tag == "Citizen" || parentOfCol.tag == "Target")
                {
                    MeshCollider col2 = parentOfCol.GetComponentInChildren<MeshCollider>();
                    MeshColliderUpdate colUpdate = parentOfCol.GetComponentInChildren<MeshColliderUpdate>();
                    Citizen cit = parentOfCol.GetComponent<Citizen>();

                    col1.enabled = false;
                    col2.enabled = true;
                    colUpdate.enabled = true;

                    colUpdate.UpdateCollider();
                    bool isBack = parentOfCol.transform.InverseTransformPoint(shootHit.point).z < 0f;

                    if (Physics.Raycast(shootRay, out shootHit, range, shootableMask))
                    {
                        bool isHS = parentOfCol.transform.InverseTransformPoint(shootHit.point).y > 1.65f;

                        hitDatas.Add(new HitData(cit, isBack, shootHit.distance, isHS) { Point = shootHit.point });

                        if (SettingsManager.IS_BLOOD_ACTIVE)
                        {
                            GameObject blood = Instantiate(Blood);
                            blood.transform.parent = parentOfCol.transform;
                            blood.transform.localPosition = parentOfCol.transform.InverseTransformPoint(shootHit.point);
                            blood.transform.rotation = Quaternion.LookRotation(shootHit.normal);
                        }
                    }

                    col1.enabled = true;
                    col2.enabled = false;
                    colUpdate.enabled = false;
                }
            }

            if (hitDatas.Count > 0)
            {
                hitDatas = hitDatas.OrderBy(x => x.Distance).ToList();
                
                hitDatas[0].Cit.Hit(hitDatas[0].IsBack, hitDatas[0].IsHeadShot);

                if (!PlayScreenCtrl.IsThereAnyTargetAlive())
                {
                    CreateBullet cb = GameObject.FindGameObjectWithTag("BulletScript").GetComponent<CreateBullet>();
                    cb.FireBullet(gameObject.transform.position, hitDatas[0].Point, gameObject.transform.rotation);

                    t = 0.1f; 
                }
            }

            GameObject[] tData;

            tData = GameObject.FindGameObjectsWithTag("Citizen");

            Citizen cData;

            for (int i = 0; i < tData.Length; i++) 
            {
                cData = tData[i].GetComponent<Citizen>();
                cData.RunForestRun();
            }

            TargetScript tMove;

            tData = GameObject.FindGameObjectsWithTag("TargetData");

            for (int i = 0; i < tData.Length; i++)
            {
                tMove = tData[i].GetComponent<TargetScript>();
                tMove.Escape();
            }

            Invoke("DecreaseBullet", t);
    }

    void DecreaseBullet()
    {
        BulletCount--;
    }
}


class HitData
{
    public bool IsBack;
    public bool IsHeadShot;
    public Citizen Cit;
    public float Distance;
    public Vector3 Point;

    public HitData()
    { }

    public HitData(Citizen cit, bool isBack, float distance, bool isHeadshot)
    {
        Cit = cit;
        IsBack = isBack;
        Distance = distance;
        IsHeadShot = isHeadshot;
    }
}
