using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the object "Map" and lists the world positions of its cells (its children) in Awake,
/// so grass.Start can read the map's bounds.
/// </summary>
public class TestMoveInMatrix : MonoBehaviour
{
    public List<Vector3> list;

    void Awake()
    {
        list = new List<Vector3>();
        foreach (Transform child in transform)
        {
            list.Add(child.position);
        }
    }
}
