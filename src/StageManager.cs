using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the story stages and the stage being played. It lives on the persistent managers object,
/// so it keeps StageIndex across scene loads. Stages count from 1; StageRequirements[0] is unused.
/// </summary>
public class StageManager : MonoBehaviour
{
    [HideInInspector]
    public int StageIndex = 1;

    [HideInInspector]
    public bool NextPressed;

    public List<StageRequirement> StageRequirements;

    private static StageManager _instance;
    public static StageManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<StageManager>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // The JSON's top-level key is the field name StageRequirements.
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Stages").text, this);
    }

    /// <summary>
    /// Clears every mission of the current stage, in memory and in the saved flags.
    /// </summary>
    public void ReplayTheMission()
    {
        List<Mission> missions = StageRequirements[StageIndex].Missions;
        for (int i = 0; i < missions.Count; i++)
        {
            missions[i].Complete = false;
            PlayerPrefsManager.Instance.ResetStageMissionComplete(StageIndex, i);
        }
    }
}
