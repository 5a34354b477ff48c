/*
 * Stores player progress, settings, currency balances and unlocks in Unity's PlayerPrefs, each
 * value under a fixed string key. Every getter reads with a default, so a first run gets starting
 * values such as level 1, a star balance of 500 and two each of the stretch, restrict, power and
 * slow counts. Most setters call PlayerPrefs.Save straight after writing, and read-modify-write
 * helpers such as Add, Subtract and Increase go through those setters. Other code reaches the
 * component through the static Instance, which finds it in the loaded scene on first use. Some
 * keys are built at call time from arguments, so the writer and the reader must pass the same
 * values. The only state kept in memory is the timed power flag, which UsingPower sets and a
 * delayed EndPower clears.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPrefsManager : MonoBehaviour
{
    /// <summary>
    /// Runtime-only flag for the timed power effect. Unlike the counters below it is never written
    /// to PlayerPrefs, so it starts false on every load.
    /// </summary>
    private bool _usingPower;
    /// <summary>
    /// Delay in seconds that UsingPower hands to Invoke before EndPower clears the flag.
    /// </summary>
    float _powerTime = 8;
	/// <summary>
	/// Each string field from here down is a PlayerPrefs key. Changing a value does not move
	/// existing saves, so data stored under the old key is no longer read and its getter falls back
	/// to its default.
	/// </summary>
	string audioKey = "2xsv";
	string currentLevelKey = "regh";
	string latestLevelKey = "rsavdegh";
	string lastScoreKey = "sdsgbddfvdfg";
	string highScoreKey = "sdfvdfg";
	string keyScoreToSave = "scoreToSaveEndless";
	string keyStretchingGetStar = "StretchingGetStar";
	string keyRestrictGetStar = "keyRestrictGetStar";
	string keySlowGetStar = "SlowGetStar";
	string keyPowerGetStar = "PowerGetStar";
	string keyStretchGetDot = "StretchGetDot";
	string keyRestrictGetDot = "RestrictGetDot";
	string keyPowerGetDot = "PowerGetDot";
	const string KeyIceCube = "skeyIcecube";
	readonly string keyWoodenBox = "swoodenkey";
	readonly string findSkullFromBox = "findskull";
	readonly string restrictCollectWood = "restrictCollectWood";
	readonly string powerCollectWood = "powerCollectWood";
	readonly string stretchBreakBoxFindTreasure = "stretchBreakBoxFindTreasure";
	string starDataKey = "stardatakeyy";
	string lastStarKey = "starkeylastest";
	string lastSkullKey = "uyioyydf";
	string treasureKey = "treasureKey";
	string vibrationKey = "sdfv43";
	string deathsKey = "sldfgjklkfg";
	string reviveCountKey = "sssdfdghrdg";
	string _stretchKey = "stretchkeyy";
	string _restrictKey = "htmiok";
	string _powerKey = "qwerty";
	string _slowKey = "ghjkios";
	string lastStageKey = "yyuuookjaasdf";
	string verticalStage = "scrollbar";
    readonly string lastTimeTab = "ruuoij";
    string characterAlienKey = "characteralien";
    string characterFishKey = "characterfish";
    string characterNeonKey = "characterneon";
    string character04Key = "character04";
    string keyCharacterMenuItemStart = "characterMenuItemStar";
    string skinPlayingKey = "skinplayingkey";
    string mapKey = "mapKey";
    string _maxStage = "maxStagee";
    string _keyStandby = "standby";
	string boughtRemoveAds = "remove2d";
	string continueCount = "continuecount";
	string keyAnnounce = "announcekey";
	string buyPowerKey = "buyPower";
	string buySlowKey = "buySlowKey";
	string buyStretchKey = "buyStretchKey";
	string buyRestrictKey = "buyRestrictKey";

    void Awake()
    {
       
    }

    /// <summary>
    /// Cache for Instance. It is filled on first access, not in Awake.
    /// </summary>
    static PlayerPrefsManager _instance;

    public static PlayerPrefsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // FindObjectOfType yields null when no PlayerPrefsManager is loaded. Under Unity's
                // overloaded == a cached reference to a destroyed component also compares equal to
                // null, which triggers a fresh search.
                _instance = FindObjectOfType<PlayerPrefsManager>();
            }

            return _instance;
        }
    }

    public bool AudioEnabled
    {
        get
        {
            // Any stored value other than 1 reads as disabled. With nothing saved, the default of
            // 1 makes audio on.
            return PlayerPrefs.GetInt(audioKey, 1) == 1;
        }
    }

    public void SetAudioStatus(bool enable)
    {
        // Unlike most setters, no PlayerPrefs.Save follows here, so the value reaches disk only
        // when Save is called elsewhere or Unity saves on quit.
        PlayerPrefs.SetInt(audioKey, enable ? 1 : 0);
	}

	public int CurrentLevel
	{
		get
		{
			return PlayerPrefs.GetInt(currentLevelKey, 1); // Chi den level 1 phai mo khoa
		}
	}

	public int LatestLevel
	{
		get
		{
			return PlayerPrefs.GetInt(latestLevelKey, 1);
		}
	}

	/// <summary>
	/// Moves the current level forward by one, and raises the highest unlocked level only when the
	/// player was on it. Example: current 5 and latest 5 give latest 6 and current 6. Replaying
	/// with current 3 and latest 5 gives current 4, and latest stays 5. Neither write is followed
	/// by Save.
	/// </summary>
	public void SetNextLevel()
	{
		var current = CurrentLevel;
		var latest = LatestLevel;

		if (latest == current) //laf true la hien tai ng dung vua loadlevel cao nhat
		{
			latest++;
			PlayerPrefs.SetInt(latestLevelKey, latest);
		}

		current++;

		PlayerPrefs.SetInt(currentLevelKey, current);
	}

	public bool IsNewHighScore
	{
		get
		{
			// True only while the stored last score is above the stored high score. Calling
			// SetHighScore with that same score makes it false.
			return this.LastScore > this.HighScore;
		}
	}

	public void SetLastScore(int score)
	{
		PlayerPrefs.SetInt(lastScoreKey, score);
		// Save flushes PlayerPrefs to disk at once rather than waiting for quit. Most setters
		// below do the same.
		PlayerPrefs.Save();
	}

	public int LastScore
	{
		get
		{
			return PlayerPrefs.GetInt(lastScoreKey, 0);
		}
	}

	public int HighScore
	{
		get
		{
			return PlayerPrefs.GetInt(highScoreKey, 0);
		}
	}

	public void SetHighScore(int score)
	{
		PlayerPrefs.SetInt(highScoreKey, score);
		PlayerPrefs.Save();
	}

	public void AddScoreToSaveForEndless(int scoreToAdd)
	{
		// Adds to the stored endless total and saves. A negative amount lowers it with no floor.
		int newScore = GetScoreToSaveForEndless;
		newScore += scoreToAdd;
		PlayerPrefs.SetInt(keyScoreToSave, newScore);
		PlayerPrefs.Save();
	}

	public void ResetScoreToSaveForEndless()
	{
		PlayerPrefs.SetInt(keyScoreToSave, 0);
		PlayerPrefs.Save();
	}

	public int GetScoreToSaveForEndless
	{
		get
		{
			return PlayerPrefs.GetInt(keyScoreToSave, 0);
		}
	}

	public void SetStretchingGetStar(int value)
	{
		// The star and dot counters from here through PowerGetDot are plain integers with default
		// 0. Their setters overwrite rather than add, so a running count needs a read, a change
		// and a write back.
		PlayerPrefs.SetInt(keyStretchingGetStar, value);
		PlayerPrefs.Save();
	}

	public int StretchingGetStar
	{
		get
		{
			return PlayerPrefs.GetInt(keyStretchingGetStar, 0);
		}
	}

	public void SetRestrictGetStar(int value)
	{
		PlayerPrefs.SetInt(keyRestrictGetStar, value);
		PlayerPrefs.Save();
	}

	public int RestrictGetStar
	{
		get
		{
			return PlayerPrefs.GetInt(keyRestrictGetStar, 0);
		}
	}

	public void SetSlowGetStar(int value)
	{
		PlayerPrefs.SetInt(keySlowGetStar, value);
		PlayerPrefs.Save();
	}

	public int SlowGetStar
	{
		get
		{
			return PlayerPrefs.GetInt(keySlowGetStar, 0);
		}
	}

	public void SetPowerGetStar(int value)
	{
		PlayerPrefs.SetInt(keyPowerGetStar, value);
		PlayerPrefs.Save();
	}

	public int PowerGetStar
	{
		get
		{
			return PlayerPrefs.GetInt(keyPowerGetStar, 0);
		}
	}

	public void SetStretchGetDot(int value)
	{
		PlayerPrefs.SetInt(keyStretchGetDot, value);
		PlayerPrefs.Save();
	}

	public int StretchGetDot
	{
		get
		{
			return PlayerPrefs.GetInt(keyStretchGetDot, 0);
		}
	}

	public void SetRestrictGetDot(int value)
	{
		PlayerPrefs.SetInt(keyRestrictGetDot, value);
		PlayerPrefs.Save();
	}

	public int RestrictGetDot
	{
		get
		{
			return PlayerPrefs.GetInt(keyRestrictGetDot, 0);
		}
	}

	public void SetPowerGetDot(int value)
	{
		PlayerPrefs.SetInt(keyPowerGetDot, value);
		PlayerPrefs.Save();
	}

	public int PowerGetDot
	{
		get
		{
			return PlayerPrefs.GetInt(keyPowerGetDot, 0);
		}
	}

	public void SetIceCube(int value)
	{
		PlayerPrefs.SetInt(KeyIceCube, value);
		PlayerPrefs.Save();
	}

	public int GetIceCube
	{
		get
		{
			return PlayerPrefs.GetInt(KeyIceCube, 0);
		}
	}

	public void SetWoodenBox(int value)
	{
		PlayerPrefs.SetInt(keyWoodenBox, value);
		PlayerPrefs.Save();
	}

	public int GetWoodenBox
	{
		get
		{
			return PlayerPrefs.GetInt(keyWoodenBox, 0);
		}
	}

	public void SetFindSkullFromBox(int value)
	{
		PlayerPrefs.SetInt(findSkullFromBox, value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The Increase methods read the value, add one and write it through the matching setter, so
	/// each step is saved immediately. A first call on an unset key stores 1.
	/// </summary>
	public void IncreaseFindSkullFromBox()
	{
		int current = GetFindSkullFromWoodenBox;
		current++;
		SetFindSkullFromBox(current);
	}

	public int GetFindSkullFromWoodenBox
	{
		get
		{
			return PlayerPrefs.GetInt(findSkullFromBox, 0);
		}
	}

	public void SetRestrictCollectWooden(int value)
	{
		PlayerPrefs.SetInt(restrictCollectWood, value);
		PlayerPrefs.Save();
	}

	public void IncreaseRestrictCollectWooden()
	{
		int current = GetRestrictCollectWooden;
		current++;
		SetRestrictCollectWooden(current);
	}

	public int GetRestrictCollectWooden
	{
		get
		{
			return PlayerPrefs.GetInt(restrictCollectWood, 0);
		}
	}

	public void SetPowerCollectWooden(int value)
	{
		PlayerPrefs.SetInt(powerCollectWood, value);
		PlayerPrefs.Save();
	}

	public void IncreasePowerCollectWooden()
	{
		int current = GetPowerCollectWooden;
		current++;
		SetPowerCollectWooden(current);
	}

	public int GetPowerCollectWooden
	{
		get
		{
			return PlayerPrefs.GetInt(powerCollectWood, 0);
		}
	}

	public void SetStretchBreakBoxFindTreasure(int value)
	{
		PlayerPrefs.SetInt(stretchBreakBoxFindTreasure, value);
		PlayerPrefs.Save();
	}

	public void IncreaseStretchBreakBoxFindTreasure()
	{
		int current = GetStretchBreakBoxFindTreasure;
		current++;
		SetStretchBreakBoxFindTreasure(current);
	}

	public int GetStretchBreakBoxFindTreasure
	{
		get
		{
			return PlayerPrefs.GetInt(stretchBreakBoxFindTreasure, 0);
		}
	}






	//      star Data

	public void SetStarData(int star)
	{
		PlayerPrefs.SetInt(starDataKey, star);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Balance changes go through SetStarData, which saves each time. An unset balance starts from
	/// GetStarData's default, so a new player adding 20 ends up with 520.
	/// </summary>
	public void AddAmountStarToData(int amount)
	{
		int current = GetStarData;
		current += amount;
		SetStarData(current);
	}

	public void SubtractAmountStarToData(int amount)
	{
		int current = GetStarData;
		// No floor is applied here, unlike SubtractAnnounceMission, so the balance can go below
		// zero.
		current -= amount;
		SetStarData(current);
	}

	public int GetStarData
	{
		get
		{
			return PlayerPrefs.GetInt(starDataKey, 500); //Gives 500 stars for first time user
		}
	}

	public bool EnoughStar(int price)
	{
		// Equality counts as enough: a balance of 500 passes a price of 500.
		if (GetStarData >= price)
			return true;
		return false;
	}


	// Save Last Star After play
	public void SetLastStarInScene(int star)
	{
		PlayerPrefs.SetInt(lastStarKey, star);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Quadruples the last stage reward. The product is added to the balance and also replaces the
	/// stored last star value. Example: a last star of 10 adds 40 and stores 40, so a second call
	/// would add 160.
	/// </summary>
	public void MultipleStar4Times()
	{
		int current = GetLastStarInScene * 4;
		AddAmountStarToData(current);
		SetLastStarInScene(current);
	}

	public int GetLastStarInScene
	{
		get
		{
			return PlayerPrefs.GetInt(lastStarKey, 0);
		}
	}

	// Score Data
	public void SetLastSkull(int skull)
	{
		PlayerPrefs.SetInt(lastSkullKey, skull);
		PlayerPrefs.Save();
	}

	public int LastSkull
	{
		get
		{
			return PlayerPrefs.GetInt(lastSkullKey, 0);
		}
	}

	public void SetLastTreasure(int treasure)
	{
		PlayerPrefs.SetInt(treasureKey, treasure);
		PlayerPrefs.Save();
	}

	public int LastTreasure
	{
		get
		{
			return PlayerPrefs.GetInt(treasureKey, 0);
		}
	}


	// Vibration
	public bool VibrationEnabled
	{
		get
		{
			// As with audio, any stored value other than 1 reads as off, and an unset key reads as
			// on.
			return PlayerPrefs.GetInt(vibrationKey, 1) == 1;
		}
	}

	public void SetVibrationStatus(bool status)
	{
		PlayerPrefs.SetInt(vibrationKey, status == true ? 1 : 0);
		PlayerPrefs.Save();
	}



	// Death Count
	public void IncrementDeathCount()
	{
		// Reads the key directly instead of through TotalDeaths. Both use a default of 0, so the
		// first increment stores 1.
		int current = PlayerPrefs.GetInt(deathsKey, 0);
		current++;
		PlayerPrefs.SetInt(deathsKey, current);
		PlayerPrefs.Save();
	}

	public void ResetDeathCount()
	{
		PlayerPrefs.SetInt(deathsKey, 0);
		PlayerPrefs.Save();
	}

	public int TotalDeaths
	{
		get
		{
			return PlayerPrefs.GetInt(deathsKey, 0);
		}
	}

	// revive count

	public void IncrementReviveCount()
	{
		int current = PlayerPrefs.GetInt(reviveCountKey, 0);
		current++;
		PlayerPrefs.SetInt(reviveCountKey, current);
		PlayerPrefs.Save();
	}

	public int TotalRevives
	{
		get
		{
			return PlayerPrefs.GetInt(reviveCountKey, 0);
		}
	}

	/// <summary>
	/// Private, so outside code changes the stretch count only one step at a time through
	/// AddStretch and SubtractStretch.
	/// </summary>
	void SetStretchCount(int value)
	{
		PlayerPrefs.SetInt(_stretchKey, value);
		PlayerPrefs.Save();
	}

	public int StretchCount
	{
		get
		{
			// The default of 2 gives a new player two uses before anything is stored. The
			// restrict, power and slow counts use the same default.
			return PlayerPrefs.GetInt(_stretchKey, 2);
		}
	}

	public bool CanStretch()
	{
		// True only for a positive count. SubtractStretch does not consult it, so a call at zero
		// stores -1.
		if (StretchCount > 0)
			return true;
		else
			return false;
	}

	public void SubtractStretch()
	{
		int current = StretchCount;
		current--;
		SetStretchCount(current);
	}

	public void AddStretch()
	{
		int current = StretchCount;
		current++;
		SetStretchCount(current);
	}

	// restrict

	void SetRestrictCount(int value)
	{
		PlayerPrefs.SetInt(_restrictKey, value);
		PlayerPrefs.Save();
	}

	public int RestrictCount
	{
		get
		{
			return PlayerPrefs.GetInt(_restrictKey, 2);
		}
	}

	public bool CanRestrict()
	{
		if (RestrictCount > 0)
			return true;
		else
			return false;
	}

	public void SubtractRestrict()
	{
		int current = RestrictCount;
		current--;
		SetRestrictCount(current);
	}

	public void AddRestrict()
	{
		int current = RestrictCount;
		current++;
		SetRestrictCount(current);
	}

	// power

	 public void SetPowerCount(int value)
	{
		// Unlike the stretch and restrict setters this one is public, so any value, including a
		// negative one, can be written directly.
		PlayerPrefs.SetInt(_powerKey, value);
		PlayerPrefs.Save();
	}

	public int PowerCount
	{
		get
		{
			return PlayerPrefs.GetInt(_powerKey, 2);
		}
	}

	public bool CanPower()
	{
		if (PowerCount > 0)
			return true;
		else
			return false;
	}

    /// <summary>
    /// Starts the timed effect: Power reads true until EndPower runs _powerTime seconds later. It
    /// does not change PowerCount; SubtractPower is a separate call. Each call schedules its own
    /// EndPower, so a second call inside the window does not extend it, and the earlier scheduled
    /// call still clears the flag.
    /// </summary>
    public void UsingPower()
    {
        _usingPower = true;
		Invoke("EndPower", _powerTime);
	}

	public bool Power
	{
		get
		{
			return _usingPower;
		}
	}

	/// <summary>
	/// Invoke in UsingPower finds this method by its name string, so renaming it stops the flag
	/// from clearing.
	/// </summary>
	void EndPower()
	{
		_usingPower = false;
	}

	public void SubtractPower()
	{
		int current = PowerCount;
		current--;
		SetPowerCount(current);
	}

	public void AddPower()
	{
		int current = PowerCount;
		current++;
		SetPowerCount(current);
	}

	// slow

	public void SetSlowCount(int value)
	{
		PlayerPrefs.SetInt(_slowKey, value);
		PlayerPrefs.Save();
	}

	public int SlowCount
	{
		get
		{
			return PlayerPrefs.GetInt(_slowKey, 2);
		}
	}

	public bool CanSlow()
	{
		if (SlowCount > 0)
			return true;
		else
			return false;
	}

	public void SubtractSlow()
	{
		int current = SlowCount;
		current--;
		SetSlowCount(current);
	}

	public void AddSlow()
	{
		int current = SlowCount;
		current++;
		SetSlowCount(current);
	}

	public void SetLastStage(int stage)
	{
		PlayerPrefs.SetInt(lastStageKey, stage);
		PlayerPrefs.Save();
	}

	public int LastStage
	{
		get
		{
			// Before any write, the last stage reads as 1.
			return PlayerPrefs.GetInt(lastStageKey, 1);
		}
	}

	// Star stage

	public void SetStageStar(string key, int star)
	{
		// Values above 3 are clamped to 3, while zero and negatives are stored unchanged. The key
		// comes from the caller and shares the PlayerPrefs namespace with every fixed key in this
		// class, so it must not match one of them.
		if (star > 3)
		{
			star = 3;
		}
		PlayerPrefs.SetInt(key, star);
		PlayerPrefs.Save();
	}

	public int LastStageStar(string key)
	{
		// A key never written returns 0, so an unplayed stage reads as zero stars.
		return PlayerPrefs.GetInt(key, 0);
	}

	public void SetScrollBarPosition(float value)
	{
		PlayerPrefs.SetFloat(verticalStage, value);
		PlayerPrefs.Save();
	}

	public float LastScrollBarPosition
	{
		get
		{
			// Stored as a float. An unset key reads 0.
			return PlayerPrefs.GetFloat(verticalStage, 0);
		}
	}

	public void SetLastTimeTab(int value)
	{
		PlayerPrefs.SetInt(lastTimeTab, value);
		PlayerPrefs.Save();
	}

	public int LastTimeTabView
	{
		get
		{
			return PlayerPrefs.GetInt(lastTimeTab, 0);
		}
	}


	// CHARACTER //
	//---ALIEN---//
	public void SetCharacterAlienNotBuy()
	{
		PlayerPrefs.SetInt(characterAlienKey, 0);
		PlayerPrefs.Save();
	}

	public void SetCharacterAlienBought()
	{
		PlayerPrefs.SetInt(characterAlienKey, 1);
		PlayerPrefs.Save();
	}

	public bool GetCharacterAlien
	{
		get
		{
			// Only a stored 1 counts as bought, so a missing key and the 0 written by the NotBuy
			// setter both read false. The fish, neon and 04 flags below follow the same rule.
			if (PlayerPrefs.GetInt(characterAlienKey, 0) == 1)
				return true;
			else
				return false;
		}
	}

	//---FISH---//
	public void SetCharacterFishNotBuy()
	{
		PlayerPrefs.SetInt(characterFishKey, 0);
		PlayerPrefs.Save();
	}

	public void SetCharacterFishBought()
	{
		PlayerPrefs.SetInt(characterFishKey, 1);
		PlayerPrefs.Save();
	}

	public bool GetCharacterFish
	{
		get
		{
			if (PlayerPrefs.GetInt(characterFishKey, 0) == 1)
				return true;
			else
				return false;
		}
	}

	//---NEON---//
	public void SetCharacterNeonNotBuy()
	{
		PlayerPrefs.SetInt(characterNeonKey, 0);
		PlayerPrefs.Save();
	}

	public void SetCharacterNeonBought()
	{
		PlayerPrefs.SetInt(characterNeonKey, 1);
		PlayerPrefs.Save();
	}

	public bool GetCharacterNeon
	{
		get
		{
			if (PlayerPrefs.GetInt(characterNeonKey, 0) == 1)
				return true;
			else
				return false;
		}
	}

	//---04---//
	public void SetCharacter04NotBuy()
	{
		PlayerPrefs.SetInt(character04Key, 0);
		PlayerPrefs.Save();
	}

	public void SetCharacter04Bought()
	{
		PlayerPrefs.SetInt(character04Key, 1);
		PlayerPrefs.Save();
	}

	public bool GetCharacter04
	{
		get
		{
			if (PlayerPrefs.GetInt(character04Key, 0) == 1)
				return true;
			else
				return false;
		}
	}


	// CHARACTER MENU //

	public void SetCharacterMenuItemStart(int idx)
	{
		// Stores whatever index it is given with no range check, and an unset key reads 0. The
		// skin and map values below behave the same way.
		PlayerPrefs.SetInt(keyCharacterMenuItemStart, idx);
		PlayerPrefs.Save();
	}

	public int GetCharacterMenuItemStart
	{
		get
		{
			return PlayerPrefs.GetInt(keyCharacterMenuItemStart, 0);

		}
	}


	// PLAYING SKIN
	public void SetSkin(int skin)
	{
		PlayerPrefs.SetInt(skinPlayingKey, skin);
		PlayerPrefs.Save();
	}

	public int GetSkin
	{
		get
		{
			return PlayerPrefs.GetInt(skinPlayingKey, 0);

		}
	}

	// PLAYING MAP
	public void SetMap(int map)
	{
		PlayerPrefs.SetInt(mapKey, map);
		PlayerPrefs.Save();
	}

	public int GetMap
	{
		get
		{
			return PlayerPrefs.GetInt(mapKey, 0);

		}
	}


	// STAGE MODE

	public void SetStagePlayLastOfMap(int index)
	{
		// The key is the prefix followed by the decimal index, so index 2 gives
		// "stageplaylastmap2", and the getter must use the same index.
		PlayerPrefs.SetInt("stageplaylastmap" + index, 1);
		PlayerPrefs.Save();
	}

    public bool GetStagePlayLastOfMap(int index)
    {
        return PlayerPrefs.GetInt("stageplaylastmap" + index, 0) == 1;
    }
    public bool GetStagePass(int stage)
    {
        // A stage counts as passed when it is at or below the stored maximum. With nothing saved
        // the maximum is 0, so only stage numbers of 0 or less pass.
        if (stage <= GetMaximumStagePassed)
            return true;
        return false;
    }

    public void SetMaximumStagePassed(int stage)
    {
        // The stored maximum only rises, and it is capped at 61. Example: with 10 stored, passing
        // 8 changes nothing, 12 stores 12, and 62 is ignored even though it is higher.
        if (stage > GetMaximumStagePassed && stage <= 61)
        {
			PlayerPrefs.SetInt(_maxStage, stage);
			PlayerPrefs.Save();
		}
    }

    public int GetMaximumStagePassed
    {
        get
        {
            return PlayerPrefs.GetInt(_maxStage, 0);
        }
    }


    public void SetStageStandby(int value)
    {
        // The stored value comes from the maximum passed, not from the argument, which only
        // decides whether a write happens. With a maximum of 10, any value of 10 or more stores
        // 11, and a value below 10 writes nothing. When the maximum plus one exceeds 60, 0 is
        // stored.
        if(value >= GetMaximumStagePassed)
        {
            int nextStage = 0;
            if(GetMaximumStagePassed+1 <=60)
            {
                nextStage = GetMaximumStagePassed + 1;
            }
			PlayerPrefs.SetInt(_keyStandby, nextStage);
			PlayerPrefs.Save();
		}
        
    }

    public int GetStageStandby
    {
        get
        {
            // Before the first write, the standby stage reads as 1.
            return PlayerPrefs.GetInt(_keyStandby, 1);

        }
    }



	// Mission

	public void ResetStageMissionComplete(int stage, int mission)
	{
		// Mission keys join "stage" with the decimal stage and mission numbers, so stage 3 mission
		// 2 gives "stage32". The reset, set and get methods must build the same string.
		PlayerPrefs.SetInt("stage" +stage+ mission, 0);
		PlayerPrefs.Save();
	}

	public void SetStageMissionComplete(int stage,int mission)
    {
		PlayerPrefs.SetInt("stage" +stage+ mission, 1);
		PlayerPrefs.Save();
    }

	public bool GetStageMissionComplete(int stage, int mission)
	{
        return PlayerPrefs.GetInt("stage" +stage+ mission, 0) == 1;
	}

	
	// NO ads
	public void SetRemoveAdsNotBuy()
	{
		PlayerPrefs.SetInt(boughtRemoveAds, 0);
		PlayerPrefs.Save();
	}

	public void SetRemoveAdsBought()
	{
		PlayerPrefs.SetInt(boughtRemoveAds, 1);
		PlayerPrefs.Save();
	}

	public bool GetRemoveAds
	{
		get
		{
			// Only a stored 1 counts as bought. An unset key and SetRemoveAdsNotBuy both read
			// false.
			if (PlayerPrefs.GetInt(boughtRemoveAds, 0) == 1)
				return true;
			else
				return false;
		}
	}

	public void IncreaseContinueCount()
	{
		int value = GetContinueCount;
		value++;
		// Counts up from a default of 0 and saves at once. ResetContinueCount puts it back to 0.
		PlayerPrefs.SetInt(continueCount, value);
		PlayerPrefs.Save();
	}

	public void ResetContinueCount()
	{
		PlayerPrefs.SetInt(continueCount, 0);
		PlayerPrefs.Save();
	}

	public int GetContinueCount
	{
		get
		{
			return PlayerPrefs.GetInt(continueCount, 0);

		}
	}



	// mission thu thach
	public void SetMissionComplete(int total, int typeMission,int mission)
    {
		// The total picks the prefix (0 easy, 1 medium, 2 hard) and is also appended as a digit,
		// followed by the type and mission numbers. Example: total 1, type 2, mission 3 gives
		// "medium123". Set and Get repeat this construction, and both must stay identical or saved
		// completions stop being found.
		string key = "";
		if(total ==0)
        {
			key = "easy" + total + typeMission + mission;
		}
		else if(total==1)
        {
			key = "medium" + total + typeMission + mission;
		}
		else if (total == 2)
		{
			key = "hard" + total + typeMission + mission;
		}
		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save();
    }

    public bool GetMissionComplete(int total, int typeMission,int mission)
    {
		string key = "";
		if (total == 0)
		{
			key = "easy" + total + typeMission + mission;
		}
		else if (total == 1)
		{
			key = "medium" + total + typeMission + mission;
		}
		else if (total == 2)
		{
			key = "hard" + total + typeMission + mission;
		}
		// GetInt without a default returns 0 for a missing key, so an unrecorded mission reads
		// false.
		return PlayerPrefs.GetInt(key) == 1;
    }



	public void SetTypeMissionComplete(int total ,int typeMission)
    {
		string key = "";
		// Same prefix rule with "type" attached to the prefix, so total 2, type 1 gives
		// "hardtype21". This keeps these flags apart from the per-mission keys.
		if (total == 0)
		{
			key = "easytype" + total + typeMission;
		}
		else if (total == 1)
		{
			key = "mediumtype" + total + typeMission;
		}
		else if (total == 2)
		{
			key = "hardtype" + total + typeMission;
		}
		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save();
	}

	public bool GetTypeMissionComplete(int total, int typeMission)
    {
		string key = "";
		if (total == 0)
		{
			key = "easytype" + total + typeMission;
		}
		else if (total == 1)
		{
			key = "mediumtype" + total + typeMission;
		}
		else if (total == 2)
		{
			key = "hardtype" + total + typeMission;
		}
		return PlayerPrefs.GetInt(key) == 1;
    }


	public void SetAwardMission(int total, int typeMission)
	{
		string key = "";
		if (total == 0)
		{
			// Award flags use the "award" prefixes, so total 0, type 4 gives "easyaward04". Once
			// set, they are not cleared anywhere in this class.
			key = "easyaward" + total + typeMission;
		}
		else if (total == 1)
		{
			key = "mediumaward" + total + typeMission;
		}
		else if (total == 2)
		{
			key = "hardaward" + total + typeMission;
		}
		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save();
	}

	public bool GetAwardMission(int total, int typeMission)
	{
		string key = "";
		if (total == 0)
		{
			key = "easyaward" + total + typeMission;
		}
		else if (total == 1)
		{
			key = "mediumaward" + total + typeMission;
		}
		else if (total == 2)
		{
			key = "hardaward" + total + typeMission;
		}
		return PlayerPrefs.GetInt(key) == 1;
	}

	public void SetAnnounceMission(int value)
	{
		PlayerPrefs.SetInt(keyAnnounce, value);
		PlayerPrefs.Save();
	}

	public void AddAnnounceMission(int amount)
	{
		int current = GetAnnounceMission;
		current += amount;
		SetAnnounceMission(current);
	}

	public void SubtractAnnounceMission(int amount)
	{
		int current = GetAnnounceMission;
		current -= amount;
		// Unlike SubtractAmountStarToData, this counter is floored at zero: 2 minus 5 stores 0.
		if (current <= 0)
			current = 0;
		SetAnnounceMission(current);
	}

	public int GetAnnounceMission
	{
		get
		{
			return PlayerPrefs.GetInt(keyAnnounce,0);

		}
	}


	// buy idem
	void SetBuyPower(int value)
	{
		// Private, so a buy counter changes from outside only through Add, which adds one, and
		// Reset, which writes zero, and each change is saved at once. The slow, stretch and
		// restrict counters below repeat this pattern with their own keys.
		PlayerPrefs.SetInt(buyPowerKey, value);
		PlayerPrefs.Save();
	}

	public int GetBuyPower()
	{
		return PlayerPrefs.GetInt(buyPowerKey, 0);
	}
	public void AddBuyPower()
	{
		var count = GetBuyPower();
		count++;
		SetBuyPower(count);
	}
	public void ResetBuyPower()
	{
		SetBuyPower(0);
	}

	// slow

	void SetBuySlow(int value)
	{
		PlayerPrefs.SetInt(buySlowKey, value);
		PlayerPrefs.Save();
	}

	public int GetBuySlow()
	{
		return PlayerPrefs.GetInt(buySlowKey, 0);
	}
	public void AddBuySlow()
	{
		var count = GetBuySlow();
		count++;
		SetBuySlow(count);
	}
	public void ResetBuySlow()
	{
		SetBuySlow(0);
	}

	// Stretch

	void SetBuyStretch(int value)
	{
		PlayerPrefs.SetInt(buyStretchKey, value);
		PlayerPrefs.Save();
	}

	public int GetBuyStretch()
	{
		return PlayerPrefs.GetInt(buyStretchKey, 0); 
	}
	public void AddBuyStretch()
	{
		var count = GetBuyStretch();
		count++;
		SetBuyStretch(count);
	}
	public void ResetBuyStretch()
	{
		SetBuyStretch(0);
	}

	// restrict

	void SetBuyRestrict(int value)
	{
		PlayerPrefs.SetInt(buyRestrictKey, value);
		PlayerPrefs.Save();
	}

	public int GetBuyRestrict()
	{
		return PlayerPrefs.GetInt(buyRestrictKey, 0); 
	}
	public void AddBuyRestrict()
	{
		var count = GetBuyRestrict();
		count++;
		SetBuyRestrict(count);
	}
	public void ResetBuyRestrict()
	{
		SetBuyRestrict(0);
	}
	

}
