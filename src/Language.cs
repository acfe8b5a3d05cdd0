/*
 * One language's name, id, level file name and key-to-text word map.
 */
using System.Collections.Generic;
using UnityEngine;

public class Language
{
    public string Name;
    public int Id;
    public string LevelJsonName;
    public Dictionary<string, string> Words;
}
