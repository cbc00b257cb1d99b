// The more-games list and the news popup. The download addresses point at files on this machine (the stand-in
// WWW reads plain paths), and each start sets MoreGames' static state back to what a new process has.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Ralvelia;
using Xunit;

public class MoreGamesTests : IDisposable {
	string folder;
	string release;
	string[] default_urls;

	public MoreGamesTests() {
		// StatusData.txt and MoreGamesData.txt stay in the folder MoreGames took at its first use (static readonly),
		// so that is the data folder here; a fresh one if this is the first use.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ralvelia-test-" + Guid.NewGuid().ToString("N"));
		folder = Path.GetDirectoryName(MoreGames.backup_filename);
		Directory.CreateDirectory(folder);
		release = Path.Combine(Path.GetTempPath(), "ralvelia-release-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(release);
		default_urls = new string[] { MoreGames.release_file_url, MoreGames.news_file_url, MoreGames.news_texture_url };
		MoreGames.release_file_url = Path.Combine(release, "MoreGamesData.txt");
		MoreGames.news_file_url = Path.Combine(release, "NewsData.txt");
		MoreGames.news_texture_url = Path.Combine(release, "NewsImage.png");
		File.Delete(MoreGames.status_filename);
		File.Delete(MoreGames.backup_filename);
	}

	public void Dispose() {
		MoreGames.release_file_url = default_urls[0];
		MoreGames.news_file_url = default_urls[1];
		MoreGames.news_texture_url = default_urls[2];
		PopupManager.SHOW_POPUP = PopupManager.DRAWING_POPUP = false;
		File.Delete(MoreGames.status_filename);
		File.Delete(MoreGames.backup_filename);
		Directory.Delete(release, true);
	}

	static void Wait(Func<bool> done) {
		for (int i = 0; i < 500 && !done(); i++) {
			Thread.Sleep(10);
		}
	}

	// A start as a new process makes it, run until the list and the news are fetched.
	Host Start() {
		MoreGames.MORE_CUR_VERSION = MoreGames.NEWS_CUR_VERSION = -1;
		MoreGames.attempts = 0;
		MoreGames.check_time = 0.0f;
		MoreGames.news_ready = false;
		MoreGames.ntwww_done = true;
		MoreGames.num_games_in_list = MoreGames.NUM_GAMES = 0;
		PopupManager.SHOW_POPUP = false;
		Host host = Game.Start(folder);
		for (int i = 0; i < 10 && !(MoreGames.www_done && MoreGames.nwww_done && MoreGames.ntwww_done); i++) {
			// A frame once the fetches under way have ended, so that the game's give-up timer (5 s of frames) does not fire first.
			Wait(() => (MoreGames.www_done || MoreGames.www.isDone) && (MoreGames.nwww_done || MoreGames.nwww.isDone)
				&& (MoreGames.ntwww_done || MoreGames.ntwww.isDone));
			host.Frame();
		}
		return host;
	}

	static string Entry(int id, int release_num, string name, string google_link) {
		return id + "\n" + release_num + "\n" + name + "\nArcade\n" + name + " text\nline two\nhttp://local.example/ios\n"
			+ google_link + "\nhttp://local.example/amazon\nhttp://local.example/wp8\n";
	}

	static string Printed(Action action) {
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try {
			action();
		} finally {
			Console.SetOut(old);
		}
		return w.ToString();
	}

	[Fact]
	public void ListFromTheSavedCopyShowsNewGamesOpensLinksAndBackRecordsWhatWasSeen() {
		File.WriteAllText(MoreGames.backup_filename, "RGRI\n4\n" + Entry(1, 2, "First Local", "http://local.example/first")
			+ Entry(9, 5, "This Game", "http://local.example/this") + Entry(2, 5, "No Link", "-")
			+ Entry(3, 1, "Second Local", "http://local.example/second"));
		File.WriteAllText(MoreGames.status_filename, "RGSD\n1\n-1\n");
		Host host = Start();
		// The first main menu is built before the list is read: a later one has the NEW badge.
		Game.Tap(host, "UNLOCKS");
		Game.Tap(host, "BACK");
		Assert.Equal(2, Game.Element(host, "MORE GAMES").special2);
		Game.Tap(host, "MORE GAMES");
		Assert.Equal(GameState.GS_MORE_GAMES, host.game.game_state);
		// This game (id 9) and a game with no link for the platform are left out; the free slots say "Coming Soon".
		Assert.Null(Game.Element(host, "THIS GAME"));
		Assert.Null(Game.Element(host, "NO LINK"));
		Assert.Equal(140.0f, Game.Element(host, "FIRST LOCAL").position.y);
		Assert.Equal(270.0f, Game.Element(host, "SECOND LOCAL").position.y);
		Assert.Equal(400.0f, Game.Element(host, "COMING SOON").position.y);
		Assert.NotNull(Game.Element(host, "FIRST LOCAL TEXT"));
		// NEW: a release newer than the one seen (1).
		Assert.Equal(2, Game.Element(host, "FIRST LOCAL").special2);
		Assert.Equal(0, Game.Element(host, "SECOND LOCAL").special2);
		Assert.Contains("OpenURL: http://local.example/second", Printed(() => Game.Tap(host, "SECOND LOCAL")));
		Game.Tap(host, "BACK");
		Assert.Equal(GameState.GS_MAIN_MENU, host.game.game_state);
		Assert.Equal(new string[] { "RGSD", "2", "-1" }, File.ReadAllLines(MoreGames.status_filename));
		Assert.Equal(0, Game.Element(host, "MORE GAMES").special2);
	}

	[Fact]
	public void ListComesFromTheDownloadElseTheListShippedWithTheGame() {
		string served = "RGRI\n1\n" + Entry(4, 1, "Served Game", "http://local.example/served");
		File.WriteAllText(MoreGames.release_file_url, served);
		File.WriteAllText(MoreGames.backup_filename, "RGRI\n1\n" + Entry(5, 1, "Old Copy", "http://local.example/old"));
		Host host = Start();
		Game.Tap(host, "MORE GAMES");
		Assert.NotNull(Game.Element(host, "SERVED GAME"));
		Assert.Equal(served, File.ReadAllText(MoreGames.backup_filename));

		File.Delete(MoreGames.release_file_url);
		File.Delete(MoreGames.backup_filename);
		host = Start();
		Game.Tap(host, "MORE GAMES");
		Assert.NotNull(Game.Element(host, "NEXT GAME"));
	}

	[Fact]
	public void NewsPopupShowsANewerVersionOnALaterMenuVisitAndClosesOrOpensItsLink() {
		File.WriteAllBytes(MoreGames.news_texture_url, new byte[] { 1 });
		Func<int, string> news = version => "RGNW\n" + version + "\n4\nhttp://news.example/ios\nhttp://news.example/google\n"
			+ "http://news.example/amazon\nhttp://news.example/wp8\n";
		Action<Host> visit = h => {
			Game.Tap(h, "MORE GAMES");
			Game.Tap(h, "BACK");
			h.Frames(20);
		};
		File.WriteAllText(MoreGames.news_file_url, news(5));
		Host host = Start();
		Assert.False(PopupManager.SHOW_POPUP);
		visit(host);
		Assert.True(PopupManager.DRAWING_POPUP);
		// The X at the image's top right corner (screen pixels, 1280 x 720).
		Assert.DoesNotContain("OpenURL", Printed(() => host.Command("click 925 75", TextWriter.Null)));
		host.Frames(40);
		Assert.False(PopupManager.DRAWING_POPUP);
		Assert.Equal("5", File.ReadAllLines(MoreGames.status_filename)[2]);

		// Seen: the next start does not show it again.
		host = Start();
		visit(host);
		Assert.False(PopupManager.SHOW_POPUP);

		File.WriteAllText(MoreGames.news_file_url, news(6));
		host = Start();
		visit(host);
		Assert.True(PopupManager.DRAWING_POPUP);
		Assert.Contains("OpenURL: http://news.example/google", Printed(() => host.Command("click 640 360", TextWriter.Null)));
		Assert.False(PopupManager.SHOW_POPUP);
	}
}
