/*
 * Two pool kinds: Cube as 0, Cylinder as 1.
 */
using UnityEngine;

public enum PoolType
{
    Cube,
    Cylinder
}
