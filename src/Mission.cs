/*
 * Serializable mission data: the texts shown by the briefing and result panels, energy cost,
 * health, completion flag, and first and replay rewards.
 */
using System;
using UnityEngine;

[Serializable]
public class Mission
{
	public string Name;
	public string Description;
	public string Goal;
    public string FailMessage;
    public string SuccessMessage;

	public int EnergyConsume;
	public int Id;
    public int Health;
	public bool Completed;

	public RewardVO FirstReward;
	public RewardVO ReplayReward;
}
