/*
 * Component with static shared state (an instance slot, the map player, the mode and the
 * background) plus a per-instance score and level label. leveloff hides the label's parent object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PLayerInfo : MonoBehaviour
{
	public static PLayerInfo Info;
	public static Player MapPlayer;
	
	public const string KEY_CLASSIC_HISCORE = "classichightscore";
	public static byte MODE = 2;
	public static int BACKGROUND = 0;
	public int Score = 0;
	
	public TextMesh textlv;
	public int currentLevel;
	
	 void Awake()
	{
	}
	
	void Start ()
	{
	}
	
	void leveloff()
	{
		textlv.transform.parent.gameObject.SetActive(false);
	}
	
}
