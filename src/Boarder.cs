/*
 * Builds a GridWidth by GridHeight block of gemPrefab copies row by row, records them in gems and
 * parents them to this object. Moving the parent last shifts every gem, so with the parent at the
 * origin, gem (2,1) ends at (-1.7,-7.5).
 */
using UnityEngine;
using System.Collections.Generic;


public class Boarder : MonoBehaviour {

    public int GridWidth;
    public int GridHeight;
    public GameObject gemPrefab;   
    public List<GameObject> gems = new List<GameObject>();
    // Use this for initialization
    void Start ()
    {
        for (int y = 0; y < GridHeight; y++)
        {
            for (int x = 0; x < GridWidth; x++)
            {
                GameObject gem = (GameObject)Instantiate(gemPrefab, new Vector3(x, y, 0), Quaternion.identity);
                gem.transform.parent = this.gameObject.transform;
                gems.Add(gem);
            }
        }
        this.gameObject.transform.position = new Vector3(-3.7f, -8.5f, 0);
    }
}
