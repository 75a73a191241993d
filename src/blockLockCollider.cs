/*
 * When an object tagged Jewel enters this trigger while the owning cell's CellEffect is 6, any
 * jewel whose type is not 7 is passed its own current type through ChangeBlcokType.
 */
using UnityEngine;

public class blockLockCollider : MonoBehaviour
{
    public CellObj cellobj;
    private JewelObj jewelCollider;

    public blockLockCollider()
    {
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if ((this.cellobj.cell.CellEffect == 6) &&
            col.CompareTag("Jewel"))
        {
            this.jewelCollider = col.GetComponent<JewelObj>();
            if(this.jewelCollider.jewel.JewelType != 7)
            {
                this.jewelCollider.ChangeBlcokType(this.jewelCollider.jewel.JewelType);
            }
        }
    }
}
