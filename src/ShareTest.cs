using UnityEngine;
using GooglePlayGames;
using SmartConfig;

public class ShareTest : MonoBehaviour
{
  
    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	public void Btn_share()
	{


		// Subscribe before starting the intent so the handler is in place when the share sheet
		// returns.
		AndroidSocialGate.OnShareIntentCallback += HandleOnShareIntentCallback;

		AndroidSocialGate.StartShareIntent("Hello Share Intent", "This is my text to share https://app.example/share", string.Empty);
    }



    void HandleOnShareIntentCallback(bool status, string package)
	{
		// Unsubscribe on each result so one tap produces one log line.
		AndroidSocialGate.OnShareIntentCallback -= HandleOnShareIntentCallback;

		Debug.Log("[HandleOnShareIntentCallback] " + status + " " + package);
	}



    

}
