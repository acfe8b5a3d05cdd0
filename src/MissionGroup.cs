/*
 * Serializable named group of missions with completion and show-target flags.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MissionGroup
{
	public string Name;
	public int Id;
	public bool Completed;
	public bool ShowTarget;
	public List<Mission> Missions;
}
