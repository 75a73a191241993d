/*
 * Open shows the tutorial object and, when one is assigned, its up arrow; Close hides only this
 * object.
 */
using UnityEngine;

public class CTutorial : MonoBehaviour
{
    public CTutorialArrowUp mpTutorialArrowUp;

    public void Open()
    {
        gameObject.SetActive(true);
        if (mpTutorialArrowUp != null)
        {
            mpTutorialArrowUp.Open();
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
