using UnityEngine;

/// <summary>
/// 데일리 미션 및 서브 미션 Content
/// </summary>
public class CDailySubMissionContent : MonoBehaviour
{
	public CEventMissionMold mpEventMissionMold;

	public void TEST_listAdd()
	{
		// The new daily mission entry comes from the prefab held by CGamePFDataMgr and is parented
		// under this object.
		CDailyMissionContent d = Instantiate(CGamePFDataMgr.GetInst().PFDailyMissionContent);
		d.transform.SetParent(this.transform);

	}

	
}
