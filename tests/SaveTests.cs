// What SaveStats writes through PreviewLabs.PlayerPrefs when the program quits, LoadStats reads back on the next start.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Ralvelia;
using Xunit;

public class SaveTests {
	static string J<T>(T[] a) {
		return string.Join(",", a);
	}

	// Every value SaveStats names.
	static List<string> Saved(RGame g) {
		List<string> s = new List<string>();
		foreach (Stats st in g.stats) {
			s.Add("stats " + st.high_wave + " " + st.high_wave_hyper + " " + st.high_score + " " + st.high_score_hyper);
		}
		s.Add("vp " + g.victory_points + " dark " + g.high_score_dark + " normal " + g.high_score_normal);
		s.Add("survival " + J(g.survival_locked) + " " + J(g.survival_score) + " " + J(g.survival_wave));
		s.Add("rate " + g.rate_the_game_done + " " + g.rate_the_game_time + " " + (int)g.play_time);
		s.Add("unlocks " + J(g.unlocks.unlock_complete));
		Achievements a = g.achievements;
		s.Add("achievements " + J(a.achieve_value) + " " + J(a.achieve_complete));
		s.Add("variety " + J(a.items_collected) + " " + J(a.enemy_type_killed) + " " + J(a.normal_defeated) + " " + J(a.dark_defeated) + " " + J(a.ace_defeated));
		s.Add("options " + g.mouse_tilt + " " + g.option_sfx + " " + g.option_music + " " + g.auto_upgrade + " " + g.extra_gfx);
		RGame.ControlStruct c = g.control_options;
		s.Add("controls " + c.move_type + " " + c.alignment + " " + c.sensitivity + " " + c.warp_touch + " " + c.button_layout + " " + c.dpad_width);
		return s;
	}

	static void Pattern(bool[] a) {
		for (int i = 0; i < a.Length; i++) a[i] = (i % 2 == 0);
	}

	[Fact]
	public void ProgressAndSettingsAreTheSameAfterQuitAndRestart() {
		Host host = Game.Start();
		string first = Application.persistentDataPath;
		RGame g = host.game;
		List<string> fresh = Saved(g);
		// Earning these takes play that other jobs cover: each value is set to one no start gives, distinct per index
		// (achievement values above the record sums that start-up raises achievement 15 to).
		for (int m = 0; m < 6; m++) {
			g.stats[m].high_wave = 10 + m;
			g.stats[m].high_wave_hyper = 20 + m;
			g.stats[m].high_score = 1000 + m;
			g.stats[m].high_score_hyper = 2000 + m;
		}
		g.victory_points = 4321;
		g.high_score_dark = 3001;
		g.high_score_normal = 3002;
		for (int m = 0; m < 3; m++) {
			g.survival_locked[m] = (m == 1);
			g.survival_score[m] = 4000 + m;
			g.survival_wave[m] = 30 + m;
		}
		g.rate_the_game_done = true;
		g.rate_the_game_time = 5400;
		g.play_time = 77;
		Pattern(g.unlocks.unlock_complete);
		for (int i = 0; i < g.achievements.achieve_value.Length; i++) g.achievements.achieve_value[i] = 100000 + i;
		Pattern(g.achievements.achieve_complete);
		Pattern(g.achievements.items_collected);
		Pattern(g.achievements.enemy_type_killed);
		Pattern(g.achievements.normal_defeated);
		g.achievements.dark_defeated[5] = true;
		Pattern(g.achievements.ace_defeated);
		g.mouse_tilt = 1;
		g.option_sfx = false;
		g.option_music = false;
		g.auto_upgrade = true;
		g.extra_gfx = 0;
		g.control_options.move_type = MoveInputType.BUTTONS;
		g.control_options.alignment = 2;
		g.control_options.sensitivity = 2;
		g.control_options.warp_touch = false;
		g.control_options.button_layout = 2;
		g.control_options.dpad_width = 2;
		List<string> saved = Saved(g);
		for (int i = 0; i < saved.Count; i++) Assert.NotEqual(fresh[i], saved[i]);
		host.Quit();

		// The second start gets only the saved file (a new folder, so nothing in memory carries over).
		string second = first + "-restart";
		Directory.CreateDirectory(second);
		File.Copy(Path.Combine(first, "PlayerPrefs.txt"), Path.Combine(second, "PlayerPrefs.txt"));
		Host again = Game.Start(second);
		Assert.Equal(saved, Saved(again.game));
		Assert.Contains(" vp 4321 ", again.Show());
		Assert.Equal(0.0f, again.audio.volume_fx);
		// The first folder stays: MoreGames may keep its files there for the rest of the run.
		Directory.Delete(second, true);
	}
}
