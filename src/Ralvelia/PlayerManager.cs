using UnityEngine;

namespace Ralvelia
{
	public class PlayerManager
	{
		public static int MAX_PLAYERS = 2;
		public int num_players;

		public Player[] player;
		public RGame game;

		public int[] saved_segments;
		public float[] saved_meter;

		/// <summary>
		/// Every player slot is built up front and left not alive, so player[0] can be read (by the
		/// overlay, menus included) before any game starts.
		/// </summary>
		public PlayerManager(RGame g)
		{
			game = g;
			num_players = 1;

			saved_segments = new int[MAX_PLAYERS];
			saved_meter = new float[MAX_PLAYERS];

			player = new Player[MAX_PLAYERS];
			for(int i=0;i<MAX_PLAYERS;i++)
			{
				player[i] = new Player(game);
			}
		}

		/// <summary>
		/// Upgrades are only reset by the first creation after a new game is picked; later
		/// creations (continue, reconfigure) keep what FixUpgradeOverage left.
		/// </summary>
		public void CreatePlayers(Vector2 pos)
		{
			for(int i=0;i<num_players;i++)
			{
				player[i].Create(pos, i);
			}
			game.new_upgrades = false;
		}

		/// <summary>
		/// Only players that are down come back; a living ship keeps its place and its meter.
		/// </summary>
		public void RespawnPlayers(Vector2 pos)
		{
			for(int i=0;i<num_players;i++)
			{
				if(!player[i].alive)
				{
					player[i].Respawn(pos, i);
					player[i].position = pos;
				}
			}
		}

		public bool Killed()
		{
			for(int i=0;i<num_players;i++)
			{
				if(player[i].alive)
					return false;
			}
			return true;
		}

		public void Update()
		{
			for(int i=0;i<num_players;i++)
			{
				if(player[i].alive)
					player[i].Update();
			}
		}

		public void DestroyAll()
		{
			for(int i=0;i<MAX_PLAYERS;i++)
			{
				player[i].alive = false;
			}
		}

		/// <summary>
		/// Refills health to the maximum the current upgrades give (the "SHIP REPAIRED" step).
		/// </summary>
		public void SetHealth()
		{
			for(int i=0;i<num_players;i++)
			{
				player[i].health = player[i].GetHealthMax();
			}
		}

		public void SaveHealth()
		{
			for(int i=0;i<num_players;i++)
			{
				player[i].SaveHealth();
			}
		}

		/// <summary>
		/// Keeps full segments and the partial meter across a chapter change, since CreatePlayers
		/// empties the meter.
		/// </summary>
		public void StoreMeter()
		{
			for(int i=0;i<num_players;i++)
			{
				saved_segments[i] = player[i].segments_full;
				saved_meter[i] = player[i].orb_meter;
			}
		}

		public void RestoreMeter()
		{
			for(int i=0;i<num_players;i++)
			{
				player[i].segments_full = saved_segments[i];
				player[i].orb_meter = saved_meter[i];
			}
		}

		public void AddUpgradePoints(int points)
		{
			for(int i=0;i<num_players;i++)
			{
				player[i].upgrade_points += points;
			}
		}
	}
}
