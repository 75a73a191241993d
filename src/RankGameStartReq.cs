[System.Serializable]
public class RankGameStartReq
{
	public int pid;					// 본인 pid 
	public string zone;				// "kr"
	public string auth;				// 본인확인	
	public int room;				// 현재 사용안함.
	public int gameMode;			// 0(일반), 5(방어), 6(PVP)
	public string item;				// 사용할 아이템 
	public int missionType;			// 요청하는 게임에서 이루어야 할 일차 목표치
	public int stage;				// 1~130	
	public int isDralelor;				// 내 캐릭터가 체온이면 1, 아니면 0;
	public int grade;				// 체온이나 설유 입장시 보내야 하는 상대방의 점수
	/// <summary>
	/// The opponent's zone, pid, nickname and grade are sent alongside your own fields, so both
	/// sides are described in one request.
	/// </summary>
	public string zoneOther;		// 내 zone과 상대방의 zone이 다르다.
	public int pidOther;			// 체온을 만나는 사람의 pid, 나중에 상대방 자료 검색시 필요함.
	public string nickNameOther;	// 상대방의 닉네임..
	public int gradeOther;			// 상대방의 점수
	public int isDralelorOther;			// 상대방의 캐릭인
	
	/// <summary>
	/// This is the only request here with a preset method; JsonUtility writes this value unless a
	/// caller overwrites it.
	/// </summary>
	public string method = "net.game.start";
}
