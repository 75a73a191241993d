/*
 * Shows or hides the loading object; Destroyed removes the tips object and then asks Unity to
 * unload unused assets.
 */
using UnityEngine;

public class CLoadingMold : MonoBehaviour
{
    public GameObject tips;

    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Destroyed()
    {
        Destroy(tips);

        Resources.UnloadUnusedAssets();
    }
}
