/*
 * Shows one randomly chosen tip child on Start. The integer Random.Range excludes its max, so the
 * choice runs from 1 to count-1 and child 0 is never picked.
 */
using UnityEngine;

public class loadingtip : MonoBehaviour
{
    public GameObject tip;

    public loadingtip()
    {
    }
    private void Start()
    {
        this.tip.transform.GetChild(Random.Range(1, this.tip.transform.childCount)).gameObject.SetActive(true);
    }

}
