/*
 * Fixed-size round-robin pool: Start creates poolSize inactive copies of the prefab, and each
 * spawn activates, places and returns the next copy in turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour {
    [SerializeField]
    private GameObject prefab;
    private Queue<GameObject> queueObjects;

    [SerializeField]
    private int poolSize = 10;

    private void Start() {
        queueObjects = new Queue<GameObject>();
        for (int i = 0; i < poolSize; i++) {
            var pooledObject = Instantiate(prefab);
            pooledObject.SetActive(false);
            queueObjects.Enqueue(pooledObject);
        }
    }

    public GameObject SpawnFromPool(Vector2 position, Quaternion rotation) {
        // The object is queued again at once, so with 10 objects the 11th spawn reuses the first,
        // even if it is still active. With poolSize 0, or before Start has run, this call throws.
        var objectDequeued = queueObjects.Dequeue();
        objectDequeued.SetActive(true);
        objectDequeued.transform.position = position;
        objectDequeued.transform.rotation = rotation;
        queueObjects.Enqueue(objectDequeued);
        return objectDequeued;
    }
}
