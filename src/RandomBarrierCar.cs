using UnityEngine;

/// <summary>
/// A parked car that shows one of its car models at random.
/// </summary>
public class RandomBarrierCar : MonoBehaviour
{
    public GameObject[] carModels;

    void Start()
    {
        int shown = Random.Range(0, carModels.Length);
        for (int i = 0; i < carModels.Length; i++)
        {
            carModels[i].SetActive(i == shown);
        }
    }
}
