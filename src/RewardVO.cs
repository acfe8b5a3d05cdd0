/*
 * Serializable reward of coins and energy, used for a mission's first win or its replays.
 */
using System;
using UnityEngine;

[Serializable]
public class RewardVO
{
	public int Coin;
	public int Energy;
}
