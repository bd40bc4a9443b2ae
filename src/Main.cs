using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The game's one entry to its data: the game data of the Game Data Editor file and the user's data.
/// </summary>
public class Main
{
    static Main instance;

    UserData userData = new UserData();

    public static Main Sington()
    {
        if (instance == null)
        {
            instance = new Main();
            GDEDataManager.Init("gde_data");
            instance.userData.nowcar = instance.GetKeysBySchema("Car")[0];
        }
        return instance;
    }

    public UserData GetUserData()
    {
        return userData;
    }

    /// <summary>
    /// The "Level" + level entry; null past the last level.
    /// </summary>
    public GDELevelDataData GetNowLevelData(int level)
    {
        GDELevelDataData data;
        GDEDataManager.DataDictionary.TryGetCustom("Level" + level, out data);
        return data;
    }

    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schema, out keys);
        return keys;
    }

    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }
}
