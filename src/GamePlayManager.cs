/*
 * Tracks the counters of one play session (score, stars, skulls, ice cubes, wooden boxes, treasure
 * and per-item statistics) and turns each change into mission progress for story or endless
 * scenes. Counters are restored from PlayerPrefsManager in OnEnable, and part of them is written
 * back in GameOver, which also stops the spawners and drops the objects still on screen. In story
 * mode the public Increment* and Check* methods mark stage missions through StageManager and then
 * call CheckAllMissionComplete. That call re-evaluates every mission and shows success once. In
 * endless mode the same calls walk EndlessMissionManager's three-level mission tree and announce
 * each finished group through MissionController. The private item-use counters feed both the
 * threshold checks and the full re-evaluation, so a change to how they are counted affects both.
 */
#region

 using System.Collections.Generic;
 using UnityEngine;

#endregion

 public class GamePlayManager : MonoBehaviour
 {
  /// <summary>
  /// True once the current stage's mission set has passed in CheckAllMissionComplete. It is set
  /// together with the player rotator's own Success flag.
  /// </summary>
  [HideInInspector]
  public bool Paused;

  [HideInInspector]
  public bool Success;

  /// <summary>
  /// The run counters below start from the values PlayerPrefsManager returns in OnEnable. Score,
  /// Star, Skull and Treasure are written back in every GameOver. The other loaded ones are written
  /// back only for story scenes.
  /// </summary>
  [HideInInspector]
  public int Score;

  [HideInInspector]
  public int Star;

  [HideInInspector]
  public int Skull;

  [HideInInspector]
  public int IceCube;

  [HideInInspector]
  public int Wooden;

  [HideInInspector]
  public int Treasure;

  [HideInInspector]
  public int StretchingGetStar;

  [HideInInspector]
  public int RestrictingGetStar;
  
  [HideInInspector]
  public int SlowGetStar;

  [HideInInspector]
  public int PowerGetStar;

  [HideInInspector]
  public int StretchGetDot;

  [HideInInspector]
  public int RestrictGetDot;

  [HideInInspector]
  public int PowerGetDot;

  /// <summary>
  /// Unlike the counters above, these four are not restored in OnEnable or saved in GameOver. They
  /// therefore start at zero each time the component is created, and IsAllMissionStoryComplete
  /// compares them as they stand.
  /// </summary>
  [HideInInspector]
  public int PowerGetIceCube;

  [HideInInspector]
  public int RestrictGetIceCube;

  [HideInInspector]
  public int StretchBreakSkull;

  [HideInInspector]
  public int StretchPowerSameTime;

  /// <summary>
  /// Trigger names are hashed once per instance, so SetTrigger does not hash the string on each
  /// call. A trigger with these names must exist on _instructionAnim's controller.
  /// </summary>
  private readonly int _stretchHash = Animator.StringToHash("stretch");
  
  private readonly int _restrictHash = Animator.StringToHash("restrict");
  
  private readonly int _powerHash = Animator.StringToHash("power");
  
  private readonly int _slowHash = Animator.StringToHash("slow");

  [SerializeField]
  private Animator _instructionAnim;

  /// <summary>
  /// Endless-mode counters that EndlessCheckForUseItemAndCollect compares against mission amounts.
  /// Nothing in this class increments them, and they are neither loaded nor saved here.
  /// </summary>
  [HideInInspector]
  public int EndlessStretchCollectStar;

  [HideInInspector]
  public int EndlessRestrictCollectStar;

  [HideInInspector]
  public int EndlessPowerCollectStar;

  [HideInInspector]
  public int EndlessSlowCollectStar;

  [HideInInspector]
  public int EndlessSlowCollectDot;

  [HideInInspector]
  public int EndlessStretchCollectDot;

  [HideInInspector]
  public int EndlessRestrictCollectDot;

  [HideInInspector]
  public int EndlessStretchCollectSkull;

  [HideInInspector]
  public int EndlessRestrictCollectSkull;

  public SceneType TypeOfScene;

  /// <summary>
  /// _showSuccess makes the success sequence in CheckAllMissionComplete run at most once per
  /// instance, even though missions are re-checked after every counted event.
  /// </summary>
  private int _missionComplete;

  private bool _showSuccess;

  /// <summary>
  /// Story-mode use counts for each item, incremented in the Check* item methods. They are read by
  /// the Only* and DontUseItems rules and by the item-amount rules, where an Amount of 0 means the
  /// item must stay unused.
  /// </summary>
  private int _stretchUse;

  private int _restrictUse;

  private int _slowUse;

  private int _powerUse;
  
  /// <summary>
  /// Endless-mode use counts, kept apart from the story ones. They are summed for UseSupportItem
  /// missions and consulted by IsTypeMissionEndlessComplete.
  /// </summary>
  private int _endlessPowerUse;
    
  private int _endlessRestrictUse;
    
  private int _endlessStretchUse;
    
  private int _endlessSlowUse;

  /// <summary>
  /// Shared scratch value. EndlessCheckForUseItemAndCollect and IsTypeMissionEndlessComplete both
  /// overwrite it with the sum of the four endless use counters before they read it.
  /// </summary>
  private int _totalItem;//tổng số item đã sử dụng

  [SerializeField]
  private PlayerRotator _playerRotator;

  private static GamePlayManager _instance;

  /// <summary>
  /// Lazy scene lookup. While no instance has been cached, each access runs FindObjectOfType, and
  /// the result is null if the scene has no GamePlayManager. Once one is found it is kept for later
  /// calls.
  /// </summary>
  public static GamePlayManager Instance
  {
   get
   {
    if (_instance == null)
     _instance = FindObjectOfType<GamePlayManager>();
    return _instance;
   }
  }

  private void OnEnable()
  {
    // Sets normal time speed before anything else, so the delayed instruction below runs after
    // real scaled seconds even if an earlier scene left time slowed or stopped.
    Time.timeScale = 1;
    // Copies the persisted run state into the public counters. Those values are what GameOver
    // saved, so a continued story stage resumes its totals instead of starting from zero.
    Score = PlayerPrefsManager.Instance.LastScore;
    Star = PlayerPrefsManager.Instance.GetLastStarInScene;
    Skull = PlayerPrefsManager.Instance.LastSkull;
    StretchingGetStar = PlayerPrefsManager.Instance.StretchingGetStar;
    RestrictingGetStar = PlayerPrefsManager.Instance.RestrictGetStar;
    SlowGetStar = PlayerPrefsManager.Instance.SlowGetStar;
    PowerGetStar = PlayerPrefsManager.Instance.PowerGetStar;
    StretchGetDot = PlayerPrefsManager.Instance.StretchGetDot;
    RestrictGetDot = PlayerPrefsManager.Instance.RestrictGetDot;
    PowerGetDot = PlayerPrefsManager.Instance.PowerGetDot;
    IceCube = PlayerPrefsManager.Instance.GetIceCube;
    Wooden = PlayerPrefsManager.Instance.GetWoodenBox;
    Treasure = PlayerPrefsManager.Instance.LastTreasure;
    if (AppsFlyerManager.Instance != null)
    {
      AppsFlyerManager.Instance.LogGameStart();
    }
    // Story stages 2 to 5 each play a one-time instruction animation on enable. Stage 3's stretch
    // hint waits two seconds through DelayForInstruction. Any other stage index plays nothing.
    if (TypeOfScene == SceneType.StoriesMode)
    {
     if (StageManager.Instance.StageIndex == 2)
     {
      _instructionAnim.SetTrigger(_restrictHash);
     }
     else if (StageManager.Instance.StageIndex == 3)
     {
      // Invoke looks the method up by name string, so renaming DelayForInstruction would silently
      // stop the stretch hint. The delay counts scaled time.
      Invoke("DelayForInstruction",2f);
     }
     else if (StageManager.Instance.StageIndex == 4)
     {
      _instructionAnim.SetTrigger(_slowHash);
     }
     else if (StageManager.Instance.StageIndex == 5)
     {
      _instructionAnim.SetTrigger(_powerHash);
     }
    }
  }

  private void DelayForInstruction()
  {
   _instructionAnim.SetTrigger(_stretchHash);
  }
  
  private void Start()
  {
   // Endless scenes re-check their missions against persisted progress at start-up. Shop purchases
   // are checked four seconds later, and score missions are checked straight away against the
   // score accumulated across runs.
   if (TypeOfScene == SceneType.EndlessMode)
   {
    // Invoked by method name after four seconds of scaled time, so the name string must match
    // EndlessCheckShopBuying exactly.
    Invoke("EndlessCheckShopBuying",4f);
    // Uses the stored cross-run endless score rather than Score, so a score mission that earlier
    // runs have already reached completes as soon as the scene starts.
    CheckScoreEndlessMode(PlayerPrefsManager.Instance.GetScoreToSaveForEndless);
   }
  }

  public void GameOver()
  {
   // Puts time back to normal speed so the fail animation, the delayed falls and the UI delay all
   // run at normal speed.
   Time.timeScale = 1f;
   ItemsManager.Instance.LockAllButtonWhenOver();
   CameraShake.Instance.ShakeOver();
   PauseManager.Instance.HideButtonPause();
   // Vibrates for 200 ms, and only if the player has enabled vibration.
   if (PlayerPrefsManager.Instance.VibrationEnabled)
   {
    DeviceVibration.Vibrate(200L);
   }
   // Saves the four run totals for both modes before any mode-specific work. The next OnEnable
   // reads them back.
   PlayerPrefsManager.Instance.SetLastScore(Score);
   PlayerPrefsManager.Instance.SetLastStarInScene(Star);
   PlayerPrefsManager.Instance.SetLastSkull(Skull);
   PlayerPrefsManager.Instance.SetLastTreasure(Treasure);
   // Only story scenes stop the ice and wooden-box spawners and save the item statistics. The
   // three wooden-box and treasure statistics are stored as zero here instead of being saved.
   if (TypeOfScene == SceneType.StoriesMode)
   {
      if (AppsFlyerManager.Instance != null)
      {
        AppsFlyerManager.Instance.LogGameOverForStoriesMode();
      }
    IceSpawner.Instance.Spawning = false;
    WoodenBoxSpawner.Instance.Spawning = false;
    PlayerPrefsManager.Instance.SetStretchingGetStar(StretchingGetStar);
    PlayerPrefsManager.Instance.SetRestrictGetStar(RestrictingGetStar);
    PlayerPrefsManager.Instance.SetSlowGetStar(SlowGetStar);
    PlayerPrefsManager.Instance.SetPowerGetStar(PowerGetStar);
    PlayerPrefsManager.Instance.SetStretchGetDot(StretchGetDot);
    PlayerPrefsManager.Instance.SetRestrictGetDot(RestrictGetDot);
    PlayerPrefsManager.Instance.SetPowerGetDot(PowerGetDot);
    PlayerPrefsManager.Instance.SetIceCube(IceCube);
    PlayerPrefsManager.Instance.SetWoodenBox(Wooden);
    PlayerPrefsManager.Instance.SetPowerCollectWooden(0);
    PlayerPrefsManager.Instance.SetRestrictCollectWooden(0);
    PlayerPrefsManager.Instance.SetStretchBreakBoxFindTreasure(0);
   }
   else
   {
     if (AppsFlyerManager.Instance != null)
     {
       AppsFlyerManager.Instance.LogGameOverForEndlessMode();
     }
   }
   // The death count rises for every game over in either mode.
   PlayerPrefsManager.Instance.IncrementDeathCount();
   AudioManager.Instance.PlayFailedSound();
   PlayerManager.Instance.PlayFailWithDelay();
   EnemySpawner.Instance.Spawning = false;
   StarSpawner.Instance.Spawning = false;
   TreasureSpawner.Instance.Spawning = false;
   SkullSpawner.Instance.Spawning = false;
   // Skulls and enemies fall with a delay, while ice, stars, treasure and boxes fall at once. Each
   // of those is done only if its spawner instance is present.
   SkullSpawner.Instance.FallAllDelay();
   EnemySpawner.Instance.FallAllDelay();
   if (IceSpawner.Instance != null)
   {
    IceSpawner.Instance.FallAll();
   }
   if (StarSpawner.Instance != null)
    StarSpawner.Instance.FallAll();
   if (TreasureSpawner.Instance != null)
    TreasureSpawner.Instance.FallAll();
   if (WoodenBoxSpawner.Instance != null)
   {
    WoodenBoxSpawner.Instance.FallAll();
   }
   // The game-over screen is requested last, after all counters are saved, and is passed 2 as its
   // delay.
   GamePlayUIManager.Instance.GameOver(2f);
  }

  /// <summary>
  /// Adds to Score and refreshes its text. In story mode it then updates the score missions and the
  /// overall pass check. In endless mode it adds value to the cross-run endless score and tests
  /// missions against that total, not against this run's Score. Example: stored 150, value 30, so
  /// missions are checked with 180.
  /// </summary>
  public void IncrementScore(int value)
  {
   Score += value;
   GamePlayUIManager.Instance.UpdateScoreText();
   if (TypeOfScene == SceneType.StoriesMode)
   {
    CheckScoreComplete(Score);
    CheckAllMissionComplete();
   }
   else if (TypeOfScene == SceneType.EndlessMode)
   {
    PlayerPrefsManager.Instance.AddScoreToSaveForEndless(value);
    CheckScoreEndlessMode(PlayerPrefsManager.Instance.GetScoreToSaveForEndless);
   }
  }

  /// <summary>
  /// Endless star missions are tested against Star, which was restored in OnEnable and so can
  /// already hold the value from the previous run.
  /// </summary>
  public void IncrementStar(int value)
  {
   Star += value;
   GamePlayUIManager.Instance.UpdateStarText();
   if (TypeOfScene == SceneType.StoriesMode)
   {
    CheckStarComplete(Star);
    CheckAllMissionComplete();
   }
   else if (TypeOfScene == SceneType.EndlessMode)
   {
    CheckStarEndlessMode(Star);
   }
  }

  /// <summary>
  /// Same pattern as IncrementStar. In endless mode skull missions compare against the running
  /// Skull total.
  /// </summary>
  public void IncrementSkull(int value)
  {
   Skull += value;
   GamePlayUIManager.Instance.UpdateSkullText();
   if (TypeOfScene == SceneType.StoriesMode)
   {
    CheckSkullComplete(Skull);
    CheckAllMissionComplete();
   }
   else if (TypeOfScene == SceneType.EndlessMode)
   {
    CheckSkullEndlessMode(Skull);
   }
  }

  /// <summary>
  /// Ice cubes are counted only in story mode. In endless mode the call changes nothing, not even
  /// the counter.
  /// </summary>
  public void IncrementIceCube(int value)
  {
    if (TypeOfScene == SceneType.StoriesMode)
    {
     IceCube += value;
     CheckIceCubeComplete(IceCube);
     CheckAllMissionComplete();
    }
  }

  /// <summary>
  /// Same as IncrementIceCube: the wooden-box counter changes only in story mode.
  /// </summary>
  public void IncrementWoodenBox(int value)
  {
   if (TypeOfScene == SceneType.StoriesMode)
    {
     Wooden += value;
     CheckWoodenBoxComplete(Wooden);
     CheckAllMissionComplete();
    }
  }

  /// <summary>
  /// Always adds exactly one treasure and refreshes the UI in both modes. Mission checks run only
  /// for story scenes.
  /// </summary>
  public void IncrementTreasure()
  {
   Treasure += 1;
   GamePlayUIManager.Instance.UpdateTreasure();
   if (TypeOfScene == SceneType.StoriesMode)
   {
    CheckTreasureComplete(Treasure);
     CheckAllMissionComplete();
   }
  }

  void Update()
  {
  }

  /// <summary>
  /// Persists that endless group (i, j) is finished, refreshes the mission status display and adds
  /// one to the stored count of pending mission announcements before updating that number on
  /// screen.
  /// </summary>
  private void SetCompleteMissionAndChangeText(int i, int j)
  {
    PlayerPrefsManager.Instance.SetTypeMissionComplete(i,j);
    MissionController.Instance.CheckStatusComplete();
    PlayerPrefsManager.Instance.AddAnnounceMission(1);
    MissionController.Instance.ChangeMissionAnnounceNumber();
  }

  /// <summary>
  /// Walks every endless mission that is not yet complete and completes the purchase ones from
  /// stored shop counts. BuyPowerItem uses power purchases alone. BuySupportItem uses the sum of
  /// all four purchase counts, so power 2, slow 1, restrict 0 and stretch 1 give 4, which completes
  /// a mission with Amount 3.
  /// </summary>
  private void EndlessCheckShopBuying()
  {
   var totalMissions = EndlessMissionManager.Instance.TotalMissions;
   for (int i = 0; i < totalMissions.Count; i++)
   {
    TotalMission totalMission = totalMissions[i];
    for (int j = 0; j < totalMission.TypeMissions.Count; j++)
    {
     var typeMission = totalMission.TypeMissions[j];
     for (int k = 0; k < typeMission.Missions.Count; k++)
     {
      var mission = typeMission.Missions[k];
      if (!mission.Complete)
      {
       if (mission.Act == EndlessAct.BuyPowerItem)
       {
        if (PlayerPrefsManager.Instance.GetBuyPower() >= mission.Amount)
        {
         mission.Complete = true;
         // The in-memory flag and the stored flag are set together. The group check that follows
         // reads only the in-memory Complete flags.
         PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
         if (IsTypeMissionEndlessComplete(i,j))
         {
          SetCompleteMissionAndChangeText(i,j);
         }
        }
       }
       if (mission.Act == EndlessAct.BuySupportItem)
       {
        if ((PlayerPrefsManager.Instance.GetBuyPower() + PlayerPrefsManager.Instance.GetBuySlow() + PlayerPrefsManager.Instance.GetBuyRestrict() +PlayerPrefsManager.Instance.GetBuyStretch())>= mission.Amount)
        {
         mission.Complete = true;
         PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
         if (IsTypeMissionEndlessComplete(i,j))
         {
          SetCompleteMissionAndChangeText(i,j);
         }
        }
       }
      }
     }
    }
   }
  }
  
  /// <summary>
  /// Generic threshold pass over the endless mission tree for one act. Missions already complete
  /// are skipped, so reaching a threshold again does not announce twice. Story scenes return at
  /// once.
  /// </summary>
  private void EndlessCheckMission(int value,EndlessAct act)
  {
    if (TypeOfScene != SceneType.EndlessMode)
    {
      return;
    }
    var totalMissions = EndlessMissionManager.Instance.TotalMissions;
    for (int i = 0; i < totalMissions.Count; i++)
    {
      TotalMission totalMission = totalMissions[i];
      for (int j = 0; j < totalMission.TypeMissions.Count; j++)
      {
        var typeMission = totalMission.TypeMissions[j];
        for (int k = 0; k < typeMission.Missions.Count; k++)
        {
          var mission = typeMission.Missions[k];
          if (!mission.Complete)
          {
            if (mission.Act == act)
            {
              if (value >= mission.Amount)
              {
                mission.Complete = true;
               // Completing a score mission clears the stored endless score and zeroes value for
               // the rest of this pass. Example: stored 500 with pending score missions of 300 and
               // 400: the first completes, value becomes 0, and the second stays open until 400
               // more points accumulate.
               if (act == EndlessAct.Score)
               {
                 PlayerPrefsManager.Instance.ResetScoreToSaveForEndless();
                 value = 0;
               }
                PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                if (IsTypeMissionEndlessComplete(i,j))
                {
                 SetCompleteMissionAndChangeText(i,j);
                }
              }
            }
          }
        }
      }
    }
  }
  
   /// <summary>
   /// Re-tests the endless missions that depend on item use or on item-assisted collecting, and is
   /// called after each item use. UseSupportItem sums the four endless use counters. The Collect*
   /// acts compare the public Endless* counters. UsePowerAndStretchSameTime looks only at the live
   /// state, stretching active and the stored power flag, at the moment of the call.
   /// </summary>
   public void EndlessCheckForUseItemAndCollect()
   {
     if (TypeOfScene != SceneType.EndlessMode)
     {
       return;
     }

     var totalMissions = EndlessMissionManager.Instance.TotalMissions;
     for (int i = 0; i < totalMissions.Count; i++)
     {
       TotalMission totalMission = totalMissions[i];
       for (int j = 0; j < totalMission.TypeMissions.Count; j++)
       {
         var typeMission = totalMission.TypeMissions[j];
         for (int k = 0; k < typeMission.Missions.Count; k++)
         {
           var mission = typeMission.Missions[k];
           if (!mission.Complete)
           {
             if (mission.Act == EndlessAct.UseSupportItem)
             {
               _totalItem = _endlessRestrictUse + _endlessStretchUse + _endlessSlowUse + _endlessPowerUse;
               if (_totalItem >= mission.Amount)
               {
                 mission.Complete = true;
                 PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                 if (IsTypeMissionEndlessComplete(i,j))
                 {
                   SetCompleteMissionAndChangeText(i,j);
                 }
               }
             }

             if (mission.Act == EndlessAct.CollectStarWithPowerItem)
             {
               if (EndlessPowerCollectStar >= mission.Amount)
               {
                 mission.Complete = true;
                 PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                 if (IsTypeMissionEndlessComplete(i,j))
                 {
                   SetCompleteMissionAndChangeText(i,j);
                 }
               }
             }
             if (mission.Act ==EndlessAct.CollectStarWithStretchItem)
             {
               if (EndlessStretchCollectStar >= mission.Amount)
               {
                 mission.Complete = true;
                 PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                 if (IsTypeMissionEndlessComplete(i,j))
                 {
                   SetCompleteMissionAndChangeText(i,j);
                 }
               }
             }
             if (mission.Act ==EndlessAct.CollectStarWithRestrictItem)
             {
               if (EndlessRestrictCollectStar >= mission.Amount)
               {
                 mission.Complete = true;
                 PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                 if (IsTypeMissionEndlessComplete(i,j))
                 {
                   SetCompleteMissionAndChangeText(i,j);
                 }
               }
             }
             if (mission.Act ==EndlessAct.CollectStarWithSlowItem)
             {
               if (EndlessSlowCollectStar >= mission.Amount)
               {
                 mission.Complete = true;
                 PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                 if (IsTypeMissionEndlessComplete(i,j))
                 {
                   SetCompleteMissionAndChangeText(i,j);
                 }
               }
             }
             if (mission.Act == EndlessAct.CollectDotWithSlow)
             {
               if (EndlessSlowCollectDot >= mission.Amount)
               {
                 mission.Complete = true;
                 PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                 if (IsTypeMissionEndlessComplete(i,j))
                 {
                   SetCompleteMissionAndChangeText(i,j);
                 }
               }
             }
             if (mission.Act == EndlessAct.CollectDotWithStretch)
             {
               if (EndlessStretchCollectDot >= mission.Amount)
               {
                 mission.Complete = true;
                 PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                 if (IsTypeMissionEndlessComplete(i,j))
                 {
                   SetCompleteMissionAndChangeText(i,j);
                 }
               }
             }
             if (mission.Act == EndlessAct.CollectSkullWithStretch)
             {
               if (EndlessStretchCollectSkull >= mission.Amount)
               {
                 mission.Complete = true;
                 PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                 if (IsTypeMissionEndlessComplete(i,j))
                 {
                   SetCompleteMissionAndChangeText(i,j);
                 }
               }
             }
             if (mission.Act == EndlessAct.CollectSkullWithRestrict)
             {
               if (EndlessRestrictCollectSkull >= mission.Amount)
               {
                 mission.Complete = true;
                 PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                 if (IsTypeMissionEndlessComplete(i,j))
                 {
                   SetCompleteMissionAndChangeText(i,j);
                 }
               }
             }

             if (mission.Act == EndlessAct.UsePowerAndStretchSameTime)
             {
               if (ItemsManager.Instance.IsStretching && PlayerPrefsManager.Instance.Power)
               {
                 mission.Complete = true;
                 PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                 if (IsTypeMissionEndlessComplete(i,j))
                 {
                   SetCompleteMissionAndChangeText(i,j);
                 }
               }
             }
           }
         }
       }
     }
   }

   /// <summary>
   /// Same walk as EndlessCheckMission, but for one single-item act and with no score reset.
   /// itemUse is the caller's running endless count for that item.
   /// </summary>
   private void EndlessSupportItemCheck(int itemUse,EndlessAct act)
   {
     if (TypeOfScene != SceneType.EndlessMode)
     {
       return;
     }
     var totalMissions = EndlessMissionManager.Instance.TotalMissions;
     for (int i = 0; i < totalMissions.Count; i++)
     {
       TotalMission totalMission = totalMissions[i];
       for (int j = 0; j < totalMission.TypeMissions.Count; j++)
       {
         var typeMission = totalMission.TypeMissions[j];
         for (int k = 0; k < typeMission.Missions.Count; k++)
         {
           var mission = typeMission.Missions[k];
           if (!mission.Complete)
           {
             if (mission.Act == act)
             {
               if (itemUse >= mission.Amount)
               {
                 mission.Complete = true;
                 PlayerPrefsManager.Instance.SetMissionComplete(i,j,k);
                 if (IsTypeMissionEndlessComplete(i,j))
                 {
                   SetCompleteMissionAndChangeText(i,j);
                 }
               }
             }
           }
         }
       }
     }

   }

  /// <summary>
  /// These three wrappers route a mode-specific value to the generic endless pass with the matching
  /// act.
  /// </summary>
  private void CheckScoreEndlessMode(int value)
  {
    EndlessCheckMission(value,EndlessAct.Score);
  }
  
  private void CheckStarEndlessMode(int star)
  {
    EndlessCheckMission(star,EndlessAct.Star);
  }

  private void CheckSkullEndlessMode(int skull)
  {
    EndlessCheckMission(skull,EndlessAct.Skull);
  }
  
  /// <summary>
  /// Decides whether every mission in group (i, j) is done. UseSupportItem entries are judged from
  /// the live use counters first. One with Amount 0 returns false as soon as any item has been
  /// used. One with Amount 1 or more is then judged, like the other missions of the group, by its
  /// Complete flag.
  /// </summary>
  private bool IsTypeMissionEndlessComplete(int i,int j)
  {
   List<EndlessMission> list = EndlessMissionManager.Instance.TotalMissions[i].TypeMissions[j].Missions;
   //item
    foreach (var mission in list)
    {
     if (mission.Act == EndlessAct.UseSupportItem)
     {
      if (mission.Amount == 0)//không dùng
      {
       if (_endlessRestrictUse>0||_endlessStretchUse>0||_endlessSlowUse>0||_endlessPowerUse>0)
       {
        return false;
       }
       continue;
      }
      
      if (mission.Amount == 1)//1 item trở lên
      {
       if (_endlessRestrictUse>=1||_endlessStretchUse>=1||_endlessSlowUse>=1||_endlessPowerUse>=1)
       {
        continue;
       }
       continue;
      }

      if (mission.Amount > 1)
      {
        // Writes the shared _totalItem as a side effect, so its value after this call reflects the
        // counters at the time of the group check.
        _totalItem = _endlessRestrictUse + _endlessStretchUse + _endlessSlowUse + _endlessPowerUse;
        if (_totalItem>=mission.Amount)
        {
          continue;
        }
      }
     }
     
    }
    // Final verdict comes from the Complete flags alone. A group with no missions passes this loop
    // and counts as complete.
    foreach (var mission in list)
    {
      if (!mission.Complete)
      {
        return false;
      }
    }
    return true;
  }
   
  /// <summary>
  /// Each Check*Complete method below scans only the current stage's missions and marks the
  /// matching act once value reaches Amount. They never clear a flag. Clearing is left to
  /// IsAllMissionStoryComplete, and missions already complete are skipped.
  /// </summary>
  private void CheckScoreComplete(int value)
  {
   int i = StageManager.Instance.StageIndex;
   List<Mission> missions = StageManager.Instance.StageRequirements[i].Missions;
   for (int j = 0; j < missions.Count; j++)
   {
    Mission mission = missions[j];
    if (!mission.Complete)
    {
     if (mission.Act == Act.Score)
     {
      if (value >= mission.Amount)
      {
       mission.Complete = true;
       PlayerPrefsManager.Instance.SetStageMissionComplete(i, j);
      }
     }
    }
   }
  }

  private void CheckStarComplete(int value)
  {
   int i = StageManager.Instance.StageIndex;
   List<Mission> missions = StageManager.Instance.StageRequirements[i].Missions;
   for (int j = 0; j < missions.Count; j++)
   {
    Mission mission = missions[j];
    if (!mission.Complete)
    {
     if (mission.Act == Act.Star)
     {
      if (value >= mission.Amount)
      {
       mission.Complete = true;
       PlayerPrefsManager.Instance.SetStageMissionComplete(i, j);
      }
     }
    }
   }
  }

  private void CheckSkullComplete(int value)
  {
   int i = StageManager.Instance.StageIndex;
   List<Mission> missions = StageManager.Instance.StageRequirements[i].Missions;
   for (int j = 0; j < missions.Count; j++)
   {
    Mission mission = missions[j];
    if (!mission.Complete)
    {
     if (mission.Act == Act.Skull)
     {
      if (value >= mission.Amount)
      {
       mission.Complete = true;
       PlayerPrefsManager.Instance.SetStageMissionComplete(i, j);
      }
     }
    }
   }
  }

  private void CheckIceCubeComplete(int value)
  {
    int i = StageManager.Instance.StageIndex;
    List<Mission> missions = StageManager.Instance.StageRequirements[i].Missions;
    for (int j = 0; j < missions.Count; j++)
    {
     Mission mission = missions[j];
     if (!mission.Complete)
     {
      if (mission.Act == Act.IceCube)
      {
       if (value >= mission.Amount)
       {
        mission.Complete = true;
        PlayerPrefsManager.Instance.SetStageMissionComplete(i, j);
       }
      }
     }
    }
   }

  private void CheckWoodenBoxComplete(int value)
  {
    int i = StageManager.Instance.StageIndex;
    List<Mission> missions = StageManager.Instance.StageRequirements[i].Missions;
    for (int j = 0; j < missions.Count; j++)
    {
     Mission mission = missions[j];
     if (!mission.Complete)
     {
      if (mission.Act == Act.WoodenBox)
      {
       if (value >= mission.Amount)
       {
        mission.Complete = true;
        PlayerPrefsManager.Instance.SetStageMissionComplete(i, j);
       }
      }
     }
    }
   }

   private void CheckTreasureComplete(int value)
   {
    int i = StageManager.Instance.StageIndex;
    List<Mission> missions = StageManager.Instance.StageRequirements[i].Missions;
    for (int j = 0; j < missions.Count; j++)
    {
     Mission mission = missions[j];
     if (!mission.Complete)
     {
      if (mission.Act == Act.FindTreasure)
      {
       if (value >= mission.Amount)
       {
        mission.Complete = true;
        PlayerPrefsManager.Instance.SetStageMissionComplete(i, j);
       }
      }
     }
    }
  }
   

  /// <summary>
  /// Runs the full re-evaluation on every call, so it also persists each mission's current state.
  /// When all pass for the first time, it flips the success flags, stores the stage as passed and
  /// on standby, and shows the success screen. Later passes do nothing more.
  /// </summary>
  public void CheckAllMissionComplete()
  {
   if (IsAllMissionStoryComplete())
   {
    if (!_showSuccess)
    {
     _showSuccess = true;
     _playerRotator.Success = true;
     Success = true;
     PlayerPrefsManager.Instance.SetMaximumStagePassed(StageManager.Instance.StageIndex);
     PlayerPrefsManager.Instance.SetStageStandby(StageManager.Instance.StageIndex);
     GamePlayUIManager.Instance.GameSuccess();
    }
   }
  }

  /// <summary>
  /// In story mode this counts one stretch use and updates StretchItem and OnlyUseStretch missions.
  /// Only the StretchItem branch triggers the overall pass check right away. In endless mode it
  /// counts the use separately and runs the single-item check and then the combined item check.
  /// </summary>
  public void CheckStretch()
  {
   if (TypeOfScene == SceneType.StoriesMode)
   {
    _stretchUse += 1;
    int i = StageManager.Instance.StageIndex;
    List<Mission> missions = StageManager.Instance.StageRequirements[i].Missions;
    for (int j = 0; j < missions.Count; j++)
    {
     Mission mission = missions[j];
     if (!mission.Complete)
     {
      if (mission.Act == Act.StretchItem)
      {
       if (_stretchUse >= mission.Amount)
       {
        mission.Complete = true;
        PlayerPrefsManager.Instance.SetStageMissionComplete(i, j);
        CheckAllMissionComplete();
       }
      }

      // Only-stretch holds while every other item count is still zero. Once set here it is not
      // cleared in this loop, but the next full re-evaluation resets it if another item has been
      // used by then.
      if (mission.Act == Act.OnlyUseStretch)
      {
       if ((_stretchUse >0)&&(_restrictUse == 0)&& (_powerUse== 0)&&(_slowUse==0))
       {
        mission.Complete = true;
        PlayerPrefsManager.Instance.SetStageMissionComplete(i,j);
       }
      }
     }
    }
   }

   if (TypeOfScene == SceneType.EndlessMode)
   {
     _endlessStretchUse += 1;
     EndlessSupportItemCheck(_endlessStretchUse,EndlessAct.StretchItem);
     EndlessCheckForUseItemAndCollect();
   }
  }

  /// <summary>
  /// Mirror of CheckStretch for the restrict item, with the OnlyUseRestrict rule requiring the
  /// stretch, power and slow counts to be zero.
  /// </summary>
  public void CheckRestrict()
  {
   if (TypeOfScene == SceneType.StoriesMode)
   {
    _restrictUse += 1 ;
    int i = StageManager.Instance.StageIndex;
    List<Mission> missions = StageManager.Instance.StageRequirements[i].Missions;
    for (int j = 0; j < missions.Count; j++)
    {
     Mission mission = missions[j];
     if (!mission.Complete)
     {
      if (mission.Act == Act.RestrictItem)
      {
       if (_restrictUse >= mission.Amount)
       {
        mission.Complete = true;
        PlayerPrefsManager.Instance.SetStageMissionComplete(i, j);
        CheckAllMissionComplete();
       }
      }

      if (mission.Act == Act.OnlyUseRestrict)
      {
       if ((_restrictUse >0)&&(_stretchUse == 0)&& (_powerUse== 0)&&(_slowUse==0))
       {
        mission.Complete = true;
        PlayerPrefsManager.Instance.SetStageMissionComplete(i,j);
       }
      }
     }
    }
   }

   if (TypeOfScene == SceneType.EndlessMode)
   {
     _endlessRestrictUse += 1;
     EndlessSupportItemCheck(_endlessRestrictUse,EndlessAct.RestrictItem);
     EndlessCheckForUseItemAndCollect();
   }
  }

  /// <summary>
  /// Mirror of CheckStretch for the power item, without an exclusive-use rule.
  /// </summary>
  public void CheckPower()
  {
   if (TypeOfScene == SceneType.StoriesMode)
   {
    _powerUse += 1;
    int i = StageManager.Instance.StageIndex;
    List<Mission> missions = StageManager.Instance.StageRequirements[i].Missions;
    for (int j = 0; j < missions.Count; j++)
    {
     Mission mission = missions[j];
     if (!mission.Complete)
     {
      if (mission.Act == Act.PowerItem)
      {
       if (_powerUse >= mission.Amount)
       {
        mission.Complete = true;
        PlayerPrefsManager.Instance.SetStageMissionComplete(i, j);
        CheckAllMissionComplete();
       }
      }
     }
    }
   }

   if (TypeOfScene == SceneType.EndlessMode)
   {
     _endlessPowerUse += 1;
     EndlessSupportItemCheck(_endlessPowerUse,EndlessAct.PowerItem);
     EndlessCheckForUseItemAndCollect();
   }
  }

  /// <summary>
  /// Mirror of CheckPower for the slow item.
  /// </summary>
  public void CheckSlow()
  {
   if (TypeOfScene == SceneType.StoriesMode)
   {
    _slowUse += 1;
    int i = StageManager.Instance.StageIndex;
    List<Mission> missions = StageManager.Instance.StageRequirements[i].Missions;
    for (int j = 0; j < missions.Count; j++)
    {
     Mission mission = missions[j];
     if (!mission.Complete)
     {
      if (mission.Act == Act.SlowItem)
      {
       if (_slowUse >= mission.Amount)
       {
        mission.Complete = true;
        PlayerPrefsManager.Instance.SetStageMissionComplete(i, j);
        CheckAllMissionComplete();
       }
      }
     }
    }
   }

   if (TypeOfScene == SceneType.EndlessMode)
   {
     _endlessSlowUse += 1;
     EndlessSupportItemCheck(_endlessSlowUse,EndlessAct.SlowItem);
     EndlessCheckForUseItemAndCollect();
   }
  }
  
  /// <summary>
  /// Recomputes each mission of the current stage from the live counters and both sets and clears
  /// flags, persisting each result, so a mission can be turned back off. Example: a StretchItem
  /// mission with Amount 0 is first marked by CheckStretch because 1 &gt;= 0, and is reset here
  /// because _stretchUse is no longer 0. Acts with no branch, such as Star and FindTreasure, keep
  /// whatever flag the threshold checks left them.
  /// </summary>
  public bool IsAllMissionStoryComplete()
  {
   int i = StageManager.Instance.StageIndex;
   List<Mission> missions = StageManager.Instance.StageRequirements[i].Missions;
   for (int j = 0; j < missions.Count; j++)
   {
    Mission mission = missions[j];
    if (mission.Act == Act.Score)
    {
     if (Score >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }
    
    // DontUseItems passes only while none of the four story item counters has been incremented.
    if (mission.Act == Act.DontUseItems)
    {
     if (_restrictUse == 0 && _stretchUse == 0 && _slowUse == 0 && _powerUse == 0)
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }
    // For the four item acts, IceCube, WoodenBox and Skull, an Amount of 0 flips the rule into
    // "must stay at zero". Any other Amount is a minimum reached with >=.
    if (mission.Act== Act.StretchItem)
    {
     if (mission.Amount == 0)//không dùng
     {
      if (_stretchUse == 0)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
     else
     {
      if (_stretchUse >= mission.Amount)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
    }

    if (mission.Act== Act.RestrictItem)
    {
     if (mission.Amount == 0)//không dùng
     {
      if (_restrictUse == 0)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
     else
     {
      if (_restrictUse >= mission.Amount)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
    }

    if (mission.Act ==Act.PowerItem)
    {
     if (mission.Amount == 0)//không dùng
     {
      if (_powerUse == 0)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
     else
     {
      if (_powerUse >= mission.Amount)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
    }

    if (mission.Act == Act.SlowItem)
    {
     if (mission.Amount == 0)//không dùng
     {
      if (_slowUse == 0)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
     else
     {
      if (_slowUse >= mission.Amount)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
    }
    
    
    if (mission.Act == Act.Skull)
    {
     if (mission.Amount == 0)//không ăn
     {
      if (Skull == 0)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
     else
     {
      if (Skull>=mission.Amount)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
    }

    if (mission.Act == Act.UseStretchCollectStar)
    {
     if (StretchingGetStar >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }

    if (mission.Act == Act.UseRestrictCollectStar)
    {
     if (RestrictingGetStar >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i, j, mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i, j, mission);
     }
    }

    if (mission.Act == Act.UseSlowCollectStar)
    {
     if (SlowGetStar >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i, j, mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i, j, mission);
     }
    }

    if (mission.Act == Act.UsePowerCollectStar)
    {
     if (PowerGetStar >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i, j, mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i, j, mission);
     }
    }

    if (mission.Act == Act.UseStretchCollectDot)
    {
     if (StretchGetDot >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i, j, mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i, j, mission);
     }
    }

    if (mission.Act == Act.UseRestrictCollectDot)
    {
     if (RestrictGetDot >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i, j, mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i, j, mission);
     }
    }
    
    if (mission.Act == Act.UseStretchAndPowerSameTime)
    {
     if (StretchPowerSameTime >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }

    if (mission.Act == Act.OnlyUseStretch)
    {
     if ((_stretchUse >0)&&(_restrictUse == 0)&& (_powerUse== 0)&&(_slowUse==0))
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }

    if (mission.Act == Act.OnlyUseRestrict)
    {
     if ((_restrictUse >0)&&(_stretchUse ==0)&& (_powerUse== 0)&&(_slowUse==0))
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }

    if (mission.Act == Act.IceCube)
    {
     if (mission.Amount == 0)//không dùng
     {
      if (IceCube == 0)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
     else
     {
      if (IceCube>=mission.Amount)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
    }

    if (mission.Act == Act.UsePowerBreakIceCube)
    {
     if (PowerGetIceCube >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }

    if (mission.Act == Act.UseRestrictBreakIceCube)
    {
     if (RestrictGetIceCube >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }
    // These wooden-box and box-break rules read their counts straight from PlayerPrefsManager
    // rather than from fields of this class. GameOver stores zero for three of them in story
    // scenes.
    if (mission.Act == Act.UsePowerCollectWoodenBox)
    {
     if (PlayerPrefsManager.Instance.GetPowerCollectWooden >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }
    if (mission.Act == Act.UseRestrictCollectWoodenBox)
    {
     if (PlayerPrefsManager.Instance.GetRestrictCollectWooden >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }
    if (mission.Act == Act.UseStretchBreakSkull)
    {
     if (StretchBreakSkull >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }

    if (mission.Act ==Act.WoodenBox)
    {
     if (mission.Amount == 0)//không dùng
     {
      if (Wooden == 0)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
     else
     {
      if (Wooden>=mission.Amount)
      {
       SetOrResetMissionComplete(true,i,j,mission);
      }
      else
      {
       SetOrResetMissionComplete(false,i,j,mission);
      }
     }
    }

    if (mission.Act == Act.FindSkullFromWoodenBox)
    {
     if (PlayerPrefsManager.Instance.GetFindSkullFromWoodenBox >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }

    if (mission.Act == Act.UseStretchStretchBreakBoxFindTreasure)
    {
     if (PlayerPrefsManager.Instance.GetStretchBreakBoxFindTreasure >= mission.Amount)
     {
      SetOrResetMissionComplete(true,i,j,mission);
     }
     else
     {
      SetOrResetMissionComplete(false,i,j,mission);
     }
    }
   }
   
   // Returns true only when every mission flag is set after the pass above. An empty mission list
   // returns true.
   foreach (var mission in missions)
   {
    if (!mission.Complete)
    {
     return false;
    }
   }

   return true;
  }
  
  /// <summary>
  /// Keeps the mission's in-memory Complete flag and its stored state in step, so each evaluation
  /// overwrites both.
  /// </summary>
  private void SetOrResetMissionComplete(bool complete,int stageId, int missionId,Mission mission)
  {
   if (complete)
   {
    mission.Complete = true;
    PlayerPrefsManager.Instance.SetStageMissionComplete(stageId, missionId);
   }
   else
   {
    mission.Complete = false;
    PlayerPrefsManager.Instance.ResetStageMissionComplete(stageId, missionId);
   }
  }
 }
