/*
 * Holds one image request: the URL, the target UI Image, the MonoBehaviour, and id fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class CImgInfo  {


	public string url ;
	public MonoBehaviour tMono;
	public Image tpSprite;
	public int ImgId;
	public string ImgReg;

	public int mtype;
	public CImgInfo()
	{
	}
}
