/*
 * Serializable weapon record with price, currency, purchase flag and base stats that Weapon adds
 * upgrade bonuses to.
 */
using System;

[Serializable]
public class BaseWeapon
{
	public string Name;
	public int Price;
	public Enums.CoinType PriceType;
	public int BaseDamage;
	public int BaseRange;
	public int BaseStability;
	public int BaseMaxZoom;
	public int BaseClipSize;
	public float BaseReloadTime;
	public bool Purchased;
}
