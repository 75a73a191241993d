/*
 * Builds the stage ranking list. StageRankCreate destroys any existing rows, resets the list and
 * sends a ranking request with the friend ids and the player's current level. The answer creates
 * one CPFStageRank row per entry under the content object. On failure an error popup is created
 * and destroyed again when commonErrorMsg returns false.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using Facebook.Unity;

public class CStageRank : CMold
{
	public GameObject mpStageRankContent;
	public List<CPFStageRank> mpStageRankList;

	public void StageRankCreate()
	{
		// Rows are destroyed before the list is cleared; both branches end with a new empty list,
		// so the answer always adds to a fresh list.
		if (mpStageRankList.Count > 0)
		{
			for (int a = 0; a < mpStageRankList.Count; a++)
			{
				mpStageRankList[a].Destroy();
			}
			mpStageRankList.Clear();
			mpStageRankList = null;
			mpStageRankList = new List<CPFStageRank>();
		}
		else
		{
			mpStageRankList = null;
			mpStageRankList = new List<CPFStageRank>();
		}
		OnRankingStageReq();
	}
	public void OnRankingStageReq()
	{
		string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

		Dictionary<string, string> headers = null;
		headers = new Dictionary<string, string>();

		RankingStageReq tReq = new RankingStageReq();
		tReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
		tReq.method = "ranking.stage";
		tReq.fids = CGamePlayerMgr.GetInst().mFBmFriends;
		tReq.stage = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;
		tReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
		tReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

		string tJsonString = string.Empty;
		tJsonString = JsonUtility.ToJson(tReq);
		headers.Add("data", tJsonString);

		if (Application.version == "9.02")
			headers.Add("version", Application.version);

		CGameClient.GetInst().post(tURL, headers, this, OnRankingStageAns);
	}
	public void OnRankingStageAns(string tJsonString)
	{
		RankingStageAns tAns = JsonUtility.FromJson<RankingStageAns>(tJsonString);
		if (tAns.status == "ok")
		{
			//랭킹 프리팹한개당 하나씩 생성한다. 닉네임, 현재 최고 레벨, 순위, 그리고 버튼 오브젝트.
			CGamePlayerMgr.GetInst().mLoginAns.auth = tAns.auth;
			for (int i = 0; i < tAns.result.rankingList.Length; i++)
			{
				CPFStageRank mPF = Instantiate(CGamePFDataMgr.GetInst().PFStageRank);
				mPF.SetRank(tAns.result.rankingList[i]);
				// Each row is filled first, then parented under the content object and tracked so
				// the next StageRankCreate can destroy it.
				mPF.transform.SetParent(mpStageRankContent.transform);
				mpStageRankList.Add(mPF);
			}
		}
		else
		{
			CErrorMsgMold stagerankmodal = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
			if (!stagerankmodal.commonErrorMsg(tAns.reason, tAns.result.title, tAns.result.msg))
			{
				stagerankmodal.Destroy();
			}
		}
	}
}
