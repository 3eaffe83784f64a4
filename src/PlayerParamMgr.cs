/*
 * Counts come from the prefab arrays only, so each param and info array must be at least as long
 * as its prefab array, or the getters throw for the last indices. Getters index straight into the
 * arrays with no range check and return the stored objects themselves, so changes to a returned
 * info stay on it.
 */
using UnityEngine;

/// <summary>
/// The bikes and riders: entry i of each bike array is bike i, and likewise for riders.
/// </summary>
public class PlayerParamMgr : ManagerBase<PlayerParamMgr>
{
    [SerializeField] private Player[] playerPrefabs;
    [SerializeField] private PlayerParam[] playerParams;
    [SerializeField] private PlayerParamInfo[] playerInfos;

    [SerializeField] private PlayerHuman[] humanPrefabs;
    [SerializeField] private HumanParam[] humanParams;
    [SerializeField] private PlayerParamInfo[] humanInfos;

    public int GetPlayerParamCount()
    {
        // The bike count; the gacha draws over bikes and riders together, bikes first.
        return playerPrefabs.Length;
    }

    public int GetHumanParamCount()
    {
        return humanPrefabs.Length;
    }

    public Player GetPlayerPrefab(int index)
    {
        return playerPrefabs[index];
    }

    public PlayerParam GetPlayerParam(int index)
    {
        return playerParams[index];
    }

    public PlayerParamInfo GetPlayerInfo(int index)
    {
        return playerInfos[index];
    }

    public PlayerHuman GetHumanPrefab(int index)
    {
        return humanPrefabs[index];
    }

    public HumanParam GetHumanParam(int index)
    {
        return humanParams[index];
    }

    public PlayerParamInfo GetHumanInfo(int index)
    {
        return humanInfos[index];
    }
}
