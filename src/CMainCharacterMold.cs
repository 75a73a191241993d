/*
 * Links the character panel to the main manager, which the panel reaches through mpMainManager.
 */
using UnityEngine;

public class CMainCharacterMold : MonoBehaviour {
    public MainManager              mpMainManager;
    public CMainCharacterPanel      mpMainCharacterPanel;   // 캐릭터 Panel

    public void SetMainManager(MainManager tpMainManager) {
        mpMainManager = tpMainManager;
    }
}
