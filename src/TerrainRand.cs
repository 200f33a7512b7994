/*
 * Only holds inspector settings: a prefab, a count and three rotation values.
 */
using UnityEngine;

public class TerrainRand : MonoBehaviour
{
 public GameObject prefab;
 public int count = 1000;
 public float randomRotationX;
 public float randomRotationY;
 public float randomRotationZ;
}
