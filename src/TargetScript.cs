/*
 * Drives a target along Route, whose points carry TargetActionData telling it to spawn, walk, run
 * or wait. Update starts the next action whenever the current one finishes, and running out of
 * points fails the mission as escaped. SetTargetObject binds the Citizen and NavMeshAgent that
 * Update reads, so it has to be called first.
 */
using UnityEngine;
using System;
using UnityEngine.AI;

public class TargetScript : MonoBehaviour {

    public GameObject[] Route;
    /// <summary>
    /// Index of the next Route point; it is advanced as each action begins.
    /// </summary>
    int NextActionIndex = 0;
    bool InAction;
    GameObject TargetObj;
    bool IsStarted = false;
    Citizen CitizenScript;
    NavMeshAgent NaviMesh;
    bool IsWalking = false;
    bool IsDead = false;
    bool TargetEscaped = false;
    PlayScreenController PlayScrnCtrl;
    public int MaterialIndex;
    TargetActionData actionData;

    public void SetTargetObject(GameObject targetObj)
    {
        TargetObj = targetObj;
        CitizenScript = TargetObj.GetComponent<Citizen>();
        NaviMesh = TargetObj.GetComponent<NavMeshAgent>();
        IsStarted = true;
        CitizenScript.Health = LevelsManager.Instance.ActiveMission.Health;
    }

    void Start()
    {
        PlayScrnCtrl = GameObject.FindGameObjectWithTag("PlayScreenController").GetComponent<PlayScreenController>();
    }

    void ChangeAction()
    {
        // Nothing new starts while an action runs, or after the target has escaped or died.
        if (InAction || TargetEscaped || IsDead)
            return;

        if (NextActionIndex >= Route.Length)
        {
            TargetEscaped = true;

            PlayScrnCtrl.FailedMission(Enums.GameOverType.Escaped);

            Destroy(TargetObj);
            
            return;
        }
        else
        {
            IsWalking = false;
            GameObject NextAction = Route[NextActionIndex++];
            actionData = NextAction.GetComponent<TargetActionData>();
            InAction = true;

            switch (actionData.Type)
            {
                case Enums.Action.Spawn:
                    TargetObj.transform.position = NextAction.transform.position;
                    TargetObj.SetActive(true);
                    // Spawn finishes at once, so the next Update starts the following action.
                    InAction = false;
                    break;
                case Enums.Action.Walk:
                    CitizenScript.SetDestination(NextAction.transform.position, Enums.Action.Walk);
                    IsWalking = true;
                    break;
                case Enums.Action.Run:
                    CitizenScript.SetDestination(NextAction.transform.position, Enums.Action.Run);
                    IsWalking = true;
                    break;
                case Enums.Action.Wait:
                    CitizenScript.ActivateIdleState();
                    // The wait ends after actionData.Time seconds, when FinishWaitAction clears
                    // InAction.
                    Invoke("FinishWaitAction", actionData.Time);
                    break;
            }
        }
    }

    public void Escape()
    {
        InAction = false;
        // This jumps to the last point; with InAction cleared, the next Update runs there, and
        // finishing that run fails the mission as escaped.
        NextActionIndex = Route.Length - 1;
        GameObject NextAction = Route[NextActionIndex];
        // This overwrites the action type stored on the route point itself.
        NextAction.GetComponent<TargetActionData>().Type = Enums.Action.Run;
    }

    void FinishWaitAction()
    {
        InAction = false;
    }

	
	void Update () 
    {
        // Killing the target during an action whose CanDie is false cancels the pending success
        // and fails the mission on timing, once only.
        if (CitizenScript.IsDead && !actionData.CanDie && !IsDead)
        {
            IsDead = true;
            PlayScrnCtrl.CancelInvoke("SucceedMission");
            PlayScrnCtrl.FailedMission(Enums.GameOverType.Timing);
        }
        
        if (!IsStarted || CitizenScript.IsDead || TargetEscaped)
            return;


        if (!InAction)
        {
            ChangeAction();
            return;
        }
        // A walk ends when no path is pending, the agent is enabled and within stopping distance,
        // and it either has no path or has stopped moving.
        if (IsWalking)
            if (!NaviMesh.pathPending && NaviMesh.enabled == true)
                if (NaviMesh.remainingDistance <= NaviMesh.stoppingDistance)
                    if (!NaviMesh.hasPath || NaviMesh.velocity.sqrMagnitude == 0f)
                        InAction = false;
                    
	}
}
