/*
 * Sets the sprite on the Image of this same GameObject, which SetImg looks up again on each call.
 * Destroy removes the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CamountPanel : MonoBehaviour {

    public Image mpAmount;

    public void SetImg(Sprite tSprite)
    {
        mpAmount = GetComponent<Image>();
        mpAmount.sprite = tSprite;
    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
