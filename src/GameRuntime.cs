/*
 * Holds run-wide state in one lazily created shared instance: the player's hit points and bottles
 * with their starting values, a start time, the current scene's settlement tallies and the
 * player's genius.
 */
using UnityEngine;

	public class GameRuntime
	{
		public struct Player
		{
			public int heroHp;
			public int hpBottle;
			public int heroHpOrg;
			public int hpBottleOrg;
		}

		public struct Settlement
		{
			public int cap;
			public int gift;
			public int kill;
			public float time;
			public int sceneLevel;
			public int sceneNode;
		}

		private static GameRuntime s_gameRuntime;
		public GameRuntime.Player player;
		public float startTime;
		public GameRuntime.Settlement sceneSettlement;

		public RoleGenius playerGenius;

		public static GameRuntime Instance
		{
			get
			{
				if (GameRuntime.s_gameRuntime == null)
				{
					GameRuntime.s_gameRuntime = new GameRuntime();
				}
				return GameRuntime.s_gameRuntime;
			}
		}

		/// <summary>
		/// Zeroes cap, gift, kill and time on the instance reached through Instance, which need not
		/// be this one; sceneLevel and sceneNode keep their values.
		/// </summary>
		public void RestSceneSettlement()
		{
			GameRuntime.Instance.sceneSettlement.cap = 0;
			GameRuntime.Instance.sceneSettlement.gift = 0;
			GameRuntime.Instance.sceneSettlement.kill = 0;
			GameRuntime.Instance.sceneSettlement.time = 0f;
		}
	}
