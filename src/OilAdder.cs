/*
 * Singleton that adds oil to the player's user data, capped at MaxOil. For example, gameOil 80,
 * MaxOil 100 and oil 30 gives 100.
 */
using UnityEngine;

/// <summary>
/// 油量: 加油 (不超过上限)
/// </summary>
public class OilAdder
{
    static OilAdder sington;

    public static OilAdder GetSington()
    {
        if (sington == null)
        {
            sington = new OilAdder();
        }
        return sington;
    }

    // PlayerPrefs 键名: 是否买过油, 买的油到期时间
    public string realMoneyBuy_Oil = "realMoneyBuy_Oil";
    public string futureTime_24Hour_Oil = "futureTime_24Hour_Oil";

    public void WatchADsdPlayerLife(int oil)
    {
        var data = Main.Sington().GetUserData();
        data.gameOil = Mathf.Min(data.gameOil + oil, data.MaxOil);
    }
}
