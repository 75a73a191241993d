/*
 * Shows or hides the panel in mpNewPanel by setting its active state.
 */
using UnityEngine;

//-----------------
/// 메시지 메시지메시지 메시지메시지-새로오픈-
//-----------------
public class CMessageBtn : MonoBehaviour {
    
    public GameObject	mpNewPanel;

    public void NewPanelOpen(){
        mpNewPanel.SetActive (true);
    }
    public void NewPanelClose(){
        mpNewPanel.SetActive (false);
    }
}
