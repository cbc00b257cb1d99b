/*
 * Plays sound effects and looped music through Unity audio. InitAudio must run before any playback
 * call that touches music, because it adds the music AudioSource and low-pass filter to this
 * object and fills the volume tables that the later calls read. Each effect plays as a one-shot
 * clip, placed in 3D space from a 2D screen position, at its table volume times volume_fx. Music
 * plays one looping clip chosen by current_track. The filter, fast-forward, rewind and custom
 * pitch calls then shape its pitch, cutoff and volume through the shared current_filter and
 * ff_soften.
 */
using UnityEngine;
using Ralvelia;

public class AudioLayer : MonoBehaviour {
	/// <summary>
	/// Both modifiers scale the whole base volume table once at init; for example, the player-hit
	/// base of 0.5 becomes 0.875.
	/// </summary>
	private const float SOUND_VOLUME_MODIFIER 	= 1.75f;
	private const float MUSIC_VOLUME_MODIFIER 	= 1.7f;

	/// <summary>
	/// A cue's world point is its screen position minus this offset, times the scale. The screen
	/// center maps to the origin, and a point 100 units right of it lands at x = 80.
	/// </summary>
	private float x_offset = RGame.SCREEN_CENTER.x;
	private float y_offset = RGame.SCREEN_CENTER.y;
	private float x_scale = 0.8f;
	private float y_scale = 0.7f;

	public Vector3 camera_pos;
	/// <summary>
	/// The effect and volume arrays share indices 0 to 40; the cue methods act only on indices
	/// below 41.
	/// </summary>
	public AudioClip[] sound_effects = new AudioClip[41];
	private float[] sound_effects_volume = new float[41];
	public float volume_fx = 1.0f;
	
	private AudioSource music_source;
	private AudioLowPassFilter music_filter;
	public bool music_enabled = true;
	public AudioClip[] music_clips = new AudioClip[9];
	private float[] music_clips_volume = new float[9];
	public int current_track;
	/// <summary>
	/// Current low-pass amount, eased toward a target by AdjustMusicFilter; 0 leaves the music
	/// unfiltered.
	/// </summary>
	public float current_filter;
	public float current_filter2;
	private string[] track_name = new string[9];
	/// <summary>
	/// Volume multiplier for music. Fast-forward and rewind drop it to 0.45, and CustomPitch raises
	/// it back.
	/// </summary>
	public float ff_soften = 1.0f;

	public void InitAudio() {
		InitMusic();
		InitVolumeLevels();
		// UI cues play at this point rather than at a mapped screen position.
		camera_pos = Vector2.zero;

	}

	public void InitVolumeLevels() {
		//Sound effects
		sound_effects_volume[0] = 0.5f;  //Player hit
		sound_effects_volume[1] = 0.5f;  //Player shoot
		sound_effects_volume[2] = 0.4f;  //Super shoot
		sound_effects_volume[3] = 0.5f;  //Warp
		sound_effects_volume[4] = 0.5f;  //Warp Charge 1
		sound_effects_volume[5] = 0.5f;  //Warp Charge 2
		sound_effects_volume[6] = 0.5f;  //Warp Charge 3
		sound_effects_volume[7] = 0.45f; //EnemyHit
		sound_effects_volume[8] = 0.5f;  //Enemy Laser Shot instant
		sound_effects_volume[9] = 0.5f;  //Enemy Laser Shot build
		sound_effects_volume[10] = 0.5f; //Enemy Sphere Shot
		sound_effects_volume[11] = 0.4f; //Plasma MG
		sound_effects_volume[12] = 0.5f; //Smartbomb Shoot
		sound_effects_volume[13] = 0.4f; //Smartbomb Crunch
		sound_effects_volume[14] = 0.4f; //Smartbomb Kill
		sound_effects_volume[15] = 0.5f; //Boss Open
		sound_effects_volume[16] = 0.5f; //Boss Charge
		sound_effects_volume[17] = 0.35f;//Boss Beam
		sound_effects_volume[18] = 0.3f; //Boss Turbo
		sound_effects_volume[19] = 0.5f; //Powerup Gem
		sound_effects_volume[20] = 0.5f; //Powerup Shield
		sound_effects_volume[21] = 0.5f; //Powerup Upgrade
		sound_effects_volume[22] = 0.5f; //Powerup Force
		sound_effects_volume[23] = 0.5f; //Explosion_small
		sound_effects_volume[24] = 0.5f; //Explosion_large
		sound_effects_volume[25] = 0.5f; //WarpChargeLoop
		sound_effects_volume[26] = 0.5f; //SuperChargeLoop
		sound_effects_volume[27] = 0.5f; //Enemy Spawned
		sound_effects_volume[28] = 0.5f; //Enemy Charging
		sound_effects_volume[29] = 0.5f; //Enemy Beam
		sound_effects_volume[30] = 0.2f; //Enemy Boss Theme
		sound_effects_volume[31] = 0.5f; //Player Laser
		sound_effects_volume[32] = 0.5f; //Boss Summon
		sound_effects_volume[33] = 0.5f; //Boss Summon Shot
		sound_effects_volume[34] = 0.5f; //Shield Down
		sound_effects_volume[35] = 0.5f; //Shield Charged
		sound_effects_volume[36] = 0.5f; //Shield Hit
		sound_effects_volume[37] = 0.5f; //Force Hit
		sound_effects_volume[38] = 0.5f; //Smartbomb super
		sound_effects_volume[39] = 0.5f; //Menu Cursor
		sound_effects_volume[40] = 0.6f; //Menu Select


		// Runs after the table is filled, so each base value is scaled exactly once. Calling
		// InitVolumeLevels again rewrites the base values first, so the scaling does not compound.
		for(int i = 0; i < 41; i ++) {
			sound_effects_volume[i] *= AudioLayer.SOUND_VOLUME_MODIFIER;
		}
	}

	public void PlayCue(int effect, Vector2 pos) {
		Vector3 sound_pos = new Vector3((pos.x-x_offset)*x_scale, (pos.y-y_offset)*y_scale, 0);
		if(effect < 41) {
			// PlayClipAtPoint gives no handle to the source it plays on. Final volume is the table
			// value times volume_fx, for example 0.875 × 1.0.
			AudioSource.PlayClipAtPoint(sound_effects[effect], 
			                            sound_pos, sound_effects_volume[effect]*volume_fx);
		}
	}

	public void PlayCueUI(int effect) {
		if(effect < 41) {
			AudioSource.PlayClipAtPoint(sound_effects[effect], 
			                            camera_pos, sound_effects_volume[effect]*volume_fx);
		}
	}

	public void PlayCueVolume(int effect, Vector2 pos, float volume) {
		Vector3 sound_pos = new Vector3((pos.x-x_offset)*x_scale, (pos.y-y_offset)*y_scale, 0);
		if(effect < 41) {
			// The extra factor multiplies in, so 0.5 halves this one cue without touching the
			// table.
			AudioSource.PlayClipAtPoint(sound_effects[effect], 
			                            sound_pos, sound_effects_volume[effect]*volume*volume_fx);
		}
	}

	public void PlayCuePitched(int effect, Vector2 pos, float pitch) {
		Vector3 sound_pos = new Vector3((pos.x-x_offset)*x_scale, (pos.y-y_offset)*y_scale, 0);
		// A dedicated object is created because PlayClipAtPoint offers no control over pitch.
		GameObject new_sound = new GameObject("Pitched Sound effect");
		new_sound.transform.position = sound_pos;
		AudioSource new_source = new_sound.AddComponent<AudioSource>();
		new_source.clip = sound_effects[effect];
		new_source.volume = sound_effects_volume[effect]*volume_fx;
		new_source.loop = false;
		// The pitch argument is an offset from normal speed, so 0.2 plays at 1.2.
		new_source.pitch = 1.0f + pitch;
		new_source.Play();
		// The object is destroyed after the clip's length in seconds.
		Destroy(new_sound, sound_effects[effect].length);
	}

	public void InitMusic() {
		music_source = gameObject.AddComponent<AudioSource>();
		music_filter = gameObject.AddComponent<AudioLowPassFilter>();
		// The value -1 means no track yet, so the first PlayMusic call with a valid track differs
		// from it and starts playback.
		current_track = -1;
		music_clips_volume[0] = 0.36f; //Earth
		music_clips_volume[1] = 0.34f; //Moon
		music_clips_volume[2] = 0.35f; //Orbit
		music_clips_volume[3] = 0.34f; //Eternity
		music_clips_volume[4] = 0.34f; //Underworld
		music_clips_volume[5] = 0.52f; //Silence
		music_clips_volume[6] = 0.38f; //Title
		music_clips_volume[7] = 0.45f; //Ending
		music_clips_volume[8] = 0.38f; //Story

		track_name[0] = "CHAPTER 1";
		track_name[1] = "CHAPTER 2";
		track_name[2] = "CHAPTER 3";
		track_name[3] = "CHAPTER 4";
		track_name[4] = "CHAPTER 5";
		track_name[5] = "UNKNOWN";
		track_name[6] = "TITLE";
		track_name[7] = "ENDING";
		track_name[8] = "STORY";

		// Scales the base music volumes once; for example, Earth becomes 0.36 × 1.7 = 0.612.
		for(int i = 0; i < 9; i ++) {
			music_clips_volume[i] *= AudioLayer.MUSIC_VOLUME_MODIFIER;
		}
	}

	/// <summary>
	/// There is no bounds check here, so track must be 0 to 8.
	/// </summary>
	public string GetTrackName(int track) {
		return track_name[track];
	}

	public void SetTrackName(int track, string s) {
		track_name[track] = s;
	}

	public void PlayCurrentTrack(bool turbo) {
		if(music_enabled) {
			// Stopping first restarts the clip from its beginning, even when the same clip is
			// already playing.
			if (music_source.isPlaying) {
				music_source.Stop();
			}
			music_source.clip = music_clips[current_track]; 
			music_source.volume = music_clips_volume[current_track];
			music_source.loop = true;
			music_source.Play();
			// Passing current_filter as the target leaves the filter amount unchanged. The call
			// only reapplies pitch, cutoff and resonance to the fresh playback.
			AdjustMusicFilter(current_filter, turbo);
		} else {
			if (music_source.isPlaying) {
				music_source.Stop();
			}
		}
	}

	public void StopMusic() {
		if (music_source.isPlaying) {
			music_source.Stop();
		}
	}

	public void AdjustMusicVolume(float volume) {
		// Requires current_track to be set to a real track, not -1. The volume is the track's
		// table value times the given factor.
		music_source.volume = music_clips_volume[current_track] * volume;
	}

	public void AdjustMusicFilter(float filter, bool turbo) {
		// Each call moves current_filter toward the target by at most 0.025 down or 0.05 up, so
		// the effect fades out at half the speed it fades in. The downward path also clamps at 0.
		// With current_filter at 0.5, pitch is 0.75 (about 0.81 with turbo), cutoff is 10000 Hz
		// and resonance is 1.5.
		if (filter < current_filter) {
			current_filter = Mathf.Max(current_filter-0.025f, filter);
			current_filter = Mathf.Max(0, current_filter);
		} else {
			current_filter = Mathf.Min(current_filter+0.05f, filter);
		}
		music_source.pitch 					= (turbo ? 1.0594631f : 1.0f)-current_filter*0.5f;
		music_filter.cutoffFrequency 		= 22000-current_filter*24000;
		music_filter.lowpassResonaceQ 		= 1.0f + current_filter*1.0f;
	}

	public void PauseMusic() {
		// The null checks let pause and unpause be called before InitAudio has added the source.
		if(music_source != null) {
			music_source.Pause();
		}
	}

	public void UnPauseMusic() {
		if(music_source != null) {
			// Play resumes a paused source from the point where it was paused.
			if(!music_source.isPlaying) {
				music_source.Play();
			}
		}
	}

	public void FastForwardMusic(float amount) {
		// Lowering ff_soften quiets the music while skipping; CustomPitch later raises it back in
		// steps.
		music_source.time += amount;
		//soften the music volume as we skip forward
		ff_soften = 0.45f;
		AdjustMusicVolume(ff_soften);
	}

	public void RewindMusic(float amount) {
		music_source.time -= amount;
		//soften the music volume as we skip
		ff_soften = 0.45f;
		AdjustMusicVolume(ff_soften);
	}

	public void CustomFilter(float filter) {
		// Maps an input of 2 to 0, 1 to 0.5 and 0 to 1, then eases the result with 1-(1-x)². An
		// input of 1 becomes 0.75, giving a cutoff of 6250 Hz and resonance of 1.75; an input of 2
		// leaves the cutoff at 22000 Hz.
		filter = (2 - filter)*0.5f;
		filter = 1-(1-filter)*(1-filter);

		music_filter.cutoffFrequency 		= 22000-filter*21000;
		music_filter.lowpassResonaceQ 		= 1.0f + filter*1.0f;
	}

	public void CustomPitch(float pitch) {
		// Maps 0 to half speed and 1 to normal speed. Each call raises ff_soften by 0.05, capped
		// at 1, so after a skip sets it to 0.45 it takes 11 calls to reach full volume.
		pitch = 0.5f + pitch*0.5f;
		music_source.pitch = pitch;
		//un-soften the music volume as we slow down
		ff_soften = Mathf.Min(ff_soften + 0.05f, 1.0f);
		AdjustMusicVolume(ff_soften);
	}

	public void PlayMusic(int track, bool turbo) {
		// Requesting the track already set does nothing, so that track is not restarted.
		if(track != current_track) {
			current_track = track;
			PlayCurrentTrack(turbo);
		}
	}

}
