#pragma warning disable 0649
using UnityEngine;

/// <summary>
/// Public fields on a Serializable class; with JsonUtility each field name is the JSON key it binds
/// to, and its type must match the payload.
/// </summary>
[System.SerializableAttribute]
public class RankBattleGetUserAns
{
    public string status;
    public string reason;

    public Result result;


    [System.SerializableAttribute]
    public class Result
    {
        public Other other;
        public string msg;
    }


    [System.SerializableAttribute]
    public class Other
    {
        public string nickName;
        public int rank;
        /// <summary>
        /// score is a string while rank is an int.
        /// </summary>
        public string score;
        public int grade;   //캐릭터 등급
        public int selectedCharacterId;

        public int isDralelor;

        public string zone;    // 유저의 존 정보
        public int pid;        // 도전자 정보

        public int playTime;   // 선플레이시간_테스트
        public int attack3;    // 공격시간 3초
        public int attack4;    // 공격시간 4초
        public int attack5;    // 공격시간 5초
        public int attack6;    // 공격시간 6초
        public int attack7;    // 공격시간 7초
        public int attack8;    // 공격시간 8초
        public int helperProb; // 도우미 공격 확률

        public int attackTime1;    // 선플레이 슈팅 시간
        public int attackTime2;    // 공격시작 슈팅 시간
    }
}
