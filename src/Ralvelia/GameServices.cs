/*
 * Holds the chosen store platform and maps it to a service display name and a developer store
 * page. It also keeps the achievement and leaderboard name tables passed in by the caller.
 * InitPlatform sets the platform that this class and MoreGames switch on, so it must run before
 * any of their link lookups. InitGameServices sets services_active, and a failed login or missing
 * achievement names clear it.
 */
using UnityEngine;

namespace Ralvelia {
	public static class GameServices {

		public static GamePlatform platform;

		public static bool services_active;

		public static string[] ach_names;
		public static bool tried_late_signin = false;

		public static string[] lb_name;
		public static int NUM_LEADERBOARDS;

		public static bool debug_trial = false;


		public static void InitPlatform() {
			// Fixed to one GamePlatform value; every platform switch in this class and in
			// MoreGames reads this field.
			platform = GamePlatform.GOOGLE;
		}

		/// <summary>
		/// Returns an empty name for WP8 and for any unlisted value.
		/// </summary>
		public static string ServiceName() {
			string s = string.Empty;
				switch( platform ) {
				case GamePlatform.IOS: s = "GAMECENTER"; break;
				case GamePlatform.GOOGLE: s = "GOOGLE PLAY"; break;
				case GamePlatform.AMAZON: s = "GAMECIRCLE"; break;
				case GamePlatform.WP8: s = string.Empty; break;
				default: s = string.Empty; break;
				}
			return s;
		}

		public static void OpenDeveloperList() {
			string platform_url = string.Empty;
			
			switch( platform ) {
			case GamePlatform.IOS: 
				platform_url = "itms-apps://itunes.com/apps/ralvelia/";
				break;
			case GamePlatform.GOOGLE:
				platform_url = "http://play.google.com/store/apps/developer?id=Ralvelia";
				break;
			case GamePlatform.AMAZON:
				platform_url = "amzn://apps/android?p=com.ralvelia.joyjoy&showAll=1";
				break;
			case GamePlatform.WP8:
				platform_url = "zune:search?publisher=ralvelia";
				break;
			default:
				platform_url = "http://games.example/";
				break;
			};
			
			if( platform_url != string.Empty ) {
				Application.OpenURL(platform_url);
			}
		}

		public static void InitGameServices() {
			services_active = true;
		}

		public static void GPGAuthSucceedHandler(string s) {
			UnityManager.DebugOut("PlayGamesPlatform login completed: " + s );
		}

		public static void GPGAuthFailHandler(string s) {
			UnityManager.DebugOut("PlayGamesPlatform login failed: " + s);
				services_active = false;
		}
		
		public static void LateSignIn() {
		}

		public static bool ShowServiceButtons() {
			return false;
		}

		public static void InitAchievements(  string[] platform_ach_names  ) {

			// A null or empty array disables services and leaves ach_names as it was.
			if( platform_ach_names == null || platform_ach_names.Length < 1 ) {
				UnityEngine.Debug.Log("You forgot to set the achievement IDs");
				services_active = false;
			}
			else {

				// Only the first ACHIEVEMENT.NUM names are copied, so the array must hold at least
				// that many or indexing throws.
				ach_names = new string[(int)ACHIEVEMENT.NUM];
				for( int i=0; i < (int)ACHIEVEMENT.NUM; ++i ) {
					ach_names[ i ] = platform_ach_names[i];
				}
			}
		}
		
		public static bool GameServicesActive() {
			return false;
		}
		
		public static void SetAchievementComplete( int idx ) {
			if( GameServicesActive() && idx < (int)ACHIEVEMENT.NUM ) {
			}
		}
		
		public static void ShowGSAchievements() {
			if( GameServicesActive() ) {
			}
		}

		public static void InitLeaderboards(   string[] platform_names ) {
			
		if( platform_names != null && platform_names.Length > 0 ) {
			// The count comes from the array length; null or empty input keeps the old table,
			// which starts as null with a count of 0.
			NUM_LEADERBOARDS = platform_names.Length ;
				lb_name = new string[ NUM_LEADERBOARDS ];
				for( int i=0; i < NUM_LEADERBOARDS; ++i ) {					
					lb_name[i]  = platform_names[i];
				  }
			}
		}

		public static void SendGSScore( long score, int lb_id ) {
			// A zero score is dropped before any other check.
			if( score == 0 ) {
				return;
			}
			if( GameServicesActive() && NUM_LEADERBOARDS > lb_id ) {
			}
		}
		
		public static void ShowGSLeaderboard( int lb_id  ) {
			if( GameServicesActive() && NUM_LEADERBOARDS > lb_id ) {
			}
		}

		public static bool IsTrialMode() {
			// always full version
			return false;
		}

		public static void PurchaseGame() {
		}
	}
}
