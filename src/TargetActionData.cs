/*
 * Per-route-point data: the action type, the wait time and whether the target may be killed there.
 */
using UnityEngine;
using System;

public class TargetActionData : MonoBehaviour 
{
    public float Time;
    public Enums.Action Type;
    public bool CanDie = true;
}
