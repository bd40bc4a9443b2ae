using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// A level of the game data: its time, the people waiting at each stop, the star times and the
    /// player's best.
    /// </summary>
    public class GDELevelDataData : IGDEData
    {
        public string Key;
        public float Time;
        public List<int> peopleCount;
        public float g1st;
        public float g2st;
        public float g3st;
        public int nowStars;
        public int money;
        public bool isunlcok;

        public void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            Key = dataKey;
            dict.TryGetFloat("Time", out Time);
            dict.TryGetIntList("peopleCount", out peopleCount);
            dict.TryGetFloat("g1st", out g1st);
            dict.TryGetFloat("g2st", out g2st);
            dict.TryGetFloat("g3st", out g3st);
            dict.TryGetInt("nowStars", out nowStars);
            dict.TryGetInt("money", out money);
            dict.TryGetBool("isunlcok", out isunlcok);
        }
    }
}
