/*
 * Marks each overlapping Jewel-tagged object of the same jewel type as selected, but only while
 * the owner jewel is selected.
 */
using UnityEngine;

public class feeler : MonoBehaviour
{

    public JewelObj owner;
    JewelObj pointer;

    void OnTriggerEnter2D(Collider2D c)
    {
        pointer = c.GetComponent<JewelObj>();
        if (owner.Selected && c.CompareTag("Jewel") && pointer.jewel.JewelType == owner.jewel.JewelType)
        {
            pointer.setSelected(true);
        }
    }
}
