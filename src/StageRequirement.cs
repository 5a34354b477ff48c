/*
 * One stage's missions, filled from the Stages JSON by StageManager.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class StageRequirement
{
    public List<Mission> Missions;
}
