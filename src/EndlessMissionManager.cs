/*
 * Loads a nested mission table (groups, then type lists, then missions) from the EndlessMissions
 * text asset in Resources, then sets each mission's Complete flag from saved player data. Awake
 * fills the lists before Start reads them, so the saved flags are looked up by the (i, j, k)
 * positions that the JSON order produces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EndlessMissionManager : MonoBehaviour
{
    public List<TotalMission> TotalMissions;
    private int _priceMissionEasy = 1;
    private int _priceMissionMedium = 2;
    private int _priceMissionHard = 3;

    #region General

    private static EndlessMissionManager _instance;
    public static EndlessMissionManager Instance
    {
        get
        {
            // The first access searches the scene and caches what it finds; the result stays null
            // if no instance exists.
            if (_instance == null)
            {
                _instance = FindObjectOfType<EndlessMissionManager>();
            }
            return _instance;
        }
    }

    #endregion

    #region UnityBehaviorMethods

    private void Awake()
    {
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("EndlessMissions").text, this);
    }

    private void Start()
    {
        SetCompleteFromDataToList();
    }

    private void Update()
    {
    }

    private void SetCompleteFromDataToList()
    {
        for (int i = 0; i < TotalMissions.Count; i++)
        {
            var data = TotalMissions[i];
            for (int j = 0; j < data.TypeMissions.Count; j++)
            {
                var mission = data.TypeMissions[j];
                for (int k = 0; k < mission.Missions.Count; k++)
                {
                    // Saved flags are keyed only by position, so reordering entries in the JSON
                    // moves each flag onto a different mission.
                    mission.Missions[k].Complete = PlayerPrefsManager.Instance.GetMissionComplete(i, j, k);
                }
            }
        }
    }
    #endregion
}

#region Class

[Serializable]
public class TotalMission
{
    public List<MissionRequirement> TypeMissions;
}
[Serializable]
public class MissionRequirement
{
    public List<EndlessMission> Missions;
}
[Serializable]
public class EndlessMission
{
    public EndlessAct Act;
    public int Amount;
    public bool Complete;
}

#endregion
