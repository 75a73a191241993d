/*
 * Quits the application when its exit button is clicked.
 */
using UnityEngine;

public class CGameExitMold : CMold
{
    public void OnClickBtn_Exit()
    {
        Application.Quit(); 
    }
}
