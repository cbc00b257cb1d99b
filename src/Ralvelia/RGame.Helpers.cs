/*
 * Helpers for the RGame partial class, all working on shared game state such as hyper_mode,
 * survival_mode, wave_num, the score fields and the managers. Absolute wave numbers are mapped to
 * chapter names and chapter-relative wave numbers, and those drive the upgrade-point budget and
 * the story and enemy-HP lookups. Score gains pass through a mode multiplier into score_total and
 * score_chapter, and end-of-run calls then fold them into high scores, composite scores,
 * achievements and leaderboards. Victory-point popups are queued on ui_manager[2] through the
 * shared achieve_timer. The rest covers arena geometry, nearest-player searches, score text
 * formatting and naming of the control options.
 */
using UnityEngine;

namespace Ralvelia{
using Ralvelia.GameCenter;

public partial class RGame{

	#region Upgrade Points


	/// <summary>
	/// Total is a base that grows with GetModeNum, plus a bonus stepped by the chapter-relative
	/// wave, plus one U_BASE for the upgrades unlock and temp_upgrade_value extra U_BASE units.
	/// Example outside hyper mode: mode 2 at relative wave 12 gives U_BASE + 30 as base and a bonus
	/// of 6.
	/// </summary>
	public int GetUpgradePoints(int wave){
		int bonus;
		int base_u;
		int mode = GetModeNum(wave);
		if(hyper_mode){
			base_u = U_BASE_HYPER + U_BASE * mode;
			// Hyper mode uses only three bonus steps, for relative waves 1-10, 11-20 and 21
			// onward.
			if(GetWaveNumConverted(wave) < 11){
				bonus = 0;
			} else if(GetWaveNumConverted(wave) < 21){
				bonus = 5;
			} else {
				bonus = U_BASE;
			}
		} else {
			// Advanced per chapter due to advanced enemies
			base_u = U_BASE + 15 * mode;
			// Outside hyper mode the bonus rises by 3 for every five relative waves, capping at 15
			// from relative wave 26.
			if(GetWaveNumConverted(wave) < 6){
				bonus = 0;
			} else if(GetWaveNumConverted(wave) < 11){
				bonus = 3;
			} else if(GetWaveNumConverted(wave) < 16){
				bonus = 6;
			} else if(GetWaveNumConverted(wave) < 21){
				bonus = 9;
			} else if(GetWaveNumConverted(wave) < 26){
				bonus = 12;
			} else {
				bonus = 15;
			}
		}
		// Unlock 7 adds an extra 10 upgrade points.
		int temp_boost = !unlocks.unlock_complete[UNLOCK_UPGRADES_BASE] ? 0 : U_BASE;

		return base_u + bonus + temp_boost + temp_upgrade_value*U_BASE;
	}

	/// <summary>
	/// Uses the current wave_num.
	/// </summary>
	public int GetUpgradePoints(){
		return GetUpgradePoints(wave_num);
	}
	#endregion



	#region GameName

	// Wave Stuff
	public string GetWorldName(int wave){
		return GetWorldName2(wave, hyper_mode);
	}

	/// <summary>
	/// Absolute wave ranges do not follow chapter numbers: waves 1-30, 31-60, 61-90 give chapters
	/// 1, 3 and 5, waves 91-100 the epilogue, 101-130 chapter 2 and 131 onward chapter 4. Survival
	/// mode ignores the hyper prefix.
	/// </summary>
	public string GetWorldName2(int wave, bool hyper){
		if(survival_mode){
			if(wave < 171){
				return "SURVIVAL 1";
			} else if(wave < 181){
				return "SURVIVAL 2";
			} else {
				return "SURVIVAL 3";
			}
		} else if(wave < 31){
			return (hyper ? "DARK ":"") + "CHAPTER 1";
		} else if(wave < 61){
			return (hyper ? "DARK ":"") + "CHAPTER 3";
		} else if(wave < 91){
			return (hyper ? "DARK ":"") + "CHAPTER 5";
		} else if(wave < 101){
			return (hyper ? "DARK ":"") + "EPILOGUE";
		} else if(wave < 131){
			return (hyper ? "DARK ":"") + "CHAPTER 2";
		} else {
			return (hyper ? "DARK ":"") + "CHAPTER 4";
		}
	}

	/// <summary>
	/// Only modes 0 to 5 are looked up; any other value returns "ERROR!" rather than indexing the
	/// arrays. The same holds for GetStory2 to GetStory4.
	/// </summary>
	public string GetStory1(int mode){
		if(mode >= 0 && mode < 6){
			return hyper_mode ? story_hyper1[mode]:story_strings1[mode];
		} else {
			return "ERROR!";
		}
	}

	public string GetStory2(int mode){
		if(mode >= 0 && mode < 6){
			return hyper_mode ? story_hyper2[mode]:story_strings2[mode];
		} else {
			return "ERROR!";
		}
	}

	public string GetStory3(int mode){
		if(mode >= 0 && mode < 6){
			return hyper_mode ? story_hyper3[mode]:story_strings3[mode];
		} else {
			return "ERROR!";
		}
	}

	public string GetStory4(int mode){
		if(mode >= 0 && mode < 6){
			return hyper_mode ? story_hyper4[mode]:story_strings4[mode];
		} else {
			return "ERROR!";
		}
	}

	/// <summary>
	/// The range check uses end_strings.Length for both the normal and the hyper array.
	/// </summary>
	public string GetEndStory(int line){
		if(line >= 0 && line < end_strings.Length){
			return hyper_mode ? end_hyper[line]:end_strings[line];
		} else {
			return "ERROR!";
		}
	}

	public string GetWaveNumName(int wave){
		 return (GetWaveNumConverted(wave)).ToString();
	}

	/// <summary>
	/// Must stay in step with GetWorldName2's ranges, since the relative number is the offset into
	/// the same band. Example: wave 45 gives 15 in chapter 3; in survival, wave 175 on
	/// survival_cycle 1 gives 5 + U_BASE.
	/// </summary>
	public int GetWaveNumConverted(int wave){
		if(survival_mode){
			if(wave < 171){
				return wave - 160 + (survival_cycle * U_BASE);
			} else if(wave < 181){
				return wave - 170 + (survival_cycle * U_BASE);
			} else {
				return wave - 180 + (survival_cycle * U_BASE);
			}
		} else if(wave < 31){
			return wave;
		} else if(wave < 61){
			return wave - 30;
		} else if(wave < 91){
			return wave - 60;
		} else if(wave < 101){
			return wave - 90;
		} else if(wave < 131){
			return wave - 100;
		} else {
			return wave - 130;
		}
	}

	/// <summary>
	/// Indexes the per-mode HP table by GetModeNum(), so the table needs an entry for every mode
	/// that can occur.
	/// </summary>
	public float GetEnemyHPWorldMod(){
		if(hyper_mode){
			return w_enemy_hp_hyper[GetModeNum()];
		} else {
			return w_enemy_hp[GetModeNum()];
		}
	}

	#endregion

	#region Achievement

	/// <summary>
	/// Adds the victory points, then shows a popup on ui_manager[2] and marks the achievement with
	/// GameServices. When no UI element can be created (x is -1), the points and achievement still
	/// count and only the popup is dropped.
	/// </summary>
	public void 	NewAchievement(string s, long vp, int id){
		victory_points += vp;
		// Add vp for high scores.
		achievements.AchieveAddValue(ACHIEVE_5G_VP_SCORE, vp);
		// Overlay Score Pulsate
		overlay_victory_pulse += 4f;
		// Get UIElement
		int x = ui_manager[2].CreateUIElement(SCREEN_CENTER - (Vector2.up*200), 8100, UIElementType.ACHIEVEMENT_ADD, s);
		if(x > -1){
			ui_manager[2].ui_element[x].display_string2 = ConvertToScore(vp);
			ui_manager[2].ui_element[x].death_timer = 3.5f;
			ui_manager[2].ui_element[x].special = true;
			// Each popup records the running achieve_timer and then pushes it forward by its own
			// 3.5 s lifetime, so popups raised back to back get increasing offsets.
			ui_manager[2].ui_element[x].anim_state3 = achieve_timer;
			achieve_timer += 3.5f;
		}

		// Grab Achievement and update Leaderboards
		GameServices.SetAchievementComplete(id);
	}

	/// <summary>
	/// Resends achievement indices 0 to 18 that are already complete; indices past 18 are not
	/// resent here.
	/// </summary>
	public void AllAchievementsUpdate(){
		for(int i = 0; i < 19; i++){
			if(achievements.achieve_complete[i]){
				GameServices.SetAchievementComplete(i);
			}
		}
	}

	/// <summary>
	/// Sends all seven stored bests, whichever mode is running, so a call with unchanged scores
	/// just resends the same values.
	/// </summary>
	public void UpdateAllLeaderboards(){
		// Highscores
		GameServices.SendGSScore(high_score_normal, (int)Ralvelia.GameCenter.LEADERBOARDS.NORMAL_HIGHSCORE);
		GameServices.SendGSScore(score_comp_normal, (int)Ralvelia.GameCenter.LEADERBOARDS.NORMAL_COMPOSITE);
		
		GameServices.SendGSScore(high_score_dark, (int)Ralvelia.GameCenter.LEADERBOARDS.DARK_HIGHSCORE);
		GameServices.SendGSScore(score_comp_dark, (int)Ralvelia.GameCenter.LEADERBOARDS.DARK_COMPOSITE);
		
		GameServices.SendGSScore(survival_score[0], (int)Ralvelia.GameCenter.LEADERBOARDS.SURVIVAL1);
		GameServices.SendGSScore(survival_score[1], (int)Ralvelia.GameCenter.LEADERBOARDS.SURVIVAL2);
		GameServices.SendGSScore(survival_score[2], (int)Ralvelia.GameCenter.LEADERBOARDS.SURVIVAL3);
	}

	/// <summary>
	/// Same flow as NewAchievement with a shorter 2.5 s popup, a weaker pulse, no special flag and
	/// no GameServices achievement.
	/// </summary>
	public void 	NewVP(string s, long vp){
		victory_points += vp;
		// Add vp for high scores.
		achievements.AchieveAddValue(ACHIEVE_5G_VP_SCORE, vp);
		// Overlay Score Pulsate
		overlay_victory_pulse += 3f;
		// Get UIElement
		int x = ui_manager[2].CreateUIElement(SCREEN_CENTER - (Vector2.up*200), 8050, UIElementType.VICTORY_ADD, s);
		if(x > -1){
			ui_manager[2].ui_element[x].display_string2 = ConvertToScore(vp);
			ui_manager[2].ui_element[x].death_timer = 2.5f;
			ui_manager[2].ui_element[x].anim_state3 = achieve_timer;
			achieve_timer += 2.5f;
		}
	}

	#endregion

	#region Score

	public void ChapterScoreUpdate(int mode, long score){
		if(survival_mode){
			// Survival bests are kept per survival_mode_num and only ever rise.
			survival_score[survival_mode_num] = survival_score[survival_mode_num] <= score ? score : survival_score[survival_mode_num];
			int count = 0;
			for(int i = 0; i < 3; i++){
				// Counts survival modes whose best reaches 1,000,000, from 0 to 3, and reports the
				// count as a maximum.
				if(survival_score[i] >= 1000000) count += 1;
			}
			achievements.AchieveMax(ACHIEVE_SURVIVE_3_TIMES, count);
		} else {
			stats[mode].AddScore(score, hyper_mode);
			CompositeScoresUpdate();
		}
	}

	/// <summary>
	/// Composites are rebuilt from scratch as the sum of the six per-chapter best scores. Both
	/// totals feed the same achievement through AchieveMax, so it tracks the larger of the two.
	/// </summary>
	public void CompositeScoresUpdate(){
		score_comp_normal = 0;
		for(int i = 0; i < 6; i++) score_comp_normal += stats[i].high_score;

		score_comp_dark = 0;
		for(int i = 0; i < 6; i++) score_comp_dark += stats[i].high_score_hyper;

		achievements.AchieveMax(ACHIEVE_SCORE_30MIL, score_comp_normal);
		achievements.AchieveMax(ACHIEVE_SCORE_30MIL, score_comp_dark);
	}

	public void AddScore(int s){
		if(s < 0 && Debug.isDebugBuild) Debug.Log("Score less than zero");

		// Negative scores are only logged, and only in debug builds, so they are still multiplied
		// and subtracted.
		int ns = s * ScoreMultiplier();

		score_total += ns;
		score_chapter += ns;
		
		// The pulse grows with the unmultiplied s: +0.03 up to 100, +0.12 up to 1000, +0.25 above
		// that, capped at 1.
		overlay_score_pulse = Mathf.Min(1f, overlay_score_pulse + (s <= 1000 ? (s <= 100 ? 0.03f:0.12f):0.25f));
	}

	/// <summary>
	/// In survival the multiplier is survival_cycle + 1, capped at 4 (cycle 0 gives 1, cycle 5
	/// gives 4). Otherwise it is read from the difficulty table for the current mode.
	/// </summary>
	public int ScoreMultiplier(){
		if(survival_mode){
			return Mathf.Min(4, survival_cycle + 1);
		} else {
			return !hyper_mode ? d_score_multiplier[difficulty] : d_hyper_multiplier[difficulty];
		}
	}

	/// <summary>
	/// Adds s with no multiplier and uses a larger pulse step of 0.2 or 0.4.
	/// </summary>
	public void	AddScoreNoBonus(int s){
		// Duplicate of AddScore
		if(s < 0 && Debug.isDebugBuild) Debug.Log("Score less than zero");

		score_total += s;
		score_chapter += s;
		
		overlay_score_pulse = Mathf.Min(1f, overlay_score_pulse + (s <= 1000 ? 0.2f:0.4f));
	}

	public void AddToLifetimeScore(){
		// Runs with no positive score skip high-score and lifetime updates but still refresh the
		// leaderboards below. Survival bests are not set here; ChapterScoreUpdate keeps them.
		if(score_total > 0){
			if(survival_mode){
				
			} else if(hyper_mode){
				high_score_dark = high_score_dark <= score_total ? score_total : high_score_dark;
			} else {
				high_score_normal = high_score_normal <= score_total ? score_total : high_score_normal;
			}
			achievements.AchieveAddValue(ACHIEVE_SCORE_100MIL, score_total);
		}

		UpdateAllLeaderboards();
	}

	#endregion

	#region Math

	public float NextRainbowCycle(){
		// Advances by FRAMETIME_MINIMUM per call and wraps into [0, 1).
		rainbow_explode_cycle = (rainbow_explode_cycle + FRAMETIME_MINIMUM)%1f;
		return rainbow_explode_cycle;
	}

	/// <summary>
	/// Maps value_1 from range_1 to value_2 that lies in range_2.
	/// </summary>
	/// <returns>The range.</returns>
	/// <param name="range_1_max">Range 1 max.</param>
	/// <param name="range_1_min">Range 1 min.</param>
	/// <param name="value_1">Value 1.</param>
	/// <param name="range_2_max">Range 2 max.</param>
	/// <param name="range_2_min">Range 2 min.</param>
	public float MapRange(float range_1_max, float range_1_min, float value_1, float range_2_max, float range_2_min){
		// Note that each range takes its max before its min. Example: value 5 in [0, 10] mapped to
		// [100, 200] gives tr = 0.5 and a result of 150. Equal range_1 bounds divide by zero and
		// give an infinite or NaN float.
		float r1 = range_1_max - range_1_min;
		float tr = (value_1 - range_1_min)/r1;
		return tr * (range_2_max - range_2_min) + range_2_min;
	}

	/// <summary>
	/// Returns the weighted average of a and b, with b weighted by b_weight. No bounds checking.
	/// </summary>
	/// <returns>The weighted average.</returns>
	/// <param name="a">The first value.</param>
	/// <param name="b">The second value.</param>
	public float WeightedAverage(float a, float b, float b_weight){
		// b_weight 0 returns a and 1 returns b. Example: a = 10, b = 20, weight 0.25 gives 12.5.
		return a * (1f- b_weight) + b * b_weight;
	}

	public bool RandomBool(){
		float t = Random.Range(0f, 1f);
		return (t < 0.5f) ? true:false;
	}
	/// <summary>
	/// Return random 0 - 1280 and 45 - 675 position on the screen, with centered buffer.
	/// </summary>
	/// <returns>The arena position.</returns>
	/// <param name="buffer">The in screen buffer</param>
	public Vector2 RandomArenaPosition(float buffer){
		// x lies in [buffer, 1280 - buffer] and y in [45 + buffer, ARENA_BOTTOM - buffer].
		Vector2 pos = Vector2.zero;
		pos.x = Random.Range(0f + buffer, 1280f - buffer);
		pos.y = Random.Range(45f + buffer, RGame.ARENA_BOTTOM - buffer);
		return pos;
	}

	public bool AlternatingBool(int n){
		// Each index n keeps its own flag, flipped on every call, so consecutive calls with the
		// same n alternate.
		alternating[n] = !alternating[n];
		return alternating[n];
	}

	public Vector2 RandomUnitVector(){
		return AngleToVector(Random.Range(0f, DEGREES_360));
	}

	public Vector2 AngleToVector(float angle){
		Vector2 temp = Vector2.zero;
		// Mathf.Sin and Mathf.Cos take radians. Angle 0 gives (0, -1).
		temp.x = Mathf.Sin(angle);
		temp.y = -Mathf.Cos(angle);
		return temp;
	}

	public float VectorToAngle(Vector2 vec){
		// Example: (0, 1) gives 0 and (-1, 0) gives a quarter turn, atan2(1, 0).
		return Mathf.Atan2(-vec.x,vec.y);
	}

	public float PointDistance(Vector2 vec1, Vector2 vec2){
		Vector2 temp = Vector2.zero;
		temp.x = vec1.x - vec2.x;
		temp.y = vec1.y - vec2.y;
		return temp.magnitude;
	}

	public float PointDirection(Vector2 vec1, Vector2 vec2){
		Vector2 temp;
		temp.x = vec1.x - vec2.x;
		temp.y = vec1.y - vec2.y;
		// Direction of vec1 - vec2, with y negated before Atan2.
		return Mathf.Atan2(-temp.y, temp.x);  
	}

	/// <summary>
	/// Returns a_1 between pi and - pi;
	/// </summary>
	/// <returns>The angle.</returns>
	public float ClampAngle(float a1){
		// The C# remainder keeps the sign of a1, so one add or subtract of DEGREES_360 brings the
		// result between -DEGREES_180 and DEGREES_180.
		float temp = a1 % DEGREES_360;
		if(temp > DEGREES_180) {
			temp -= DEGREES_360;
		} else if (temp < -DEGREES_180){
			temp += DEGREES_360;
		}
		return temp;
	}

	/// <summary>
	/// Returns (a_2 - a_1)'s adjustment.
	/// </summary>
	/// <returns>The angle.</returns>
	public float AngleDiff(float a1, float a2){
		// Returns the signed turn from a1 to a2. When the plain difference spans at least half a
		// turn, a1 is moved a full turn toward a2 so that the shorter way round is returned.
		float temp1 = ClampAngle(a1);
		float temp2 = ClampAngle(a2);
		float temp = temp2 - temp1;

		if(Mathf.Abs(temp) < DEGREES_180) {
			return temp;
		}

		if (temp1 > temp2){
			temp1 -= DEGREES_360;
		} else {
			temp1 += DEGREES_360;
		}

		temp = temp2 - temp1;

		return temp;
	}

	public Vector2 FlipPosition(Vector2 pos){
		Vector2 temp = pos;
		// Mirrors y across ARENA_CENTER.y: a point some distance above the center ends the same
		// distance below it. The scaled version multiplies that distance by scale.
		temp.y = ARENA_CENTER.y + (ARENA_CENTER.y - temp.y);
		return temp;
	}

	public Vector2 FlipPositionScaled(Vector2 pos, float scale){
		Vector2 temp = pos;
		temp.y = ARENA_CENTER.y + (ARENA_CENTER.y - temp.y)*scale;
		return temp;
	}


	public void SpawnRandomPowerup(Vector2 pos){
		// Random Powerup
		float rand = Random.Range(0f, 3f);
		ItemType it;
		if(rand < 1){
			it = ItemType.POWERUP_SHIELD;
		} else if(rand < 2){
			it = ItemType.POWERUP_ORB;
		} else {
			it = ItemType.POWERUP_BOMB;
		}
		if(it == last_it){
			switch(it){
				case ItemType.POWERUP_BOMB:it = ItemType.POWERUP_ORB;break;
				case ItemType.POWERUP_ORB:it = ItemType.POWERUP_SHIELD;break;
				case ItemType.POWERUP_SHIELD:it = ItemType.POWERUP_BOMB;break;
			}
		}
		last_it = it;
		item_manager.CreateItem(pos, it, -1, -1);
	}

	public Vector2 ClosestPlayerPosition(Vector2 pos){
		int player_num = 0;
		Vector2 temp;
		// Each player is compared against player 0's distance, which is not updated in the loop.
		// With two players, index 1 is returned when it is alive and closer, or when player 0 is
		// dead; otherwise index 0.
		Vector2 temp2 = pos - player_manager.player[0].position;
		for(int i = 1; i < player_manager.num_players; i++){
			temp = pos - player_manager.player[i].position;
			// Control for dead player
			if(player_manager.player[i].alive && (temp2.sqrMagnitude > temp.sqrMagnitude)){
				player_num = i;
			} else if (!player_manager.player[0].alive){
				player_num = 1;
			}
	
		}
		return player_manager.player[player_num].position;
	}

	public Vector2 ClosestPlayerPositionX(Vector2 pos){
		int player_num = 0;
		// Same choice as ClosestPlayerPosition, comparing horizontal distance only.
		float temp2 = Mathf.Abs(pos.x - player_manager.player[0].position.x);
		float temp;
		for(int i = 1; i < player_manager.num_players; i++){
			temp = Mathf.Abs(pos.x - player_manager.player[i].position.x);
			// Control for dead player
			if(player_manager.player[i].alive && temp2 > temp){
				player_num = i;
			} else if (!player_manager.player[0].alive){
				player_num = 1;
			}
		}
		return player_manager.player[player_num].position;
	}

	public float ClosestPlayerDistance(Vector2 pos){
		Vector2 temp = pos - player_manager.player[0].position;
		Vector2 temp2;
		// A living player replaces the stored distance when closer, or whenever player 0 is dead.
		float d1 = temp.magnitude; 
		float other;
		for(int i = 1; i < player_manager.num_players; i++){
			temp2 = pos - player_manager.player[i].position;
			other = temp2.magnitude;
			// Control for dead player
			if((player_manager.player[i].alive && d1 > other) || (!player_manager.player[0].alive && player_manager.player[i].alive)){
				d1 = other;
			}
		}
		return d1;
	}

	public Player ClosestPlayer(Vector2 pos){
		int player_num = 0;
		Vector2 temp;
		// temp2 is updated on each win, so among several players this finds the nearest living
		// one. A dead player 0 forces index 1 only when the current player does not win.
		Vector2 temp2 = pos - player_manager.player[0].position;
		for(int i = 1; i < player_manager.num_players; i++){
			temp = pos - player_manager.player[i].position;
			// Control for dead player
			if(player_manager.player[i].alive && (temp2.sqrMagnitude > temp.sqrMagnitude)){
				temp2 = temp;
				player_num = i;
			} else if (!player_manager.player[0].alive){
				player_num = 1;
			}
		}
		return player_manager.player[player_num];
	}



	public Player FurthestPlayer(Vector2 pos){
		int player_num = 0;
		Vector2 temp;
		// Mirror of ClosestPlayer with the comparison reversed, picking the farthest living
		// player.
		Vector2 temp2 = pos - player_manager.player[0].position;
		for(int i = 1; i < player_manager.num_players; i++){
			temp = pos - player_manager.player[i].position;
			// Control for dead player
			if(player_manager.player[i].alive && (temp2.sqrMagnitude < temp.sqrMagnitude)){
				temp2 = temp;
				player_num = i;
			} else if (!player_manager.player[0].alive){
				player_num = 1;
			}
		}
		return player_manager.player[player_num];
	}

	public Vector2 GetCenter(){
		Vector2 temp = Vector2.zero;
		// Fixed to the 1280x720 screen, not to ARENA_CENTER.
		temp.x = 1280/2f;
		temp.y = 720/2f;
		return temp;
	}

	/// <summary>
	/// Returns a random position on the screen, kept offset away from the edges.
	/// </summary>
	/// <returns>The screen offset.</returns>
	/// <param name="offset">Offset.</param>
	public Vector2 RandomScreenOffset(float offset){
		// y is kept 45 + offset away from both the top and the full 720 height, unlike the arena
		// helpers, which use ARENA_BOTTOM.
		Vector2 temp = Vector2.zero;
		temp.x = Random.Range(0f + offset, 1280 - (0f + offset));
		temp.y = Random.Range(45f + offset, 720 - (45f + offset));
		return temp;
	}

	/// <summary>
	/// Caps to arena.
	/// </summary>
	/// <returns>The to arena.</returns>
	/// <param name="pos">Position.</param>
	public Vector2 CapToArena(Vector2 pos, float buffer){
		// x and y are clamped on their own, into [buffer, 1280 - buffer] and [45 + buffer,
		// ARENA_BOTTOM - buffer].
		Vector2 temp = pos;
		if(temp.x < 0f + buffer){
			temp.x = 0f + buffer;
		} else if(temp.x > 1280 - buffer){
			temp.x = 1280f - buffer;
		}

		if(temp.y < (45f + buffer)){
			temp.y = 45f + buffer;
		} else if(temp.y > ARENA_BOTTOM - buffer){
			temp.y = ARENA_BOTTOM - buffer;
		}
		return temp;
	}

	/// <summary>
	/// Retries recursively with the required player distance cut by 5% each time (200, 190, 180.5,
	/// and so on) until a sample lies far enough from the nearest player.
	/// </summary>
	public Vector2 GetGoodRandomPosition(float h, float w, float range){
		Vector2 temp = Vector2.zero;
		temp.x = Random.Range(0f + w, 1280 - w);
		temp.y = Random.Range(45f + h, ARENA_BOTTOM - h);
		if(ClosestPlayerDistance(temp) < range){
			return GetGoodRandomPosition(h, w, range * 0.95f);
		} else {
			return temp;
		}
	}

	public bool InPlayerArea(float x){
		// Bounds are exclusive, so x exactly at PLAYER_SIDE_BUFFER is outside.
		return (x > 0f + Player.PLAYER_SIDE_BUFFER && x < 1280 - Player.PLAYER_SIDE_BUFFER) ? true:false;
	}
	#endregion


	#region General
	/// <summary>
	/// Returns the count of true entries as text; an empty array gives "0".
	/// </summary>
	public string BoolCount(bool[] b){
		int count = 0;
		for(int i = 0; i < b.Length; i++){
			if(b[i]) count++;
		}
		return count.ToString();
	}

	/// <summary>
	/// Splits the value into groups of three digits separated by commas, padding every group after
	/// the first. Example: 1234567 gives "1,234,567" and 1005 gives "1,005". Negative values skip
	/// every branch and print plainly.
	/// </summary>
	public string ConvertToScore(long i){
		string message = string.Empty;
		if(i >= 1000000000){
			message += ((i - i%1000000000)/1000000000).ToString();
			message += ",";
			message += PadThousandString(((i%1000000000) - (i%1000000))/1000000);
			message += ",";
			message += PadThousandString(((i%1000000) - (i%1000))/1000);
			message += ",";
			message += PadThousandString(i%1000);
		} else if(i >= 1000000){
			message += ((i - i%1000000)/1000000).ToString();
			message += ",";
			message += PadThousandString(((i%1000000) - (i%1000))/1000);
			message += ",";
			message += PadThousandString(i%1000);
		} else if(i >= 1000) {
			message += ((i - i%1000)/1000).ToString();
			message += ",";
			message += PadThousandString(i%1000);
		} else {
			message = i.ToString();
		}
		return message;
	}

	/// <summary>
	/// Pads a 0-999 group to three digits: 5 gives "005" and 42 gives "042".
	/// </summary>
	public string PadThousandString(long i){
		if(i >= 100){
			return i.ToString();
		} else if(i >= 10){
			return "0"+i.ToString();
		} else {
			return "00"+i.ToString();
		}
	}
	#endregion

	#region Controls
	/// <summary>
	/// Resets the options to defaults for the chosen type, then applies them through
	/// UpdateControlOptions. TILT leaves alignment and dpad_width as they were, and TOUCH leaves
	/// dpad_width, so those keep earlier values.
	/// </summary>
	public void SetControlType(MoveInputType move_type){
		control_options.move_type = move_type;
		switch (move_type) {
			case MoveInputType.TOUCH:
				control_options.alignment = 0;
				control_options.sensitivity = 1;
				control_options.warp_touch = true;
				control_options.button_layout = UnityManager.tablet ? 1 : 0;
				break;
			case MoveInputType.BUTTONS:
				control_options.alignment = 0;
				control_options.sensitivity = 1;
				control_options.warp_touch = false;
				control_options.button_layout = 0;
				control_options.dpad_width = 1;
				break;
			case MoveInputType.TILT:
				control_options.sensitivity = 1;
				control_options.warp_touch = true;
				control_options.button_layout = 0;
				break;
		}
		UpdateControlOptions();
	}

	public string GetMoveTypeName(){
		switch(control_options.move_type){
			case MoveInputType.TOUCH:
				return "SLIDER";
			case MoveInputType.BUTTONS:
				return "ARCADE";
			case MoveInputType.TILT:
				return "TILT";
			default:
				return "ERROR";
		}
	}

	public string GetInputDpadWidthName(){
		switch(control_options.dpad_width){
			case 0:
				return "NARROW";
			case 1:
				return "NORMAL";
			case 2:
				return "WIDE";
			default:
				return "ERROR";
		}
	}
	
	/// <summary>
	/// Alignment 2 means DYNAMIC for the slider and SPLIT for arcade buttons. Tilt has no alignment
	/// and always reports "ERROR".
	/// </summary>
	public string GetInputAlignmentName(){
		MoveInputType type = control_options.move_type;
		switch(type){
		case MoveInputType.TOUCH:
			switch(control_options.alignment){
				case 0:
					return "LEFT";
				case 1:
					return "RIGHT";
				case 2:
					return "DYNAMIC";
				default:
					return "ERROR";
			}
		case MoveInputType.BUTTONS:
			switch(control_options.alignment){
				case 0:
					return "LEFT";
				case 1:
					return "RIGHT";
				case 2:
					return "SPLIT";
				default:
					return "ERROR";
			}
		case MoveInputType.TILT:
			return "ERROR";
		default:
			return "ERROR";
		}
	}
	
	/// <summary>
	/// The same sensitivity index is labelled NARROW/NORMAL/WIDE for touch and LOW/MEDIUM/HIGH for
	/// buttons and tilt.
	/// </summary>
	public string GetInputSensitivityName(){
		MoveInputType type = control_options.move_type;
		switch(type){
		case MoveInputType.TOUCH:
			switch(control_options.sensitivity){
				case 0:
					return "NARROW";
				case 1:
					return "NORMAL";
				case 2:
					return "WIDE";
				default:
					return "ERROR";
			}
		case MoveInputType.BUTTONS:
			switch(control_options.sensitivity){
				case 0:
					return "LOW";
				case 1:
					return "MEDIUM";
				case 2:
					return "HIGH";
				default:
					return "ERROR";
			}
		case MoveInputType.TILT:
			switch(control_options.sensitivity){
				case 0:
					return "LOW";
				case 1:
					return "MEDIUM";
				case 2:
					return "HIGH";
				default:
					return "ERROR";
			}
		default:
			return "ERROR";
		}
	}

	/// <summary>
	/// warp_touch is shown as multi-touch for touch and buttons but as any touch for tilt.
	/// </summary>
	public string GetInputWarpName(){
		switch(control_options.move_type){
			case MoveInputType.TOUCH:
			case MoveInputType.BUTTONS:
				return control_options.warp_touch ? "MULTI-TOUCH" : "BUTTON";
			case MoveInputType.TILT:
				return control_options.warp_touch ? "ANY TOUCH" : "BUTTON";
			default:
				return "ERROR";
		}
	}
	
	#endregion
}
}
