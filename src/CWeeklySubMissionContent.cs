/*
 * Only holds a CEventMissionMold reference set in the inspector.
 */
using UnityEngine;
using ManagerSpace;
using UnityEngine.UI;

public class CWeeklySubMissionContent : MonoBehaviour {

	public CEventMissionMold mpEventMissionMold;

}
