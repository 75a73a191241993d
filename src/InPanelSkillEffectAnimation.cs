/*
 * Offers public methods to disable this object's Animator or deactivate the whole GameObject.
 */
using UnityEngine;

public class InPanelSkillEffectAnimation : MonoBehaviour
{
    public void SetOffAnimator()
    {
        this.gameObject.GetComponent<Animator>().enabled = false;
    }

    public void OffGameobject()
    {
        this.gameObject.SetActive(false);
    }

}
