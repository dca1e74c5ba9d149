/*
 * Builds a fixed list of nineteen missions once, inside a lazily created singleton, and tracks the
 * player's current level number in PlayerPrefs under the "Level" key. Each mission is registered
 * twice: by name in one dictionary, and by its zero-based creation index in a map from index to
 * name. getByIndex therefore resolves an index to a name and then the name to a Level.
 * attachGameObject links a scene object to the mission whose name equals the object's name. The
 * current level number is static; the constructor loads it, and every change writes it back at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Levels
{
    private static Levels _instance;

    /// <summary>
    /// Static, so one value is shared through the class; it starts at 1 when nothing is saved,
    /// while mission indices start at 0.
    /// </summary>
    private static int currentLevelID;

    /// <summary>
    /// Keyed by mission name; Dictionary.Add throws on a duplicate key, so every mission name must
    /// be unique.
    /// </summary>
    private Dictionary<string, Level> levels = new Dictionary<string, Level>();

    /// <summary>
    /// Maps each zero-based creation index to a mission name, which gives getByIndex its first
    /// lookup step.
    /// </summary>
    private Dictionary<int, string> levelNameMap = new Dictionary<int, string>();

    private Levels()
    {
        // Reads or seeds the saved level number here, so getCurrentLevelID returns the saved value
        // as soon as the singleton exists.
        setupCurrentLevel();

        Level level;
        string name;

        // Incremented after each mission, so Mission 1 gets index 0 and Mission 19 gets index 18.
        int index = 0;
		
		// Every block follows the same order: construct, set fields, register the index-to-name
		// pair, register the level by name, then advance the index.
		name = "Mission 1";
		level = new Level(index, name, "mission", "attack", "level1");
        level.description = "Mission: Kill 5 enemies";
        // Attack missions set killsCount; this one sets no gameDuration, unlike Missions 6, 8, 9,
        // 12, 14 and 19.
        level.killsCount = 5;
        level.startPosition = new Vector3(12.4f, 14.0f, -51.5f);
        level.startRotation = new Vector3(0.0f, -95.0f, 0.0f);
        level.moneyBonus = 600;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 2";
        level = new Level(index, name, "mission", "waves", "level1");
        level.description = "Mission: Complete 2 waves";
        // Wave missions set wavesCount instead of killsCount.
        level.wavesCount = 2;
        level.startPosition = new Vector3(-33.0f, 18.6f, -45.5f);
        level.startRotation = new Vector3(0.0f, -90.0f, 0.0f);
        level.moneyBonus = 800;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 3";
        level = new Level(index, name, "mission", "survive", "level1");
        level.description = "Survive 1 minute";
        // The descriptions agree with a duration in seconds: 60 here for one minute, and 150 in
        // Mission 8 for 2.5 minutes.
        level.gameDuration = 60.0f;
        level.startPosition = new Vector3(-18.6f, 0.3f, 56.5f);
        level.startRotation = new Vector3(0.0f, 142.0f, 0.0f);
        level.moneyBonus = 1000;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 4";
        // Run missions set only a duration and a reward, with no kill or wave target.
        level = new Level(index, name, "mission", "run", "level1");
        level.description = "Don't let enemies to run away";
        level.startPosition = new Vector3(4.3f, 19.2f, -103.5f);
        level.startRotation = new Vector3(0.0f, 0.0f, 0.0f);
        // Example: 90 seconds gives a minute and a half for this run mission.
        level.gameDuration = 90.0f;
        level.moneyBonus = 800;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 5";
        level = new Level(index, name, "mission", "waves", "level1");
        level.description = "Mission: Complete 3 waves";
        level.wavesCount = 3;
        level.startPosition = new Vector3(11.91f, 16.2f, -28.7f);
        level.startRotation = new Vector3(0.0f, -74.63f, 0.0f);
        level.moneyBonus = 1100;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 6";
        level = new Level(index, name, "mission", "attack", "level1");
        level.description = "Mission: Kill 14 enemies in 100 seconds";
        level.killsCount = 14;
        level.startPosition = new Vector3(-33.33f, 18.87f, -29.26f);
        level.startRotation = new Vector3(0.0f, 60.0f, 0.0f);
        // A kill target combined with a duration: 14 kills within 100 seconds.
        level.gameDuration = 100f;
        level.moneyBonus = 1200;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 7";
        level = new Level(index, name, "mission", "attack", "level1");
        level.description = "Mission: Kill 30 enemies";
        level.killsCount = 30;
        level.startPosition = new Vector3(-18.72f, 10.7f, -0.5f);
        level.startRotation = new Vector3(0.0f, 70.92f, 0.0f);
        level.moneyBonus = 1250;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 8";
        level = new Level(index, name, "mission", "attack", "level1");
        level.description = "Mission: Kill 20 enemies in 2.5 minutes";
        level.killsCount = 20;
        level.startPosition = new Vector3(-21.0f, 37.35f, 12.3f);
        level.startRotation = new Vector3(0.0f, 165f, 0.0f);
        level.gameDuration = 150f;
        level.moneyBonus = 1300;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 9";
        level = new Level(index, name, "mission", "attack", "level1");
        level.description = "Mission: Kill 17 enemies in 100 seconds";
        level.killsCount = 17;
        // Same start position as Mission 7, with a different facing.
        level.startPosition = new Vector3(-18.72f, 10.7f, -0.5f);
        level.startRotation = new Vector3(0.0f, 139.9f, 0.0f);
        level.gameDuration = 100f;
        level.moneyBonus = 1300;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 10";
        level = new Level(index, name, "mission", "survive", "level1");
        level.description = "Survive 3 minutes";
        level.startPosition = new Vector3(-5.0f, 15.05f, 41.0f);
        level.startRotation = new Vector3(0.0f, 77.1f, 0.0f);
        level.gameDuration = 180.0f;
        level.moneyBonus = 1350;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 11";
        level = new Level(index, name, "mission", "run", "level1");
        level.description = "Don't let enemies to enter the building";
        // Start position and rotation are identical to Mission 8's.
        level.startPosition = new Vector3(-21.0f, 37.35f, 12.3f);
        level.startRotation = new Vector3(0.0f, 165f, 0.0f);
        level.gameDuration = 180.0f;
        level.moneyBonus = 1400;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 12";
        level = new Level(index, name, "mission", "attack", "level1");
        level.description = "Kill 50 enemies in 5 minutes";
        level.killsCount = 50;
        level.startPosition = new Vector3(10.9f, 0.43f, 8.95f);
        level.startRotation = new Vector3(0.0f, -92.3f, 0.0f);
        level.gameDuration = 300.0f;
        level.moneyBonus = 1450;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 13";
        level = new Level(index, name, "mission", "waves", "level1");
        level.description = "Mission: Complete 4 waves";
        level.wavesCount = 4;
        level.startPosition = new Vector3(25.6f, 11f, 23.3f);
        level.startRotation = new Vector3(0.0f, -92.3f, 0.0f);
        // Unlike Missions 2 and 5, this wave mission also sets a 300-second duration.
        level.gameDuration = 300.0f;
        level.moneyBonus = 1500;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 14";
        level = new Level(index, name, "mission", "attack", "level1");
        level.description = "Kill 40 enemies in 5 minutes";
        level.killsCount = 40;
        level.startPosition = new Vector3(47.5f, 15.35f, 36.5f);
        level.startRotation = new Vector3(0.0f, -127f, 0.0f);
        level.gameDuration = 300f;
        level.moneyBonus = 1500;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 15";
        level = new Level(index, name, "mission", "survive", "level1");
        level.description = "Survive 3 minutes";
        level.startPosition = new Vector3(-61.17f, 8.47f, -48.7f);
        level.startRotation = new Vector3(0.0f, 102.0f, 0.0f);
        level.gameDuration = 180.0f;
        level.moneyBonus = 1550;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 16";
        level = new Level(index, name, "mission", "run", "level1");
        level.description = "Enemies running on 2 sides, don't let them to enter the buldings";
        level.startPosition = new Vector3(-28.5f, 37f, 15.58f);
        level.startRotation = new Vector3(0.0f, 180.0f, 0.0f);
        level.gameDuration = 180.0f;
        level.moneyBonus = 1600;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 17";
        level = new Level(index, name, "mission", "survive", "level1");
        level.description = "Survive 3 minutes";
        level.startPosition = new Vector3(25.3f, 1.07f, -41f);
        level.startRotation = new Vector3(0.0f, -132f, 0.0f);
        level.gameDuration = 180.0f;
        level.moneyBonus = 1600;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 18";
        level = new Level(index, name, "mission", "waves", "level1");
        level.description = "Mission: Complete 4 waves";
        level.wavesCount = 4;
        level.startPosition = new Vector3(25.6f, 11f, 19.0f);
        level.startRotation = new Vector3(0.0f, 159f, 0.0f);
        // The only mission in this list that sets disableSitDown.
        level.disableSitDown = true;
        level.moneyBonus = 1650;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

        name = "Mission 19";
        level = new Level(index, name, "mission", "attack", "level1");
        level.description = "Kill 45 enemies in 6 minutes";
        level.killsCount = 45;
        level.startPosition = new Vector3(1.31f, 29.3f, 83.65f);
        level.startRotation = new Vector3(0.0f, -178.0f, 0.0f);
        level.gameDuration = 360f;
        level.moneyBonus = 1700;
        levelNameMap.Add(index, name);
        levels.Add(name, level);
        index++;

    }

    /// <summary>
    /// Builds the missions and loads the saved level number on first access, then returns that same
    /// object on every later access.
    /// </summary>
    public static Levels instance
    {
        get
        {
            if (_instance == null) { _instance = new Levels(); }
            return _instance;
        }
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so any change a caller makes alters the
    /// shared mission list.
    /// </summary>
    public Dictionary<string, Level> getLevels()
    {
        return levels;
    }

    /// <summary>
    /// The object's name must equal a mission name; otherwise TryGetValue leaves level null and the
    /// assignment throws a NullReferenceException.
    /// </summary>
    public void attachGameObject(GameObject gameObject)
    {
        Level level;

        levels.TryGetValue(gameObject.name, out level);

        level.gameObject = gameObject;
    }

    /// <summary>
    /// Two-step lookup from index to name, then name to Level. Example: index 2 gives "Mission 3";
    /// any index outside 0 to 18 returns null.
    /// </summary>
    public Level getByIndex(int index)
    {
        string key;
        Level level;

        if (levelNameMap.TryGetValue(index, out key) && levels.TryGetValue(key, out level))
        {
            return level;
        }

        return null;
    }

    public int getCurrentLevelID()
    {
        return currentLevelID;
    }

    /// <summary>
    /// On first launch the key is absent, so the level starts at 1 and is saved at once; later runs
    /// restore the saved number.
    /// </summary>
    public void setupCurrentLevel()
    {
        if (PlayerPrefs.HasKey("Level"))
        {
            currentLevelID = PlayerPrefs.GetInt("Level");
        }
        else
        {
            currentLevelID = 1;
            PlayerPrefs.SetInt("Level", 1);
        }
    }

    /// <summary>
    /// Saves at once, so progress survives a restart. Example: a saved 3 becomes 4, both in memory
    /// and in PlayerPrefs.
    /// </summary>
    public void increaseLevel()
    {
        currentLevelID++;
        PlayerPrefs.SetInt("Level", currentLevelID);
    }

    /// <summary>
    /// Overwrites both the static value and the saved key with the given id.
    /// </summary>
    public void setLevel(int id)
    {
        currentLevelID = id;
        PlayerPrefs.SetInt("Level", currentLevelID);
    }
}
