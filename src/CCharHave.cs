/*
 * Shows this object only when the given id is among the player's owned characters, and hides it
 * otherwise.
 */
using UnityEngine;

public class CCharHave : MonoBehaviour {

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetHave(int tId)
    {
        if (CGamePlayerMgr.GetInst().mDICPlayerChars.ContainsKey(tId))
        {
            Open();
        }
        else
        {
            Close();
        }
    }
}
