/*
 * Server loading error panel: retry reinitializes the client and restarts from the Splash scene,
 * while exit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CPFServerLoadingErrorMold : CMold {

	
	public CPFServerLoadingErrorMold()
	{
    }

   /// <summary>
   /// When a bundle manifest is held, it is unloaded together with its loaded assets, and
   /// mIsIDchange records whether that happened before Splash reloads.
   /// </summary>
   public void OnClickBtn_ReTry()
    {
        CGameClient.ClientInit();
        if (CBundleDataMgr.GetInst().bundleManifest != null)
        {
            CBundleDataMgr.GetInst().bundleManifest.Unload(true);
            CGamePlayerMgr.GetInst().mIsIDchange = true;
        }
        else
        {
            CGamePlayerMgr.GetInst().mIsIDchange = false;
        }
        SceneManager.LoadScene("Splash");
    }
	public void OnClickBtn_Exit()
    {
        Debug.Log("Exit");
        Application.Quit();
    }
    public void Destroy()
    {
        Destroy(gameObject);
    }


}
