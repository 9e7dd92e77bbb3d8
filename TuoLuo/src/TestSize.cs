/*
 * Collects the world positions of this object's children as waypoints for MoveEnemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestSize : MonoBehaviour
{

    private static TestSize instance;
    public static TestSize GetInstance()
    {
        return instance;
    }

    public GameObject parent;
    public List<Vector3> list_vec;
    void Awake()
    {
        // Set in Awake so GetInstance works during other scripts' Start.
        instance = this;
    }
 private void Start()
    {
        parent = gameObject;
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            Transform trans = parent.transform.GetChild(i).transform;
            // Appended in child order after any entries already stored in the list.
            list_vec.Add(trans.position);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
