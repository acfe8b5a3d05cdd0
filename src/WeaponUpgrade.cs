/*
 * One upgrade level's stat bonuses together with its slot, level number and price.
 */
using System;

[Serializable]
public class WeaponUpgrade : BaseWaponUpgrade
{
	public Enums.Upgrade Type;
	public int Level;
	public int Price;
}
