/*
 * One saved weapon entry, read by JsonUtility from the stored upgrade JSON.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeLevelParseHelper
{
    public int Ammo;
    public int Muzzle;
    public int Body;
    public int Grip;
    public int Scope;
    public int Clip;
    public string Name;
    public bool Purchased;

}
