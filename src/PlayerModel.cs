/*
 * Keeps the player's resources in a lazily created singleton backed by PlayerPrefs, and seeds
 * starting values on the first run. Each getter returns its cached field, rereading PlayerPrefs
 * while that field is zero or negative; each setter updates the field and saves it at once.
 * Business tickets are tracked per level id with a bought flag and a lock expiry, which is saved
 * as a DateTime binary value inside a string.
 */
using System;
using UnityEngine;
using System.Text;

public class PlayerModel
{
    private int armory;

    private int aids;

    private int gold;

    private int money;

    private int achievedLevel;

    private static PlayerModel _instance;

    /**
     * private constructor, use instance
     */
    private PlayerModel()
    {
        // GetInt returns 0 for a missing key, so only the first construction ever seeds 3000
        // money, 2 aids and 3 gold; armory is not seeded.
        if (PlayerPrefs.GetInt("player_first_run") == 0)
        {
            this.setMoney(3000);
            this.setAids(2);
            this.setGold(3);
            this.setAchievedLevel(0);

            PlayerPrefs.SetInt("player_first_run", 1);
        }
    }

    public static PlayerModel instance
    {
        get
        {
            if (_instance == null) { _instance = new PlayerModel(); }
            return _instance;
        }
    }

    public int getArmory()
    {
        // A zero or negative cache can mean either not loaded yet or truly empty; rereading in
        // both cases still returns the stored value.
        if (this.armory <= 0)
        {
            this.armory = PlayerPrefs.GetInt("player_armory");
        }

        return this.armory;
    }

    public void setArmory(int ammount)
    {
        this.armory = ammount;
        PlayerPrefs.SetInt("player_armory", this.armory);
    }

    public int getAids()
    {
        if (this.aids <= 0)
        {
            this.aids = PlayerPrefs.GetInt("player_aids");
        }

        return this.aids;
    }

    public void setAids(int ammount)
    {
        this.aids = ammount;
        PlayerPrefs.SetInt("player_aids", this.aids);
    }

    public int getGold()
    {
        if (this.gold <= 0)
        {
            this.gold = PlayerPrefs.GetInt("player_gold");
        }

        return this.gold;
    }

    public void setGold(int ammount)
    {
        this.gold = ammount;
        PlayerPrefs.SetInt("player_gold", this.gold);
    }

    public int getMoney()
    {
        if (this.money <= 0)
        {
            this.money = PlayerPrefs.GetInt("player_money");
        }

        return this.money;
    }

    public void setMoney(int ammount)
    {
        this.money = ammount;
        PlayerPrefs.SetInt("player_money", this.money);
    }

    public void addMoney(int ammount)
    {
        // getMoney loads the saved balance first, so adding works even if money was never read.
        // Example: a saved 3000 plus 600 stores 3600.
        this.money = ammount + this.getMoney();
        PlayerPrefs.SetInt("player_money", this.money);
    }

    public int getAchievedLevel()
    {
        if (this.achievedLevel <= 0)
        {
            this.achievedLevel = PlayerPrefs.GetInt("player_level");
        }

        return this.achievedLevel;
    }

    public void setAchievedLevel(int number)
    {
        this.achievedLevel = number;
        PlayerPrefs.SetInt("player_level", this.achievedLevel);
    }

    public bool isBusinessTicketBought(int levelID)
    {
        // Any nonzero stored flag counts as bought; an absent key reads as 0.
        if (PlayerPrefs.GetInt("business_ticket_is_bought_" + levelID) != 0) {
            return true;
        } else {
            return false;
        }
    }

    public float getBusinessLevelRemainingTime(int levelID)
    {
        try
        {
            DateTime now = DateTime.Now;

            //0. Convert the string to a long
            long templong = Convert.ToInt64(PlayerPrefs.GetString("business_ticket_locked_till_" + levelID));

            //1. Convert to date
            var then = System.DateTime.FromBinary(templong);

            //2. Diff times
            TimeSpan diff = then.Subtract(now);

            // Example: a lock ending two hours from now gives 7200 seconds; an expired lock gives
            // a negative value, which is clamped to 0 below.
            float seconds = (float)diff.TotalSeconds;

            if (seconds < 0f)
            {
                seconds = 0f;
            }

            return seconds;
        }
        catch (Exception)
        {
            // If the stored string cannot be parsed, Convert.ToInt64 throws, and the method
            // reports no remaining time.
            return 0.0f;
        }
    }

    public void buyBusinessTicket(Level level)
    {
        // Deducts level.price from the saved balance, then sets the bought flag for this level id.
        this.setMoney(this.getMoney() - level.price);
        PlayerPrefs.SetInt("business_ticket_is_bought_" + level.id, 1);
    }

    public void setBusinessTicketUsed(Level level)
    {
        PlayerPrefs.SetInt("business_ticket_is_bought_" + level.id, 0);
        // Clears the bought flag and locks the level until lockDays days from now; ToBinary lets
        // getBusinessLevelRemainingTime restore the moment with FromBinary.
        DateTime now = DateTime.Now.AddDays(level.lockDays);
        PlayerPrefs.SetString("business_ticket_locked_till_" + level.id, now.ToBinary().ToString());
    }
}
