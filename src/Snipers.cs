/*
 * Defines the sniper rifles, whose zoom and sway values are derived from text labels, and a lazily
 * created catalog of six rifles. Purchase state and ammo are not kept in the objects; they are
 * read and written through PlayerPrefs keys built from the rifle name. The catalog indexes rifles
 * by name and by creation order. It can also list the bought rifles under new consecutive indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sniper
{
    public int id;

    public string name;

    public GameObject gameObject;

    public int price;

    public string zoomType;

    public int zoomParam;

    public int clipSize;

    public string accuracyType;

    public float shakeSpeed;

    public Vector3 shakeAmplitude;

    public int ammoPrice;

    private int isBought;

    private int ammoCount;

    /// <summary>
    /// zoomType and accuracyType are matched as exact strings; an unknown label falls through to
    /// the last branch.
    /// </summary>
    public Sniper(int id, string name, string zoomType, int clipSize, string accuracyType, int price)
    {
        this.id = id;
        this.name = name;
        this.zoomType = zoomType;
        this.clipSize = clipSize;
        this.price = price;
        this.accuracyType = accuracyType;

        // Example: "far" gives 10, "middle" gives 15, and "near" or any other label gives 19.
        if (zoomType == "far")
        {
            this.zoomParam = 10;
        }
        else if (zoomType == "middle")
        {
            this.zoomParam = 15;
        }
        else
        {
            this.zoomParam = 19;
        }

        // Higher accuracy labels give a smaller shakeSpeed and shakeAmplitude: "very high" gives
        // 0.07 and 6, down to 0.12 and 11 for "low" or any other label.
        if (accuracyType == "very high")
        {
            this.shakeSpeed = 0.07f; 
            this.shakeAmplitude = new Vector3(6.0f, 6.0f, 0.0f);
        }
        else if (accuracyType == "high")
        {
            this.shakeSpeed = 0.095f;
            this.shakeAmplitude = new Vector3(8.0f, 8.0f, 0.0f);
        }
        else if (accuracyType == "middle")
        {
            this.shakeSpeed = 0.105f;
            this.shakeAmplitude = new Vector3(9.0f, 9.0f, 0.0f);
        }
        else
        {
            this.shakeSpeed = 0.12f;
            this.shakeAmplitude = new Vector3(11.0f, 11.0f, 0.0f);
        }
    }

    public int getIsBought()
    {
        // The key depends only on the name, so the saved purchase state is tied to that exact
        // name.
        string key = "sniper_" + this.name + "_isBought";

        return PlayerPrefs.GetInt(key);
    }

    public void setIsBought(int value)
    {
        string key = "sniper_" + this.name + "_isBought";
        PlayerPrefs.SetInt(key, value);
    }

    public int getAmmoCount()
    {
        string key = "sniper_" + this.name + "_ammoCount";

        // A missing key reads as 0, and a negative stored value is reported as 0.
        int count = PlayerPrefs.GetInt(key); 

        if (count < 0) {
            count = 0;
        }

        return count;
    }

    public void setAmmoCount(int value)
    {
        // Negative counts are stored as 0, so spending past zero never saves a negative count.
        if (value < 0) {
            value = 0;
        }

        string key = "sniper_" + this.name + "_ammoCount";
        PlayerPrefs.SetInt(key, value);
    }
}

public class Snipers
{
    private static Snipers _instance;

    /// <summary>
    /// Static and public, so one value is shared by every caller; it starts at 1.
    /// </summary>
    public static int selectedSniper = 1;

    private Dictionary<string, Sniper> snipers = new Dictionary<string, Sniper>();

    private Dictionary<int, string> sniperNameMap = new Dictionary<int, string>();

    public int firstBoughtSniperIndex = 0;

    private Snipers()
    {
        Sniper sniper;
        string name;
        int index = 0;

        name = "SVD";
        sniper = new Sniper(index, name, "near", 1, "low", 0);
        // The starter rifle costs 0 and is marked bought every time the catalog is built.
        sniper.setIsBought(1);
        sniper.ammoPrice = 0;
        sniperNameMap.Add(index, name);
        snipers.Add(name, sniper);
        index++;

        name = "QBU-88";
        sniper = new Sniper(index, name, "middle", 3, "middle", 2000);
        sniper.ammoPrice = 100;
        sniperNameMap.Add(index, name);
        snipers.Add(name, sniper);
        index++;

        name = "SVD Pro";
        sniper = new Sniper(index, name, "middle", 5, "middle", 5000);
        sniper.ammoPrice = 175;
        sniperNameMap.Add(index, name);
        snipers.Add(name, sniper);
        index++;

        name = "MK12";        
        sniper = new Sniper(index, name, "middle", 8, "high", 7000);
        sniper.ammoPrice = 200;
        sniperNameMap.Add(index, name);
        snipers.Add(name, sniper);
        index++;

        name = "SV-98";
        sniper = new Sniper(index, name, "far", 7, "high", 10000);
        sniper.ammoPrice = 300;
        sniperNameMap.Add(index, name);
        snipers.Add(name, sniper);
        index++;

        name = "Dragunov";
        sniper = new Sniper(index, name, "far", 7, "very high", 15000);
        sniper.ammoPrice = 400;
        sniperNameMap.Add(index, name);
        snipers.Add(name, sniper);
        index++;
    }

    public static Snipers instance
    {
        get
        {
            if (_instance == null) { _instance = new Snipers(); }
            return _instance;
        }
    }

    public Dictionary<string, Sniper> getSnipers()
    {
        return snipers;
    }

    /// <summary>
    /// The object's name must match a rifle name; otherwise the null result makes the assignment
    /// throw.
    /// </summary>
    public void attachGameObject(GameObject gameObject)
    {
        Sniper sniper;

        snipers.TryGetValue(gameObject.name, out sniper);

        sniper.gameObject = gameObject;
    }

    /// <summary>
    /// The index is the creation order, so 0 is SVD and 5 is Dragunov; any other index returns
    /// null.
    /// </summary>
    public Sniper getByIndex(int index)
    {
        string key;
        Sniper sniper;

        if (sniperNameMap.TryGetValue(index, out key) && snipers.TryGetValue(key, out sniper))
        {
            return sniper;
        }

        return null;
    }

    public Sniper find(string name)
    {
        Sniper sniper;

        if (snipers.TryGetValue(name, out sniper))
        {
            return sniper;
        }

        return null;
    }

    /// <summary>
    /// These indices count only bought rifles, so they differ from getByIndex indices. Example: if
    /// SVD and MK12 are bought, the result maps 0 to SVD and 1 to MK12.
    /// </summary>
    public Dictionary<int, string> getBoughtSniperNames()
    {
        Dictionary<int, string> boughtSnipers = new Dictionary<int, string>();

        int index = 0;
        foreach(KeyValuePair<string, Sniper> entry in snipers) 
        {
            if (entry.Value.getIsBought() > 0) 
            {
                boughtSnipers.Add(index, entry.Key);

                if (index == 0) {
                    firstBoughtSniperIndex = index;
                }

                index++;
            }
        }

        return boughtSnipers;
    }
}
