/*
 * Keeps separate best scores and waves for normal and hyper play.
 */
using UnityEngine;

namespace Ralvelia
{
	public class Stats
	{
		public int high_wave, high_wave_hyper;
		public long high_score, high_score_hyper;

		public Stats()
		{}

		/// <summary>
		/// Only a strictly higher score replaces the mode's record, so a tie returns false.
		/// </summary>
		public bool AddScore(long score,bool hyper)
		{
			if(hyper)
			{
				if(score>high_score_hyper)
				{
					high_score_hyper = score;
					return true;
				}
			}
			else
			{
				if(score>high_score)
				{
					high_score = score;
					return true;
				}
			}
			return false;
		}
	}
}
