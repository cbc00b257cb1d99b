/*
 * Draws a fading full-screen popup with Unity's immediate-mode GUI: a dimmed background, a
 * shadowed square image and a close button. Setting the static SHOW_POPUP fades it in over half a
 * second while it slides up from below the screen, and clearing it reverses this. Tapping the
 * image opens the news link through MoreGames. Start must run first, because it sizes the layout
 * from the screen.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour {

	
	public static bool SHOW_POPUP = false;
	public static bool DRAWING_POPUP = false;

	/// <summary>
	/// 0 is hidden and 1 is fully shown; OnGUI moves it by 2 per second.
	/// </summary>
	private float show_fade = 0.0f;
	private int fade_count = 0;

	private const int SHADOW_SZ = 24;
	public int sw = 0;
	public int sh = 0;
	private Vector2 gui_pos = Vector2.zero;
	private Vector2 gui_sz = Vector2.zero;
	private Rect promo_r = new Rect();
	private Rect x_r = new Rect();
	private int X_SZ = 64;
	
	public static Texture2D promo_tex;
	public Texture2D bg_tex;
	public Texture2D x_tex;

	private Color C_off = HSBColor.ConvertToColor(0f, 0.000f, 1.000f);
	private Color C_on =  HSBColor.ConvertToColor(0f, 0.000f, 0.85f);
	private Color C_on2 =  HSBColor.ConvertToColor(0f, 0.000f, 0.75f);
	private Color C_button_x = Color.black;
	private Color C_button_promo = Color.black;

	// these would be background and X-button textures
	public GUISkin skin;
	
	public void Start() {
		sw = Screen.width;
		sh = Screen.height;

		gui_pos.x = sw*0.5f;
		// The popup is a square at 75% of the shorter side: on 1920x1080 it is 810 px and X_SZ is
		// 48.
		gui_sz.x = gui_sz.y = Mathf.Min(sh,sw)*0.75f;
		X_SZ = (int)(gui_sz.x * 0.06f);
	}
	
	public void OnGUI() {
		
		GUI.skin = skin;
		if( SHOW_POPUP ) {
			show_fade = Mathf.Min(1.0f, show_fade + Time.deltaTime*2.0f);
		}
		else {
			show_fade = Mathf.Max(0.0f, show_fade - Time.deltaTime*2.0f);
		}
		// just in case - we only deliniate on whether we DRAW it or not
		if( show_fade > 0.0f ) {
			if( fade_count > 1 ) {
				DRAWING_POPUP = true;
			}
			fade_count++;
			Color ccc = Color.white;
			
			ccc.a = show_fade;
			GUI.color = ccc;
			promo_r.x = 0;
			promo_r.y=0;
			promo_r.width = sw;
			promo_r.height = sh;

			GUI.DrawTexture(promo_r,bg_tex);
			ccc.a = 0.5f;
			GUI.color = ccc;
			// Eased slide: at fade 0 the centre is at 1.75 screen heights, off screen; at 0.5 it
			// is at 0.8125; at 1 it is mid-screen.
			gui_pos.y = sh*(0.5f + 1.25f*( (1.0f-show_fade)*(1.0f-show_fade) ) );
			promo_r.x = gui_pos.x - gui_sz.x*0.5f - SHADOW_SZ*0.5f;
			promo_r.y = gui_pos.y - gui_sz.y*0.5f - SHADOW_SZ*0.5f;
			promo_r.width = gui_sz.x + SHADOW_SZ;
			promo_r.height = gui_sz.y + SHADOW_SZ;
			GUI.Box(promo_r,string.Empty);
			
			ccc.a = 1.0f;
			promo_r.height -= SHADOW_SZ;
			promo_r.width -= SHADOW_SZ;
			promo_r.x += SHADOW_SZ*0.5f;
			promo_r.y += SHADOW_SZ*0.5f;
			
			// The close button is centred on the image's top-right corner, and its hit rect is
			// SHADOW_SZ wider than the icon drawn further down.
			x_r.x = promo_r.x + promo_r.width - (X_SZ)/2 - SHADOW_SZ*0.5f;
			x_r.y = promo_r.y - (X_SZ)/2 - SHADOW_SZ*0.5f;
			x_r.width = x_r.height = X_SZ + SHADOW_SZ;
			
			C_button_x = C_off;
			
			// RepeatButton is true while held, so dismissal happens only on the event where mouse
			// button 0 is released.
			if( GUI.RepeatButton(x_r,string.Empty) ) {
				C_button_x = C_on2;
				if( Input.GetMouseButtonUp(0) ) {
					Debug.Log("Popup: Dismiss");
					SHOW_POPUP = false;
				}
			}
			
			C_button_promo = C_off;
			
			if( GUI.RepeatButton(promo_r,string.Empty) ) {
				C_button_promo = C_on;
				if( Input.GetMouseButtonUp(0) ) {
					Debug.Log("Popup: Show News URL");
					Ralvelia.MoreGames.OpenNewsLink();
					SHOW_POPUP = false;
				}
			}

			// touchups dont register with RepeatButton??? 
			GUI.color = C_button_promo;
			GUI.DrawTexture(promo_r,promo_tex);
			
			x_r.height -= SHADOW_SZ;
			x_r.width -= SHADOW_SZ;
			x_r.x += SHADOW_SZ*0.5f;
			x_r.y += SHADOW_SZ*0.5f;

			GUI.color = C_button_x;
			GUI.DrawTexture(x_r,x_tex);
		}// End Promoads
		else {
			DRAWING_POPUP = false;
			fade_count = 0;
		}
	}
}
