/*
 * Drives one pedestrian. On Start, an object tagged "Citizen" picks a random "Spawn" point and
 * walks there through its NavMeshAgent, and Update destroys it once it has arrived and stopped.
 * Hit subtracts the selected weapon's damage from Health and calls Death at zero or below. Death
 * disables navigation, triggers a death animation and sinks the body, and killing a "Citizen"
 * fails the mission. NavMesh and AnimatorC are only assigned in Start, so SetDestination and the
 * animation methods need Start to have run.
 */
using UnityEngine;
using UnityEngine.AI;

public class Citizen : MonoBehaviour
{
    NavMeshAgent NavMesh;
    Transform Dest;
    public SkinnedMeshRenderer SMR;
    Animator AnimatorC;
    public int Health = 100;
    public bool IsDead;
    float DeathTime;
    Vector3 DeathEndPos;
    Vector3 DeathStartPos;
    private PlayScreenController PlayScrnCtrl;
    void Awake() {
    }
    void Start () {
        PlayScrnCtrl = GameObject.FindGameObjectWithTag("PlayScreenController").GetComponent<PlayScreenController>();
        AnimatorC = gameObject.GetComponent<Animator>();
        NavMesh = gameObject.GetComponent<NavMeshAgent>();
        GameObject[] spwns = GameObject.FindGameObjectsWithTag("Spawn");
        // GameController re-tags targets to "Target" right after instantiating them, before Start
        // runs, so targets skip this random walk.
        if (gameObject.tag == "Citizen")
        {
            Dest = spwns[Random.Range(0, spwns.Length)].GetComponent<Transform>();
            SetDestination(Dest.transform.position, Enums.Action.Walk);
        }
    }
    public void SetMaterial(Material mat)
    {
        SMR.material = mat;
    }
    public void SetDestination(Vector3 dest, Enums.Action action)
    {
        NavMesh.SetDestination(dest);
        if (action == Enums.Action.Walk)
        {
            WalkAnim();
        }
        if (action == Enums.Action.Run)
        {
            RunForestRun();
        }
    }
    public void ActivateIdleState()
    {
        AnimatorC.SetBool("Walk", false);
        AnimatorC.SetBool("Escape", false);
    }
    void Update () {
        if (IsDead)
        {
            // Lerp clamps its factor to 0..1, so the body reaches y -1.15 after 1.15 s and stays
            // there; after 0.575 s it is halfway down.
            float offsetTime = Time.time - DeathTime;
            float finalTime = offsetTime / 1.15f;
            gameObject.transform.position = Vector3.Lerp(DeathStartPos, DeathEndPos, finalTime);
            return;
        }
        if (!NavMesh.pathPending)
        {
            if (gameObject.tag == "Citizen" && NavMesh.remainingDistance <= NavMesh.stoppingDistance)
            {
                // Arrival needs the remaining distance to be within the stopping distance and
                // either no path or zero velocity, so a citizen that is still slowing down is not
                // removed.
                if (!NavMesh.hasPath || NavMesh.velocity.sqrMagnitude == 0f)
                {
                    if (gameObject)
                    {
                        Destroy(gameObject);
                    }
                }
            }
        }
    }
    public void Hit(bool isBack, bool isHeadshot)
    {
        Health -= WeaponsManager.Instance.SelectedWeapon.Damage;
        if (Health <= 0)
        {
            Death(isBack, isHeadshot);
        }
    }
    void Death(bool isBack, bool isHeadshot)
    {
        if (isHeadshot)
        {
            PlayScrnCtrl.SucceedPanel.GetComponent<SuccessHud>().UpdateHeadshot(25);
        }
        DeathStartPos = gameObject.transform.position;
        DeathEndPos = new Vector3(DeathStartPos.x, -1.15f, DeathStartPos.z);
        DeathTime = Time.time;
        Debug.Log(isBack);
        IsDead = true;
        NavMesh.enabled = false;
        // isBack true selects "DeathF" and false selects "DeathB".
        AnimatorC.SetBool(isBack ? "DeathF" : "DeathB", true);
        if(gameObject.tag=="Citizen")
        {
            PlayScrnCtrl.FailedMission(Enums.GameOverType.CitizenDead);
            return;
        }
    }
    public void RunForestRun()
    {
        NavMesh.speed = 3.6f;
        AnimatorC.SetBool("Escape", true);
         AnimatorC.SetBool("Walk", false);
    }
    public void WalkAnim()
    {
        NavMesh.speed = 1.5f;
        AnimatorC.SetBool("Escape", false);
        AnimatorC.SetBool("Walk", true);
    }
}
