using UnityEngine;
using System.IO;
using System.Text.RegularExpressions;

namespace Ralvelia {
	/// <summary>
	/// One game entry, filled from ten consecutive lines of the list file; each link is blank when
	/// its line is under 10 characters.
	/// </summary>
	public class GameInfo {
		public int      id;
		public int release_num;
		public string   name;
		public string   genre;
		public string   desc1;
		public string   desc2;
		public string   link_ios;
		public string   link_google;
		public string   link_amazon;
		public string   link_wp8;
	}
	
	public static class MoreGames {

		public static WWW www;

		public static int num_games_in_list = 0;
		public static GameInfo[] games = new GameInfo[1]; // set like this so we don't get Null Ref

		/// <summary>
		/// Games with this id are left out of the display list, and news with this id is not
		/// fetched; DownloadGameList sets it.
		/// </summary>
		public static int THIS_GAME_ID = -1;

		// number of games to display
		public static int NUM_GAMES = 0;
		
		public static string release_file_url = "http://games.example/release/MoreGamesData.txt";

		/// <summary>
		/// Maps a display slot to an index in games; only the first NUM_GAMES entries are
		/// meaningful.
		/// </summary>
		public static int[] id_ref = new int[1];
		// the amount of time to wait before giving up on downloading
		// and loading the backup version
		
		public const float GIVE_UP_TIME = 5.0f;

		public static bool www_done = false;

		/// <summary>
		/// Seconds accumulated across CheckWWW calls while the list is pending; once past
		/// GIVE_UP_TIME, the backup is used.
		/// </summary>
		public static float check_time = 0.0f;

		/// <summary>
		/// Highest release number marked as seen, kept in the status file; at -1 every displayed
		/// game with a release number of 0 or more counts as new.
		/// </summary>
		public static int MORE_CUR_VERSION = -1;

		// news image things
		
		public static WWW nwww;
		public static WWW ntwww;

		public static string news_file_url = "http://games.example/release/NewsData.txt";
		public static bool nwww_done = false;

		public static string news_texture_url = "http://games.example/release/NewsImage.png";

		public static string news_link_ios;
		public static string news_link_google;
		public static string news_link_amazon;
		public static string news_link_wp8;
		
		/// <summary>
		/// Starts true so the image branch of CheckNewsWWW stays idle until a download is begun.
		/// </summary>
		public static bool ntwww_done = true;

		public static bool news_ready = false;
		public static int news_id = -1;
		public static int news_version = -1;
		/// <summary>
		/// Highest news version already shown; fetched news must exceed it.
		/// </summary>
		public static int NEWS_CUR_VERSION = -1;

		public static Texture2D news_texture = null;

		/// <summary>
		/// The status file holds the tag line, then MORE_CUR_VERSION, then NEWS_CUR_VERSION, one
		/// per line.
		/// </summary>
		public static readonly string status_filename =  Application.persistentDataPath + "/StatusData.txt";
		/// <summary>
		/// Each file's first line must contain its tag to be accepted.
		/// </summary>
		public static string KEY_NEWS = "RGNW";
		public static string KEY_STATUS = "RGSD";

		public static readonly string backup_filename =  Application.persistentDataPath + "/MoreGamesData.txt";

		public static string KEY_RELEASE_INFO = "RGRI";

		public static int attempts = 0;

		// ------------------

		public static void OpenThisGame() {
			// Opens this game's own store page; platform values without a case open nothing.
			switch( GameServices.platform ) {
			case GamePlatform.IOS:
				Application.OpenURL("itms://itunes.apple.com/us/app/super-crossfighter/id901419372?ls=1&mt=8");
				break;
			case GamePlatform.GOOGLE:
				Application.OpenURL("market://details?id=com.ralvelia.supercrossfighter");
				break;
			case GamePlatform.AMAZON:
			Application.OpenURL("amzn://apps/android?p=com.ralvelia.supercrossfighter");
				break;
			case GamePlatform.WP8:
			Application.OpenURL("zune:reviewapp?appid=app?");
				break;
			};
		}
		public static void DownloadGameList(  int this_game_id ) {
			// The status is loaded first so that NEWS_CUR_VERSION is known before the news version
			// is compared.
			LoadStatusData();

			THIS_GAME_ID = this_game_id;
			UnityEngine.Debug.Log("Starting download of game list and news");
			// do this first
			www_done = false;
		// A random query value from 0 to 49999 varies the URL on each start, so a cached copy is
		// less likely to be returned.
		www = new WWW( release_file_url + "?p=" + UnityEngine.Random.Range(0,50000).ToString());
			nwww_done = false;
			nwww = new WWW( news_file_url + "?p=" + UnityEngine.Random.Range(0,50000).ToString());
		}
		
		/// <summary>
		/// Call only after DownloadGameList, since www is read here; poll it until www_done is set.
		/// </summary>
		public static void CheckWWW( bool force_give_up=false ) {
			if( !www_done ) {
				if( www.isDone ) {
					UnityEngine.Debug.Log("Retrieved MoreGames file");

					try {
						// The response is cached only after it parses, so an unreadable download
						// never replaces the saved backup.
						if( www.bytesDownloaded > 0 && ReadGameData(www.text) ) {
							WriteGameData(www.text);
						}
						else {
							UnityEngine.Debug.Log("Could not use downloaded MoreGames file: " + www.error + " Bytes: " + www.bytesDownloaded.ToString() );
							// use backup
							LoadBackupData();
						}
					}
					catch {
						UnityEngine.Debug.Log("MoreGames file failed to download at all");
						LoadBackupData();
					}
					
					www_done = true;
				}
				
				// internal timer to give up after a while
				check_time += Time.deltaTime;
				// After more than 5 seconds of polling, or when forced, the backup is loaded and
				// polling ends.
				if( check_time > GIVE_UP_TIME || force_give_up ) {
					UnityEngine.Debug.Log("Could not download MoreGames file");
					LoadBackupData();
					
					www_done = true;
				}
			}

		}

		public static void CheckNewsWWW() {
			if( !nwww_done ) {
				if( nwww.isDone ) {

					UnityEngine.Debug.Log("Retrieved News file");
					try {
						if( nwww.bytesDownloaded > 0 && ReadNewsData(nwww.text) ) {
							// actually download the news image
							if( news_id != THIS_GAME_ID && news_version > NEWS_CUR_VERSION ) {
								UnityEngine.Debug.Log("Beginning download of News Image");
							
								ntwww_done = false;
								ntwww = new WWW( news_texture_url + "?p=" + UnityEngine.Random.Range(0,50000).ToString());
							}
							else {
								UnityEngine.Debug.Log("Ignoring news image because of version/ID: " + 
								      news_id.ToString() + "/" + THIS_GAME_ID.ToString() + " -- " + 
								      news_version.ToString() + "/" + NEWS_CUR_VERSION.ToString()
								      );
								
								// skip the download
								ntwww_done = true;
							}
						}
						else {
							UnityEngine.Debug.Log("News file failed to read: " + nwww.error + " Bytes: " + nwww.bytesDownloaded.ToString());
						}
					}
					catch {
						UnityEngine.Debug.Log("News file failed to download at all");
					}
					
					// This is set even when reading failed, so later calls move on to the image
					// branch, which stays idle unless a download was started.
					nwww_done = true;
				}

			} else if( !ntwww_done ) {
				// also wait for news image to download AFTER we confirm the text is ready
				if( ntwww.isDone ) {
					UnityEngine.Debug.Log("Retrieved News texture");

					// Only an error-free image becomes the popup image and marks the news ready
					// for MaybeShowNews.
					if( string.IsNullOrEmpty(ntwww.error) ) {
						news_texture = ntwww.texture;
						PopupManager.promo_tex = news_texture;
						news_ready = true;
					}

					ntwww_done = true;
				}

			}
		}

		/// <summary>
		/// News format: a tag line, the version, the game id, then four links in the order of the
		/// platform cases in GetNewsLink. Fewer lines make indexing throw; the exception is caught
		/// and the method returns false.
		/// </summary>
		public static bool ReadNewsData(string s) {
			string[]    split_txt = Regex.Split(s , "\r\n|\r|\n");
			if( split_txt.Length > 0 ) {
				if( split_txt[0].Contains(KEY_NEWS) ) {
					try {
						news_version = int.Parse(split_txt[1]);
						news_id = int.Parse(split_txt[2]);
	
						news_link_ios = split_txt[ 3 ];
						if( news_link_ios.Length < 10 ) { news_link_ios = string.Empty; }
						news_link_google = split_txt[ 4 ];
						if( news_link_google.Length < 10 ) { news_link_google = string.Empty; }
						news_link_amazon = split_txt[ 5 ];
						if( news_link_amazon.Length < 10 ) { news_link_amazon = string.Empty; }
						news_link_wp8 = split_txt[ 6 ];
						if( news_link_wp8.Length < 10 ) { news_link_wp8 = string.Empty; }
						
						UnityEngine.Debug.Log("News -- Platform: " + GameServices.platform.ToString() 
						                      + " / " + GetNewsLink() );

						if( GetNewsLink() == string.Empty ) {
							UnityEngine.Debug.Log("Blank news link, ignoring.  Version: " + news_version.ToString() + 
							  " ID: " + news_id.ToString() );
							// With no link for this platform, the version is lowered to the stored
							// one, so CheckNewsWWW skips the image while the text still counts as
							// read.
							news_version = NEWS_CUR_VERSION;
						}

						return true;
					}
					catch {
						UnityEngine.Debug.Log("Failed to read News Data");
					}
				}
				else {
					UnityEngine.Debug.Log("News data had invalid header");
				}
			}
			else {
				UnityEngine.Debug.Log("News data is blank?");
			}
			return false;
		}

		/// <summary>
		/// The popup appears only from the min_attempt-th call on, and only when news is ready;
		/// with the default of 2 the first call never shows it. SetNewsUsed then clears news_ready,
		/// so each news item shows once.
		/// </summary>
		public static void MaybeShowNews( int min_attempt=2 ) {

			attempts++;

			if( attempts >= min_attempt && news_ready ) {
				UnityEngine.Debug.Log("Showing the news popup image");
				PopupManager.SHOW_POPUP = true;
				SetNewsUsed();
			}

		}

		public static void SetNewsUsed() {
			news_ready = false;
			// Max keeps the stored version from going backwards before it is saved.
			NEWS_CUR_VERSION = Mathf.Max(news_version, NEWS_CUR_VERSION);
			SaveStatusData();
		}
		/// <summary>
		/// Marks all displayed games as seen, so GetGameIsNew stays false for them until a higher
		/// release number appears.
		/// </summary>
		public static void SetMoreGamesUsed() {
			// read the MAX here, not the "num to check"
			MORE_CUR_VERSION = MaxMoreGameVersion();
			SaveStatusData();
		}

		/// <summary>
		/// A missing file or wrong header keeps the -1 defaults; if only the news line fails to
		/// parse, the game version already read is kept.
		/// </summary>
		public static void LoadStatusData() {
			if( System.IO.File.Exists(status_filename) ) {
				StreamReader reader   = new StreamReader(status_filename);
				string    data_txt = reader.ReadToEnd();
				reader.Close();
				string[]    split_txt = Regex.Split(data_txt , "\r\n|\r|\n");
				if( split_txt.Length > 0 ) {
					if( split_txt[ 0 ].Contains(KEY_STATUS) ) {

						try {
							MORE_CUR_VERSION = int.Parse( split_txt[1] );
							NEWS_CUR_VERSION = int.Parse( split_txt[2] );
						}
						catch {
							UnityEngine.Debug.Log("Failed to read Status Data");
						}
					}
				}
			}
		}

		public static void SaveStatusData() {
			StreamWriter writer = new StreamWriter(status_filename);
			string data_txt = KEY_STATUS + "\n";
			data_txt += MORE_CUR_VERSION.ToString() + "\n";
			data_txt += NEWS_CUR_VERSION.ToString() + "\n";
			writer.Write(data_txt);
			writer.Close();
		}

		/// <summary>
		/// Tries the cached download first, then the MoreGamesData asset in Resources, stopping at
		/// the first that parses.
		/// </summary>
		public static void LoadBackupData() {
			if( System.IO.File.Exists(backup_filename) ) {
				UnityEngine.Debug.Log("MoreGames loading local data");
				StreamReader reader   = new StreamReader(backup_filename);
				string    data_txt = reader.ReadToEnd();
				reader.Close();
				if( ReadGameData( data_txt ) ) {
					return;
				}
			}

			UnityEngine.Debug.Log("MoreGames loading default resources data");
			TextAsset default_data = (TextAsset) Resources.Load("MoreGamesData", typeof(TextAsset));
			
			// make sure we fail if there is no default reading data
			if( default_data == null ) {
				UnityEngine.Debug.Log("MoreGamesData not found in Resources");
				return;
			}

			if( ReadGameData( default_data.text ) ) {
				return;
			}

			UnityEngine.Debug.Log("Failed to read any MoreGamesData");

		}

		/// <summary>
		/// Saves the raw downloaded text as the backup that LoadBackupData reads.
		/// </summary>
		public static void WriteGameData(string s) {
			StreamWriter writer = new StreamWriter(backup_filename);
            writer.Write(s);
            writer.Close();
		}

		public static bool ReadGameData(string s) {

			string[]    split_txt = Regex.Split(s , "\r\n|\r|\n");
			if( split_txt.Length > 0 ) {
				if( split_txt[0].Contains(KEY_RELEASE_INFO ) ) {
					try {
						num_games_in_list = int.Parse( split_txt[1] );
		
					UnityEngine.Debug.Log("MoreGames - Games: " + num_games_in_list.ToString()  );
						
						
						games = new GameInfo[ num_games_in_list ];
						
						id_ref = new int[num_games_in_list];

						int idx = 2;
						for( int i=0; i < num_games_in_list; ++i ) {
							games[i] = new GameInfo();
							games[i].id = int.Parse( split_txt[idx] );
							idx++;
							games[i].release_num = int.Parse( split_txt[idx] );
						idx++;
							games[i].name = split_txt[idx];
							idx++;
							games[i].genre = split_txt[idx];
							idx++;
							games[i].desc1 = split_txt[idx];
							idx++;
							games[i].desc2 = split_txt[idx];
							idx++;
							games[i].link_ios = split_txt[idx];
							if( games[i].link_ios.Length < 10 ) { games[i].link_ios = string.Empty; }
							idx++;
							games[i].link_google = split_txt[idx];
							if( games[i].link_google.Length < 10 ) { games[i].link_google = string.Empty; }
							idx++;
							games[i].link_amazon = split_txt[idx];
							if( games[i].link_amazon.Length < 10 ) { games[i].link_amazon = string.Empty; }
							idx++;
							games[i].link_wp8 = split_txt[idx];
							if( games[i].link_wp8.Length < 10 ) { games[i].link_wp8 = string.Empty; }
							idx++;
						}

						// The display index is rebuilt after each successful parse and depends on
						// THIS_GAME_ID and the current platform.
						UpdateIDRefs();
						
						return true;
					}
					catch {
						UnityEngine.Debug.Log("MoreGames file reading exception");
						// messed up
						return false;

					}

				}
				else {
					UnityEngine.Debug.Log("MoreGames - Format not correct: |" + split_txt[0] + "|" );
					return false;
				}
			}
			else {
				UnityEngine.Debug.Log("MoreGames - Blank file?");
				return false;
			}
		}

		// ignores the current game and games without a link for this platform
		public static void UpdateIDRefs() {
			// Example: with three games, where entry 1 is this game and entry 2 has no link for
			// this platform, the result is id_ref[0] = 0 and NUM_GAMES = 1.
			int idx = 0;
			for( int i=0; i < num_games_in_list; ++i ) {

				string glink = GetGameLinkRaw(i);

				// ignore games without the correct link for this platform
				if( games[i].id == THIS_GAME_ID || glink.Length < 10 ) {
					continue;
				}
				else {
					id_ref[idx] = i;
					UnityEngine.Debug.Log("Game list: " + games[i].name + " - Link: [" + glink + "]"); 
					idx++;
				}
			}

			NUM_GAMES = idx;
		}

		/// <summary>
		/// Slots at or past NUM_GAMES are placeholders, for which the getters below return filler
		/// text instead of indexing games.
		/// </summary>
		public static bool GetIsComingSoon( int idx ) {
			if( NUM_GAMES > idx ) {
				return false;
			}
			return true;
		}

		public static string GetGameName(int idx) {
			if( NUM_GAMES > idx ) {
				return games[ id_ref [idx] ].name;
			}

			return "Coming Soon";
		}

		public static string GetGameGenre(int idx) {
			if( NUM_GAMES > idx ) {
				return games[ id_ref [idx] ].genre;
			}

			return string.Empty;
		}
		
		public static string GetGameDesc1(int idx) {
			if( NUM_GAMES > idx ) {
				return games[ id_ref [idx] ].desc1;
			}
			
			return "More games on the way";
		}
		
		public static string GetGameDesc2(int idx) {
			if( NUM_GAMES > idx ) {
				return games[ id_ref [idx] ].desc2;
			}
			
			return "Check back soon!";
		}

		public static bool NewGameExists( int num_to_check = 4 ) {
			for( int i=0; i < num_to_check; ++i ) {
				if( GetGameIsNew(i)  ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Highest release number among displayed games, or 0 when none are displayed.
		/// </summary>
		public static int MaxMoreGameVersion() {
			int ret=0;
			for( int i=0; i < NUM_GAMES; ++i ){
				if( NUM_GAMES > i ) {
					ret = Mathf.Max(ret, games[ id_ref [i] ].release_num);
				}
			}
			return ret;
		}

		public static bool GetGameIsNew(int idx) {
			// A game is new when its release number exceeds the one last marked seen: with 5
			// stored, release 6 is new.
			if( NUM_GAMES > idx && games[ id_ref [idx] ].release_num > MORE_CUR_VERSION ) {
				return true;
			}
			return false;
		}

		public static void OpenGameLink(int idx) {
			string glink = GetGameLink(idx);
			if( glink != string.Empty ) {
				UnityEngine.Application.OpenURL(glink);
			}
		}

		/// <summary>
		/// Reads through id_ref; bypass skips the NUM_GAMES test, and unknown platform values give
		/// an empty link.
		/// </summary>
		public static string GetGameLink( int idx, bool bypass=false ) {
			if( NUM_GAMES > idx || bypass ) {
				// this is how we decide where to get the link
				switch( GameServices.platform ) {
				default: return string.Empty;
				case GamePlatform.IOS:
					return games[ id_ref [idx] ].link_ios;
				case GamePlatform.GOOGLE:
					return games[ id_ref [idx] ].link_google;
				case GamePlatform.AMAZON:
					return games[ id_ref [idx] ].link_amazon;
				case GamePlatform.WP8:
					return games[ id_ref [idx] ].link_wp8;
				};
			}
			return string.Empty;
		}

		// this ignores the id_lists, which is useful for getting a link
		// even if the other game isn't this platform
		public static string GetGameLinkRaw( int idx ) {
			// Bounded by the full parsed count rather than NUM_GAMES.
			if( idx < num_games_in_list ) {
				// this is how we decide where to get the link
				switch( GameServices.platform ) {
				default: return string.Empty;
				case GamePlatform.IOS:
					return games[ idx  ].link_ios;
				case GamePlatform.GOOGLE:
					return games[ idx ].link_google;
				case GamePlatform.AMAZON:
					return games[ idx ].link_amazon;
				case GamePlatform.WP8:
					return games[ idx ].link_wp8;
				};
			}
			return string.Empty;
		}

		// news image things
		public static void OpenNewsLink() {
			// Called when the popup image is tapped; an empty link opens nothing.
			string news_link = GetNewsLink();
			if( news_link != string.Empty ) {
				UnityEngine.Application.OpenURL(news_link);
			}
		}

		public static string GetNewsLink() {
			switch( GameServices.platform ) {
			default: return string.Empty;
			case GamePlatform.IOS:
				return news_link_ios;
			case GamePlatform.GOOGLE:
				return news_link_google;
			case GamePlatform.AMAZON:
				return news_link_amazon;
			case GamePlatform.WP8:
				return news_link_wp8;
			};
		}
		
		public static void OpenAllGames() {
			GameServices.OpenDeveloperList();
		}
	}
}
