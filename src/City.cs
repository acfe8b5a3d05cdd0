/*
 * Serializable city holding a name, an id and its mission groups.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class City
{
	public string Name;
	public int Id;
	public List<MissionGroup> MissionGroups;
}
