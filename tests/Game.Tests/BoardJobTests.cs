using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>
	/// The board's rules, each on the server's map for it (map 1 escape gauge, 2 obstacle
	/// cells, 4 target blocks falling toward x = 0, 5 boss gauge falling upward).
	/// </summary>
	public class BoardJobTests
	{
		static JewelObj[,] Board
		{
			get { return JewelSpawner.spawn.JewelGribScript; }
		}

		/// <summary>Where each piece now on the board stands.</summary>
		static Dictionary<JewelObj, Vector2> Places()
		{
			Dictionary<JewelObj, Vector2> places = new Dictionary<JewelObj, Vector2>();
			foreach (JewelObj j in Board)
				if (j != null)
					places[j] = j.jewel.JewelPosition;
			return places;
		}

		/// <summary>The first group of three or more plain pieces of type (any type when -1).</summary>
		static JewelObj GroupOf(int type)
		{
			for (int x = 0; x < 8; x++)
				for (int y = 0; y < 8; y++)
				{
					JewelObj j = Board[x, y];
					if (j != null && j.jewel.JewelType < 6 && (type < 0 || j.jewel.JewelType == type) && Group(j).Count >= 3)
						return j;
				}
			return null;
		}

		static List<JewelObj> Group(JewelObj first)
		{
			List<JewelObj> group = new List<JewelObj> { first };
			for (int i = 0; i < group.Count; i++)
			{
				Vector2 p = group[i].jewel.JewelPosition;
				foreach (Vector2 d in new[] { new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(0, -1) })
				{
					int x = (int)(p.x + d.x), y = (int)(p.y + d.y);
					if (x >= 0 && y >= 0 && x < 8 && y < 8 && Board[x, y] != null && Board[x, y].jewel.JewelType == first.jewel.JewelType && !group.Contains(Board[x, y]))
						group.Add(Board[x, y]);
				}
			}
			return group;
		}

		/// <summary>
		/// Obstacle mission (map 2, 20 swaps): locked pieces can't be moved and boxes hold none; the
		/// pops beside the obstacle cells break them (the 2-hit ones twice) and when none is left
		/// the stage is won and saved.
		/// </summary>
		[Fact]
		public void ObstacleCellsBreakBesideThePopsAndTheStageIsWon()
		{
			using (GameHost host = new GameHost())
			{
				GameController game = StageJobTests.StartLevel(host, "Olga", 2);
				Assert.Equal(1, game.missionType);
				Assert.Equal(8, game.CellNotEmpty);
				Assert.Equal((int)JewelObj.JewelType.CINNUMON, Board[3, 4].jewel.JewelType);
				Assert.Null(Board[3, 3]);
				Assert.Null(Board[0, 0]);
				StageJobTests.PlayUntilOver(150);
				Assert.Equal(0, game.CellNotEmpty);
				Assert.True(GribManager.cell.GribCellObj[3, 4].cell.CellEffect == 0 && Board[3, 4].jewel.JewelType < 6, host.Show());
				Assert.True(Player.RunUntil(() => GameHost.Active<WinUI>() != null, 60f), host.Show());
				Assert.True(Player.RunUntil(() => StageJobTests.Me(host, "Olga").ChallengeLevel == 3, 10f), host.Show());
			}
		}

		/// <summary>
		/// A drag onto a neighbour that lines up nothing bounces back and costs no move; one that
		/// lines up three is kept and costs one.
		/// </summary>
		[Fact]
		public void OnlyASwapThatLinesUpThreeIsKeptAndCostsAMove()
		{
			using (GameHost host = new GameHost())
			{
				StageJobTests.StartLevel(host, "Bert", 2);
				Player.Wait(2f);
				int[,] b = new int[8, 8];
				for (int x = 0; x < 8; x++)
					for (int y = 0; y < 8; y++)
						b[x, y] = Board[x, y] == null ? -1 : Board[x, y].jewel.JewelType;
				JewelObj bad1 = null, bad2 = null, good1 = null, good2 = null;
				for (int x = 0; x < 7; x++)
					for (int y = 0; y < 8; y++)
					{
						if (b[x, y] < 0 || b[x, y] > 5 || b[x + 1, y] < 0 || b[x + 1, y] > 5 || b[x, y] == b[x + 1, y])
							continue;
						int[,] s = (int[,])b.Clone();
						s[x, y] = b[x + 1, y];
						s[x + 1, y] = b[x, y];
						if (StageJobTests.Line(s, x, y) || StageJobTests.Line(s, x + 1, y))
						{
							good1 = good1 ?? Board[x, y];
							good2 = good2 ?? Board[x + 1, y];
						}
						else if (bad1 == null)
						{
							bad1 = Board[x, y];
							bad2 = Board[x + 1, y];
						}
					}
				Assert.NotNull(bad1);
				Assert.NotNull(good1);
				float moves = Timer.timer.GameTime;
				Vector2 at = bad1.jewel.JewelPosition;
				StageJobTests.Press(bad1, bad2);
				Assert.Equal(at, bad1.jewel.JewelPosition);
				Assert.Equal(new Vector3(at.x, at.y, bad1.transform.localPosition.z), bad1.transform.localPosition);
				Assert.Equal(moves, Timer.timer.GameTime);

				at = good1.jewel.JewelPosition;
				Vector2 other = good2.jewel.JewelPosition;
				StageJobTests.Press(good1, good2);
				Assert.Equal(other, good1.jewel.JewelPosition);
				Assert.Same(good1, Board[(int)other.x, (int)other.y]);
				Assert.Same(good2, Board[(int)at.x, (int)at.y]);
				Assert.Same(good1.gameObject, JewelSpawner.spawn.JewelGrib[(int)other.x, (int)other.y]);
				Assert.Same(good2.gameObject, JewelSpawner.spawn.JewelGrib[(int)at.x, (int)at.y]);
				Assert.Equal(moves - 1, Timer.timer.GameTime);
			}
		}

		/// <summary>
		/// Target-block mission (map 4: 15 blocks of type 2, gravity 3): popping a group of the
		/// target type counts each of its pieces; the others slide along their row toward x = 0
		/// and new pieces come in from the right; with all counted the stage is won.
		/// </summary>
		[Fact]
		public void TargetBlocksAreCountedAndPiecesSlideTowardTheLeft()
		{
			using (GameHost host = new GameHost())
			{
				GameController game = StageJobTests.StartLevel(host, "Tina", 4);
				Assert.Equal(3, game.missionType);
				Assert.Equal(2, game.MissionBlockType);
				Assert.Equal(15, game.hp_block);
				JewelObj target = null;
				Assert.True(Player.RunUntil(() => (target = GroupOf(2)) != null || !StageJobTests.PlayOneMove(), 60f), host.Show());
				Assert.NotNull(target);
				int left = game.hp_block;
				int popped = Group(target).Count;
				Dictionary<JewelObj, Vector2> before = Places();
				StageJobTests.Press(target, null);
				Assert.Equal(System.Math.Max(0, left - popped), game.hp_block);
				foreach (KeyValuePair<JewelObj, Vector2> p in Places())
					if (before.TryGetValue(p.Key, out Vector2 was))
						Assert.True(p.Value.y == was.y && p.Value.x <= was.x, was + " -> " + p.Value);
				Assert.Contains(Places().Keys, j => !before.ContainsKey(j));
				StageJobTests.PlayUntilOver(150);
				Assert.Equal(0, game.hp_block);
				Assert.True(Player.RunUntil(() => GameHost.Active<WinUI>() != null, 60f), host.Show());
			}
		}

		/// <summary>
		/// Boss mission (map 5: gauge 30, gravity 2): each chain takes from the boss gauge; the
		/// pieces fall upward in their column; at zero the stage is won.
		/// </summary>
		[Fact]
		public void EachChainHitsTheBossAndPiecesFallUpward()
		{
			using (GameHost host = new GameHost())
			{
				GameController game = StageJobTests.StartLevel(host, "Bora", 5);
				Assert.Equal(4, game.missionType);
				Assert.Equal(30f, EffectSpawner.effect.CageHp.value);
				JewelObj group = GroupOf(-1);
				Assert.NotNull(group);
				Dictionary<JewelObj, Vector2> before = Places();
				StageJobTests.Press(group, null);
				Assert.True(EffectSpawner.effect.CageHp.value < 30f);
				foreach (KeyValuePair<JewelObj, Vector2> p in Places())
					if (before.TryGetValue(p.Key, out Vector2 was))
						Assert.True(p.Value.x == was.x && p.Value.y >= was.y, was + " -> " + p.Value);
				StageJobTests.PlayUntilOver(150);
				Assert.True(Player.RunUntil(() => GameHost.Active<WinUI>() != null, 60f), host.Show());
				Assert.Equal(0f, EffectSpawner.effect.CageHp.value);
			}
		}

		/// <summary>
		/// A board with no group and no swap left is shown as such and dealt again: every plain
		/// piece is replaced and the new board has a move.
		/// </summary>
		[Fact]
		public void ABoardWithoutAMoveIsDealtAgain()
		{
			using (GameHost host = new GameHost())
			{
				StageJobTests.StartLevel(host, "Nico", 1);
				Player.Wait(2f);
				foreach (JewelObj j in Board)
					j.BlockColorChange(((int)j.jewel.JewelPosition.x + 2 * (int)j.jewel.JewelPosition.y) % 6);
				Assert.False(Supporter.sp.isNoMoreMove());
				List<JewelObj> dealt = Places().Keys.ToList();
				Assert.True(Player.RunUntil(() => Timer.timer.Nomove.activeSelf, 5f), host.Show());
				Assert.True(Player.RunUntil(() => !Timer.timer.NoSelect.activeSelf && Places().Count == 64, 10f), host.Show());
				Assert.DoesNotContain(Places().Keys, dealt.Contains);
				Assert.True(Supporter.sp.isNoMoreMove());
			}
		}
	}
}
