using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The player's saved state, every value kept in PlayerPrefs.
/// </summary>
public static class GameData
{
    /// <summary>
    /// Boss table: the name of each boss id, one per Boss_N prefab.
    /// </summary>
    public static readonly string[] bossNames = new string[]
    {
        "Boss 1", "Boss 2", "Boss 3", "Boss 4", "Boss 5", "Boss 6", "Boss 7", "Boss 8"
    };

    /// <summary>
    /// Raising coin adds the same amount to totalCoin; spending lowers only coin.
    /// </summary>
    public static int coin
    {
        get { return PlayerPrefs.GetInt("coin", 0); }
        set
        {
            if (value > coin)
            {
                totalCoin += value - coin;
            }
            PlayerPrefs.SetInt("coin", value);
        }
    }

    public static int totalCoin
    {
        get { return PlayerPrefs.GetInt("totalCoin", 0); }
        set { PlayerPrefs.SetInt("totalCoin", value); }
    }

    public static int maxScore
    {
        get { return PlayerPrefs.GetInt("maxScore", 0); }
        set { PlayerPrefs.SetInt("maxScore", value); }
    }

    public static int characterGunId
    {
        get { return PlayerPrefs.GetInt("characterGunId", 0); }
        set { PlayerPrefs.SetInt("characterGunId", value); }
    }

    public static int characterSkinId
    {
        get { return PlayerPrefs.GetInt("characterSkinId", 0); }
        set { PlayerPrefs.SetInt("characterSkinId", value); }
    }

    public static bool gift
    {
        get { return PlayerPrefs.GetInt("gift", 0) == 1; }
        set { PlayerPrefs.SetInt("gift", value ? 1 : 0); }
    }

    public static int dailyLoginCount
    {
        get { return PlayerPrefs.GetInt("dailyLoginCount", 0); }
        set { PlayerPrefs.SetInt("dailyLoginCount", value); }
    }

    /// <summary>
    /// Called at each start of the game: the first start on a new day counts one more login day.
    /// </summary>
    public static void Login()
    {
        var today = DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("lastLoginDay", string.Empty) != today)
        {
            PlayerPrefs.SetString("lastLoginDay", today);
            dailyLoginCount++;
        }
    }

    // Gun 0 and skin 0 are owned from the first start; the rest are locked until unlocked.
    public static bool GetGunLocked(int id)
    {
        return PlayerPrefs.GetInt("gunLocked_" + id, id == 0 ? 0 : 1) == 1;
    }

    public static void SetGunLocked(int id, bool locked)
    {
        PlayerPrefs.SetInt("gunLocked_" + id, locked ? 1 : 0);
    }

    public static bool GetSkinLocked(int id)
    {
        return PlayerPrefs.GetInt("skinLocked_" + id, id == 0 ? 0 : 1) == 1;
    }

    public static void SetSkinLocked(int id, bool locked)
    {
        PlayerPrefs.SetInt("skinLocked_" + id, locked ? 1 : 0);
    }

    /// <summary>
    /// The number of gun_N prefabs.
    /// </summary>
    public static int gunTotal
    {
        get
        {
            int n = 0;
            while (PrefabManager.Load("gun_" + n) != null)
            {
                n++;
            }
            return n;
        }
    }

    /// <summary>
    /// The number of unlocked guns among the gun_N prefabs.
    /// </summary>
    public static int gunsCount
    {
        get
        {
            int n = 0;
            for (int i = 0, total = gunTotal; i < total; i++)
            {
                if (!GetGunLocked(i))
                {
                    n++;
                }
            }
            return n;
        }
    }

    /// <summary>
    /// Five wanted bosses, made by ResetWanted when none are saved.
    /// </summary>
    public static List<WantedData> wanteds
    {
        get
        {
            if (!PlayerPrefs.HasKey("wanteds"))
            {
                ResetWanted();
            }
            return JsonConvert.DeserializeObject<List<WantedData>>(PlayerPrefs.GetString("wanteds"));
        }
    }

    private static void SaveWanteds(List<WantedData> list)
    {
        PlayerPrefs.SetString("wanteds", JsonConvert.SerializeObject(list));
    }

    /// <summary>
    /// Draws five different bosses, none killed, and saves them.
    /// </summary>
    public static void ResetWanted()
    {
        var ids = new List<int>();
        for (int i = 0; i < bossNames.Length; i++)
        {
            ids.Add(i);
        }
        var list = new List<WantedData>();
        for (int i = 0; i < 5; i++)
        {
            int index = UnityEngine.Random.Range(0, ids.Count);
            list.Add(new WantedData { name = bossNames[ids[index]], bossId = ids[index], killed = false });
            ids.RemoveAt(index);
        }
        SaveWanteds(list);
    }

    /// <summary>
    /// Marks the unkilled wanted of that boss killed; false when there is none.
    /// </summary>
    public static bool WantedKill(int bossId)
    {
        var list = wanteds;
        var wanted = list.Find(item => item.bossId == bossId && !item.killed);
        if (wanted == null)
        {
            return false;
        }
        wanted.killed = true;
        SaveWanteds(list);
        return true;
    }
}
