/*
 * Works out a weapon's current stats from its base values plus the bonus of every upgrade level
 * already reached. WeaponUpgrades maps each upgrade slot to that slot's bonuses, keyed by level.
 * UpgradeLevels holds the level reached in each slot. Every stat getter walks all slots and levels
 * on each read, and nothing is cached.
 */
using System;
using System.Collections.Generic;

[Serializable()]
public class Weapon : BaseWeapon
{
	public Dictionary<Enums.Upgrade, int> UpgradeLevels;
	public Dictionary<Enums.Upgrade, Dictionary<int, WeaponUpgrade>> WeaponUpgrades;

	public int Damage
	{
		 get{
			int dmg = BaseDamage;
			foreach (var us in WeaponUpgrades)
			{
				foreach(var u in us.Value)
				{
					// A level counts when the slot's reached level is at least that level's key,
					// so bonuses add up. Example: base 10, level 1 gives +2 and level 2 gives +3.
					// At level 2 the result is 15, and at level 1 it is 12. A slot in
					// WeaponUpgrades that is missing from UpgradeLevels throws
					// KeyNotFoundException.
					dmg += UpgradeLevels[us.Key] >= u.Key ? u.Value.Damage : 0;
				}
			}
			return dmg;
		}
	}

	public int Range
	{
		 get{
			int range = BaseRange;
			foreach (var us in WeaponUpgrades)
			{
				foreach(var u in us.Value)
				{
					range += UpgradeLevels[us.Key] >= u.Key ? u.Value.Range : 0;
				}
			}
			return range;
		}
	}

	public int Stability
	{
		 get{
			int stability = BaseStability;
			foreach (var us in WeaponUpgrades)
			{
				foreach(var u in us.Value)
				{
					stability += UpgradeLevels[us.Key] >= u.Key ? u.Value.Stability : 0;
				}
			}
			return stability;
		}
	}

	public int MaxZoom
	{
		 get{
			int maxZoom = BaseMaxZoom;
			foreach (var us in WeaponUpgrades)
			{
				foreach(var u in us.Value)
				{
					maxZoom += UpgradeLevels[us.Key] >= u.Key ? u.Value.MaxZoom : 0;
				}
			}
			return maxZoom;
		}
	}

	public int ClipSize
	{
		 get{
			int clipSize = BaseClipSize;
			foreach (var us in WeaponUpgrades)
			{
				foreach(var u in us.Value)
				{
					clipSize += UpgradeLevels[us.Key] >= u.Key ? u.Value.ClipSize : 0;
				}
			}
			return clipSize;
		}
	}

	public float ReloadTime
	{
		 get{
			float reloadTime = BaseReloadTime;
			foreach (var us in WeaponUpgrades)
			{
				foreach(var u in us.Value)
				{
					// Reload bonuses are added too, so a negative delta shortens the reload.
					reloadTime += UpgradeLevels[us.Key] >= u.Key ? u.Value.ReloadTime : 0.0f;
				}
			}
			return reloadTime;
		}
	}
}
