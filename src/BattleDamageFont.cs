/*
 * Shows a damage number as a minus-prefixed string in a UI Text, and can hide its own object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class BattleDamageFont : MonoBehaviour
{
    public Text mpDamageText;

    //==================================================================== 
    private StringBuilder strbDamage = new StringBuilder("-");

    public void A_SetOFFAni()
    {
        this.gameObject.SetActive(false);
    }

    public void SetDamage(int damage)
    {
        // A new local builder starting at "-" is made on each call, so damage 25 shows as -25 and
        // no earlier text carries over.
        StringBuilder strbDamage = new StringBuilder("-");

        strbDamage.Append(damage);
        this.mpDamageText.text = strbDamage.ToString();
    }
}
