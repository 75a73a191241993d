/*
 * Spawns timed touch obstacles for the current stage. Start looks up the stage's row in the login
 * answer's stage table, copies its rainbow_block setting to GameController, and starts up to two
 * delayed spawn coroutines. Their handles are kept so that AllStopCoroutine can cancel them. Each
 * spawn instantiates a prefab and sets its touch count and size, then SetLocation scales it, puts
 * it under one of four pool objects and places it at a random corner.
 */
using UnityEngine;
using System.Collections;

public class CObstacleManager : MonoBehaviour {

    public PFTouchObstacle_BlackCloud PFObstacle_blackCloud;
    public PFTouchObstacle_BlackCloud PFObstacle_slime;

	public GameObject mpObstaclePool_33;
	public GameObject mpObstaclePool_325;
	public GameObject mpObstaclePool_253;
	public GameObject mpObstaclePool_2525;

	/// <summary>
	/// Stage row for the current level, set in Start and read by SetObstacle.
	/// </summary>
	private LoginResult.TableList.ListitemStage cStage;

	public GameController gamecontroller;
	IEnumerator obs_coroutine1;
	IEnumerator obs_coroutine2;

    void Start ()
	{
		gamecontroller = GameController.action;

		// Levels are 1-based, so level 1 reads table index 0.
		cStage = CGamePlayerMgr.GetInst ().mLoginAns.result.tableList.list_item_stage [gamecontroller.lv-1];

		gamecontroller.rainbow_block = CGamePlayerMgr.GetInst ().mLoginAns.result.tableList.list_item_stage [gamecontroller.lv-1].rainbow_block;
		SetObstacle();
	}
	
	public void SetObstacle()
	{
		int type1 = cStage.obstacleType;
		int type2 = cStage.obstacle2Type;

		// A zero first type means no obstacles at all, even if the second type is set, and the
		// second coroutine runs only when both types are nonzero.
		if (type1 == 0) {
			return;
		} else if (type2 == 0) {
			// Parameters map in order: Para1 is the size code, Para3 the touch count and Para4 the
			// delay in seconds.
			obs_coroutine1 = MakeObstacle_co (cStage.obstacleType, cStage.obstaclePara1, cStage.obstaclePara2, cStage.obstaclePara3, cStage.obstaclePara4);
			StartCoroutine (obs_coroutine1);
		} else {
			obs_coroutine1 = MakeObstacle_co (cStage.obstacleType, cStage.obstaclePara1, cStage.obstaclePara2, cStage.obstaclePara3, cStage.obstaclePara4);
			StartCoroutine (obs_coroutine1);
			obs_coroutine2 = MakeObstacle_co (cStage.obstacle2Type, cStage.obstacle2Para1, cStage.obstacle2Para2, cStage.obstacle2Para3, cStage.obstacle2Para4);
			StartCoroutine (obs_coroutine2);
		}
	}

   /// <summary>
   /// Immediate spawn for type 1 only, and unlike the coroutine it leaves obsSize unchanged.
   /// </summary>
   public void MakeObstacle(int type, int size, int cnt, int time)
   {
        if (type == 1)
        {
            PFTouchObstacle_BlackCloud ins = (PFTouchObstacle_BlackCloud)Instantiate(PFObstacle_blackCloud);
            ins.obs.touchCnt = time;

			SetLocation(ins, size);       

        }

   }

	IEnumerator MakeObstacle_co(int type, int size, int cnt, int time, int mtime)
	{
		// mtime is in whole seconds, e.g. 5 waits five seconds before spawning.
		yield return new WaitForSeconds (mtime);
		if (type == 1) {
			PFTouchObstacle_BlackCloud ins = (PFTouchObstacle_BlackCloud)Instantiate (PFObstacle_blackCloud);
			ins.obs.touchCnt = time;
			ins.obs.obsSize = size;
			SetLocation (ins, size);       
		} else if (type == 2) {
			PFTouchObstacle_BlackCloud ins = (PFTouchObstacle_BlackCloud)Instantiate (PFObstacle_slime);
			ins.obs.touchCnt = time;
			ins.obs.obsSize = size;
			SetLocation (ins, size);       
		}
		// The creation sound plays after the wait for any type.
		SoundController.Sound.Obs_Cloud_Make ();
	}

	public void AllStopCoroutine()
	{
		// StopCoroutine gets the same enumerator instances that were started, and nulling them
		// makes a second call do nothing.
		if (obs_coroutine1 != null) {
			StopCoroutine (obs_coroutine1);
		}
		if (obs_coroutine2 != null) {
			StopCoroutine (obs_coroutine2);
		}
		obs_coroutine1 = null;
		obs_coroutine2 = null;
	}
	
	
	private void SetLocation(PFTouchObstacle_BlackCloud obj, int size)
	{
		
		// These defaults stay when size matches no case, and such an object also keeps its prefab
		// scale and gets no pool parent.
		int cornerX = 3, cornerY = 3;
		// Each size digit times 0.2 gives a scale axis, e.g. 54 gives x 1.0 and y 0.8.
		// Random.Range with ints excludes its maximum, so case 43 picks cornerX from 1 to 5 and
		// cornerY from 1 to 6.
		switch (size)
		{
		case 43:
			obj.obs.transform.localScale = new Vector3(0.8f, 0.6f, 1f);
			// Passing false keeps the local values, so the position set below is relative to the
			// pool.
			obj.transform.SetParent (mpObstaclePool_253.transform, false);
			cornerX = Random.Range (1, 6);
			cornerY = Random.Range (1, 7);
			break;
		case 44:
			obj.obs.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			obj.transform.SetParent (mpObstaclePool_2525.transform, false);
			cornerX = Random.Range (1, 6);
			cornerY = Random.Range (1, 6);
			break;
		case 54:
			obj.obs.transform.localScale = new Vector3(1f, 0.8f, 1f);
			obj.transform.SetParent (mpObstaclePool_325.transform, false);
			cornerX = Random.Range (2, 6);
			cornerY = Random.Range (1, 6);
			break;
		case 45:
			obj.obs.transform.localScale = new Vector3(0.8f, 1f, 1f);
			obj.transform.SetParent (mpObstaclePool_253.transform, false);
			cornerX = Random.Range (1, 6);
			cornerY = Random.Range (2, 6);
			break;
		case 55:
			obj.obs.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.SetParent (mpObstaclePool_33.transform, false);
			cornerX = Random.Range (2, 6);
			cornerY = Random.Range (2, 6);
			break;
		case 56:
			obj.obs.transform.localScale = new Vector3(1f, 1.2f, 1f);
			obj.transform.SetParent (mpObstaclePool_325.transform, false);
			cornerX = Random.Range (2, 6);
			cornerY = Random.Range (2, 5);
			break;
        case 33:
			obj.obs.transform.localScale = new Vector3 (0.6f, 0.6f, 1);
			obj.transform.SetParent (mpObstaclePool_33.transform, false);
			cornerX = Random.Range (1, 7);
			cornerY = Random.Range (1, 7);
			break;
        case 34:
			obj.obs.transform.localScale = new Vector3 (0.6f, 0.8f, 1);
			obj.transform.SetParent (mpObstaclePool_325.transform, false);
			cornerX = Random.Range (1, 7);
			cornerY = Random.Range (1, 6);
			break;
        case 65:
			obj.obs.transform.localScale = new Vector3 (1.2f, 1f, 1);
			obj.transform.SetParent (mpObstaclePool_253.transform, false);
			cornerX = Random.Range (2, 5);
			cornerY = Random.Range (2, 6);
            break;
        case 66:
			obj.obs.transform.localScale = new Vector3 (1.2f, 1.2f, 1);
			obj.transform.SetParent (mpObstaclePool_2525.transform, false);
			cornerX = Random.Range (2, 4);
			cornerY = Random.Range (2, 5);
            break;
        }
		obj.transform.localPosition = new Vector3 (cornerX, cornerY, -1f);
	
		obj.gameObject.SetActive (true);
		Animation anim = obj.GetComponent<Animation> ();
		anim.enabled = true;
		
		
		Ulti.MoveTo (obj.gameObject, new Vector2 (8, cornerY) , new Vector2 (-8, cornerY+2) , 20f, -16f);
	}

}
