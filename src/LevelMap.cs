using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The map a level is made on: the points where stops, starts and final points may go, and the
/// prefabs put there.
/// </summary>
public class LevelMap : MonoBehaviour
{
    public List<MotorMissionPoint> motorMissionPointList = new List<MotorMissionPoint>();
    public List<MotorMissionPoint> motorStartPointList = new List<MotorMissionPoint>();
    public List<MotorMissionPoint> motorMissionFinalPointList = new List<MotorMissionPoint>();

    public GameObject motorGetOnAreaPrefab;
    public GameObject carStartPointPrefab;
    public GameObject finalPointPrefab;
    public PeoplePrefabLoader peoplePrefabLoader;
    public GameObject[] barrierCarPrefabs;

    // Where a parked bus stands, from its point.
    public Vector3 parkAreaOffset;

    /// <summary>
    /// The points whose distance from center lies between minDistance and maxDistance; all of them
    /// where center is null.
    /// </summary>
    public List<MotorMissionPoint> GetAvailableMotorMissionPointList(List<MotorMissionPoint> list, Transform center, float maxDistance, float minDistance)
    {
        List<MotorMissionPoint> result = new List<MotorMissionPoint>();
        for (int i = 0; i < list.Count; i++)
        {
            float distance = center == null ? 0 : Vector3.Distance(list[i].transform.position, center.position);
            if (center == null || (distance >= minDistance && distance <= maxDistance))
            {
                result.Add(list[i]);
            }
        }
        return result;
    }

    public Vector3 MissionPointPositionToParkAreaPosition(MotorMissionPoint point)
    {
        return point.transform.position + point.transform.rotation * parkAreaOffset;
    }

    public GameObject GetRandomBarrierCarPrefab(bool flag)
    {
        return barrierCarPrefabs[Random.Range(0, barrierCarPrefabs.Length)];
    }
}
