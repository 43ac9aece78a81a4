/*
 * Serializable pairing of a level's parent object and time limit.
 */
using System;
using UnityEngine;

[Serializable]
public class Level
{
    public GameObject LevelParentObj;

    public int levelTimeInSeconds;
}
