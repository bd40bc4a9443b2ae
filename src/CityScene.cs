using UnityEngine;

/// <summary>
/// The city of the round (lots, roads, traffic and the hero). CheckCityScene loads it where the scene
/// has none, so it is there once, and hands its traffic hub and hero to the round.
/// </summary>
public class CityScene : MonoBehaviour
{
    public TrafficCtrlCenter trafficCtrlCenter;
    public GameObject player;

    public static void CheckCityScene()
    {
        CityScene city = FindObjectOfType<CityScene>();
        if (city == null)
        {
            city = Instantiate((GameObject)Resources.Load("CityScene")).GetComponent<CityScene>();
        }
        CarParkGameRule gameRule = CarParkGameRule.instanse;
        if (gameRule.trafficCtrlCenter == null)
        {
            gameRule.trafficCtrlCenter = city.trafficCtrlCenter;
        }
        if (gameRule.player == null)
        {
            gameRule.player = city.player;
        }
    }
}
