/*
 * Serializable record of one event popup entry: plain fields, no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class CEventPopupSave
{
	public int Index;

	public int Id;

	public string Day;

	public string url;

	public string ToDay;

	public string ImgUrl;

	public string regTime;

	public int stage;

	public string period;
}
