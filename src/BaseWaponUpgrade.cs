/*
 * Serializable stat bonuses that one upgrade level adds to a Weapon.
 */
using System;

[Serializable]
public class BaseWaponUpgrade
{
	public int Damage;
	public int Range;
	public int Stability;
	public int MaxZoom;
	public int ClipSize;
	public float ReloadTime;
}
