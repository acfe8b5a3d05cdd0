/*
 * Inspector-set angle limits in degrees that PlayerLook clamps its view to.
 */
using UnityEngine;

public class PlayerLookLimit : MonoBehaviour
{
    public int left;
    public int right;
    public int up;
    public int down;
}
