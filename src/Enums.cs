/*
 * Groups the game's enums for screens, actor actions, upgrade slots, currencies and game-over
 * causes, and adds a string-to-enum parser.
 */
using UnityEngine;

public class Enums 
{
    public enum Screen
    {
        Splash,
        MainMenu,
        Weapon,
        WeaponUpgrade,
        WeaponBuy,
        Mission,
        Game
    }

    public enum Action
    {
        Spawn,
        Walk,
        Run,
        Wait,
        Speak
    }

    public enum Upgrade
    {
        Muzzle,
        Ammo,
        Body,
        Grip,
        Scope,
        Clip
    }

    public enum CoinType
    {
        Gold,
        Diamond
    }

	public enum GameOverType
	{
		Escaped,
		Timing,
        CitizenDead
	}

    /// <summary>
    /// Matching ignores case, so "gold" gives CoinType.Gold. An unknown name, or a T that is not an
    /// enum, throws ArgumentException.
    /// </summary>
    public static T ParseEnum<T>(string value)
    {
        return (T)System.Enum.Parse(typeof(T), value, true);
    }
}
