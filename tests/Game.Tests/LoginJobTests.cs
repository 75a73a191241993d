using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>Issue 8: first start, login and account.</summary>
	public class LoginJobTests
	{
		[Fact]
		public void NewGuestPicksANicknameAndReachesTheLobby()
		{
			using (GameHost host = new GameHost())
			{
				host.NewGuestToLobby("Alice");
				Assert.Equal("Alice", CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName);
				Assert.Contains("Main", Player.ActiveScenes);
			}
		}
	}
}
