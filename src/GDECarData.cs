/*
 * Holds one bus entry of the Game Data Editor data. LoadFromDict takes Key from the entry name it
 * is given, and reads every other field from the dictionary value whose key equals the field's
 * name, using the typed TryGet helper for that field's type.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// A bus of the game data, filled from its entry of the data file.
    /// </summary>
    public class GDECarData : IGDEData
    {
        public string Key;
        public string toshow;
        public bool isunlcok;
        public int money;
        public float realmoney;
        public int upgradeMoney;
        public float maxSpeed;
        public float speedAdd;
        public float maxHanding;
        public float handingAdd;
        public int maxLevel;
        public int currentLevel;
        public List<string> paint_list;
        public List<string> wheel_list;
        /// <summary>
        /// PartyBus shows the child of its paints root whose name equals nowpaint, and nowwheel
        /// picks the child of its wheels root in the same way.
        /// </summary>
        public string nowpaint;
        public string nowwheel;
        public string payKey;
        public string fullyUpgradePurchaseID;

        public void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            Key = dataKey;
            dict.TryGetString("toshow", out toshow);
            dict.TryGetBool("isunlcok", out isunlcok);
            dict.TryGetInt("money", out money);
            dict.TryGetFloat("realmoney", out realmoney);
            dict.TryGetInt("upgradeMoney", out upgradeMoney);
            dict.TryGetFloat("maxSpeed", out maxSpeed);
            dict.TryGetFloat("speedAdd", out speedAdd);
            dict.TryGetFloat("maxHanding", out maxHanding);
            dict.TryGetFloat("handingAdd", out handingAdd);
            dict.TryGetInt("maxLevel", out maxLevel);
            dict.TryGetInt("currentLevel", out currentLevel);
            // The paint and wheel items to choose from; nowpaint and nowwheel name the ones in
            // use.
            dict.TryGetStringList("paint_list", out paint_list);
            dict.TryGetStringList("wheel_list", out wheel_list);
            dict.TryGetString("nowpaint", out nowpaint);
            dict.TryGetString("nowwheel", out nowwheel);
            dict.TryGetString("payKey", out payKey);
            dict.TryGetString("fullyUpgradePurchaseID", out fullyUpgradePurchaseID);
        }
    }
}
