/*
 * Fills the scene once, on Awake. Animals are always placed on the close, middle and far lanes.
 * Humans use the same three lanes only when a percentage roll comes in under chanceToSpawnHuman.
 * Each lane's y comes from the shared lane settings. Objects are drawn from its prefab array in
 * order, each placed at a random x between -10 and 10.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnManager : MonoBehaviour {
    [Header ("General Settings")]
    [SerializeField] private float closeLaneY;
    [SerializeField] private float middleLaneY;
    [SerializeField] private float farLaneY;

    [Header ("Animals Spawn Settings")]
    [SerializeField] private int minAnimalsPerLane;
    [SerializeField] private int maxAnimalsPerLane;
    [SerializeField] private LaneInfo animalCloseLane;
    [SerializeField] private LaneInfo animalMiddleLane;
    [SerializeField] private LaneInfo animalFarLane;

    [Header ("Humans Spawn Settings")]
    [SerializeField] private float chanceToSpawnHuman;
    [SerializeField] private int minHumansPerLane;
    [SerializeField] private int maxHumansPerLane;
    [SerializeField] private LaneInfo humanCloseLane;
    [SerializeField] private LaneInfo humanMiddleLane;
    [SerializeField] private LaneInfo humanFarLane;

    private List<LaneInfo> animalInfoList;
    private List<LaneInfo> humanInfoList;

    void Awake () {

        SetupLanes ();

        Spawn (animalInfoList, minAnimalsPerLane, maxAnimalsPerLane);
        // With chanceToSpawnHuman at 25, humans appear when the roll lands in [0, 25), about a
        // quarter of loads.
        if (Random.Range (0f, 100f) < chanceToSpawnHuman)
            Spawn(humanInfoList, minHumansPerLane, maxHumansPerLane);
    }

    void SetupLanes () {
        animalCloseLane.laneY = closeLaneY;
        humanCloseLane.laneY = closeLaneY;

        animalMiddleLane.laneY = middleLaneY;
        humanMiddleLane.laneY = middleLaneY;

        animalFarLane.laneY = farLaneY;
        humanFarLane.laneY = farLaneY;

        // LaneInfo is a class, so the lists hold the same instances and Spawn sees the y values
        // set above.
        animalInfoList = new List<LaneInfo>();
        animalInfoList.Add (animalCloseLane);
        animalInfoList.Add (animalMiddleLane);
        animalInfoList.Add (animalFarLane);

        humanInfoList = new List<LaneInfo>();
        humanInfoList.Add (humanCloseLane);
        humanInfoList.Add (humanMiddleLane);
        humanInfoList.Add (humanFarLane);
    }

    void Spawn (List<LaneInfo> laneInfoList, int minPerLane, int maxPerLane) {
        foreach (var laneInfo in laneInfoList) {

            // Each prefab is used at most once per lane, in array order, so a lane never gets more
            // objects than it has prefabs.
            var currentLane = new Queue<GameObject>();
            for (int i = 0; i < laneInfo.prefabs.Length; i++)
                currentLane.Enqueue(laneInfo.prefabs[i]);

            // The int overload excludes its maximum, hence the +1: min 1 and max 3 give 1, 2 or 3.
            var times = Random.Range (minPerLane, maxPerLane + 1);
            Debug.Log("Instantiate");
            for (int i = 0; i < times; i++) {
                if (currentLane.Count < 1)
                    break;
                var newGameObj =
                Instantiate<GameObject>(currentLane.Dequeue());
                newGameObj.transform.position = new Vector2(Random.Range (-10f, 10), laneInfo.laneY);

                if (SceneManager.GetActiveScene().name == "03-Cenario-Rural") {
                    // In that scene each spawned AI's rightward distance is capped at 7.
                    newGameObj.GetComponent<AI>().MaxRightDistance = 7f;
                }
            }
        }
    }
}

[System.Serializable]
public class LaneInfo {
    /// <summary>
    /// Hidden from the inspector; SetupLanes fills laneY at runtime.
    /// </summary>
    [HideInInspector] public ELane lane;
    [HideInInspector] public float laneY;
    public GameObject[] prefabs;
}
