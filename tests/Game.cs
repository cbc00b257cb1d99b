// Starts the game as the start program does (examples/Program.cs: Host), each test on a fresh save folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Ralvelia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game {
	public static Host Start() {
		// A fresh folder under the temp directory per call keeps saves from leaking between tests;
		// tests run one at a time because the data path is shared static state.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ralvelia-test-" + Guid.NewGuid().ToString("N"));
		return Start(Application.persistentDataPath);
	}

	public static Host Start(string data_path) {
		Application.persistentDataPath = data_path;
		Host host = new Host();
		// Runs 120 frames before returning, so the opening screen's elements exist when the caller
		// first taps.
		host.Frames(120);
		return host;
	}

	public static UIElement Element(Host host, string text) {
		// Matches either display string, skipping dead or fading elements; null when nothing
		// matches.
		return host.game.ui_manager.SelectMany(m => m.ui_element)
			.FirstOrDefault(e => e.alive && !e.fade_die && (e.display_string == text || e.display_string2 == text));
	}

	public static void Tap(Host host, string text) {
		UIElement e = Element(host, text);
		Assert.True(e != null, "no element " + text + " in\n" + host.Show());
		host.Tap(e.position.x, e.position.y);
		// Forty frames after each tap let the screen react before the next lookup.
		host.Frames(40);
	}
}
