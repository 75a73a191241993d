/*
 * Runs a bot opponent for rank battles from the parameters in the player manager's rank battle
 * answer. Start stores the component in the static battleBot and starts Co_BattleAi. That
 * coroutine fills AttackList with one entry per counted attack, then waits 2 seconds. It then
 * loops while t is true, waiting a random time, sending a random attack value to
 * GameController.action.SetDamageSync_Bot and sometimes calling BotAi_Helper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankBattleAi : MonoBehaviour {
	public static RankBattleAi battleBot;
	/// <summary>
	/// Acts as a weighted pool. With attack3 2 and attack5 1 and isHp false, the list is [1,1,3],
	/// so 1 is drawn two times in three.
	/// </summary>
	private List<int> AttackList;
	private int playTime;
	private int attack3;
	private int attack4;
	private int attack5;
	private int attack6;
	private int attack7;
	private int attack8;
	private int helper;

	public bool t = true;
	public bool isHp;
	void Start () {
		battleBot = gameObject.GetComponent<RankBattleAi>();
		AttackList = new List<int>();
		StartCoroutine(Co_BattleAi());
	}
	private int attack;
	public IEnumerator Co_BattleAi () {
		playTime = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.playTime;
		attack3 = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.attack3;
		attack4 = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.attack4;
		attack5 = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.attack5;
		attack6 = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.attack6;
		attack7 = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.attack7;
		attack8 = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.attack8;
		helper = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.helperProb;
		int attackTimeS = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.attackTime1;
		int attackTimeE = CGamePlayerMgr.GetInst().mRankBattleGetUserAns.result.other.attackTime2;
		int cnt = attack3 + attack4 + attack5 + attack6 + attack7 + attack8;
		// isHp is read once, before the first yield, so it must be set before Start runs. It
		// shifts the six attack values from 1–6 to 3–8.
		if (!isHp) {
			if (attack3 != 0) {
				for (int i = 0; i < attack3; i++) {
					AttackList.Add(1);
				}
			}
			if (attack4 != 0) {
				for (int i = 0; i < attack4; i++) {
					AttackList.Add(2);
				}
			}
			if (attack5 != 0) {
				for (int i = 0; i < attack5; i++) {
					AttackList.Add(3);
				}
			}
			if (attack6 != 0) {
				for (int i = 0; i < attack6; i++) {
					AttackList.Add(4);
				}
			}
			if (attack7 != 0) {
				for (int i = 0; i < attack7; i++) {
					AttackList.Add(5);
				}
			}
			if (attack8 != 0) {
				for (int i = 0; i < attack8; i++) {
					AttackList.Add(6);
				}
			}
		} else {
			if (attack3 != 0) {
				for (int i = 0; i < attack3; i++) {
					AttackList.Add(3);
				}
			}
			if (attack4 != 0) {
				for (int i = 0; i < attack4; i++) {
					AttackList.Add(4);
				}
			}
			if (attack5 != 0) {
				for (int i = 0; i < attack5; i++) {
					AttackList.Add(5);
				}
			}
			if (attack6 != 0) {
				for (int i = 0; i < attack6; i++) {
					AttackList.Add(6);
				}
			}
			if (attack7 != 0) {
				for (int i = 0; i < attack7; i++) {
					AttackList.Add(7);
				}
			}
			if (attack8 != 0) {
				for (int i = 0; i < attack8; i++) {
					AttackList.Add(8);
				}
			}
		}
		
		// Clearing t stops the loop only after the current wait, and that last pending attack is
		// still sent.
		t = true;
		yield return new WaitForSeconds(2f);
		while(t) {
			// The upper bound is exclusive for ints. With attackTime1 3 and attackTime2 6, the
			// wait is 3, 4 or 5 seconds, and equal bounds wait exactly that value.
			yield return new WaitForSeconds(UnityEngine.Random.Range(attackTimeS,attackTimeE));
			// AttackList needs at least one entry. When every count is zero, index 0 of the empty
			// list throws.
			attack = AttackList[UnityEngine.Random.Range(0,AttackList.Count)];
			GameController.action.SetDamageSync_Bot(attack);
			// Range(0,100) yields 0–99 and the test uses <=. So helper 10 triggers on 11 values in
			// 100, helper 0 on 1 in 100, and 99 or more on every one.
			if (UnityEngine.Random.Range(0,100) <= helper) {
				GameController.action.BotAi_Helper();
			}
		}
	}
}
