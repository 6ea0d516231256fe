/*
 * Defines a Unity asset holding a list of rewards, each starting with a five-slot array of
 * image-name strings.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ScriptableReward", menuName = "Rewards", order = 1)]
public class ImageNameScriptable : ScriptableObject
{
    public List<Reward> ImageIndexList;
}

[System.Serializable]
public class Reward
{
    public string[] ImageName = new string[5];
}
