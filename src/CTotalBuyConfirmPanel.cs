/*
 * Shows or hides the purchase confirmation panel by toggling its object.
 */
using UnityEngine;

public class CTotalBuyConfirmPanel : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
