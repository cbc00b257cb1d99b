using UnityEngine;

namespace Ralvelia
{
	/// <summary>
	/// One pooled sprite effect, drawn by RGame.DrawParticlesBase with DrawQuadRotated, so scale
	/// is the half size of the quad and the quad's long (y) axis points along
	/// RGame.AngleToVector(rotation). brightness is the current intensity: it starts at the value
	/// the emitter was given and falls by fade per second (a negative fade makes it rise), and both
	/// the colour's brightness and its alpha follow it.
	/// </summary>
	public class Particle
	{
		public bool alive;
		public Vector2 position;
		public Vector2 scale;
		public float rotation;
		public Color color;
		public int tex_index;

		public Vector2 direction;
		public float speed;
		public float accel;
		public float rotation_speed;
		public Vector2 scale_speed;
		public float hue;
		public float saturation;
		public float brightness;
		public float fade;

		public Particle()
		{
			alive = false;
		}

		/// <summary>
		/// Velocity is direction times speed, so a non-unit direction scales the real speed by
		/// its length, as in EntityBase.Create. Hues outside 0-1 (c_hue - 0.1 for a red enemy, or a
		/// rainbow hue past 1) are left to HSBColor, which wraps them.
		/// </summary>
		public void Create(int tex, Vector2 pos, Vector2 dir, float spd, float acc, float rot, float rot_spd, Vector2 sc, Vector2 sc_spd, float h, float s, float b, float f)
		{
			tex_index = tex;
			position = pos;
			direction = dir;
			speed = spd;
			accel = acc;
			rotation = rot;
			rotation_speed = rot_spd;
			scale = sc;
			scale_speed = sc_spd;
			hue = h;
			saturation = s;
			brightness = b;
			fade = f;
			alive = true;
			SetColor();
		}

		/// <summary>
		/// Speed, position and scale change per ideal frame (FRAMETIME_RATIO), like the other
		/// entities; rotation speed and fade are per second (FRAMETIME_ACTUAL), like the item
		/// fades. The particle dies once a fading one is dark or once either half size has
		/// shrunk to zero, which is what ends the rising-brightness (negative fade) pulses.
		/// </summary>
		public void Update()
		{
			speed += accel * RGame.FRAMETIME_RATIO;
			position.x += direction.x * speed * RGame.FRAMETIME_RATIO;
			position.y += direction.y * speed * RGame.FRAMETIME_RATIO;
			rotation += rotation_speed * RGame.FRAMETIME_ACTUAL;
			scale.x += scale_speed.x * RGame.FRAMETIME_RATIO;
			scale.y += scale_speed.y * RGame.FRAMETIME_RATIO;
			brightness -= fade * RGame.FRAMETIME_ACTUAL;
			if ((fade > 0f && brightness <= 0f) || scale.x <= 0f || scale.y <= 0f)
			{
				alive = false;
				return;
			}
			SetColor();
		}

		private void SetColor()
		{
			color = HSBColor.ConvertToColor(hue, saturation, brightness);
			color.a = Mathf.Max(0f, Mathf.Min(1f, brightness));
		}
	}

	/// <summary>
	/// Fixed pool of MAX_PARTICLES reusable particles. When every slot is in use new particles
	/// are dropped; how many each effect asks for is already scaled to the graphics level by the
	/// callers (extra_gfx and EnemyManager.UpdateParticlesAmount).
	/// </summary>
	public class ParticleManager
	{
		public int MAX_PARTICLES = 1000;
		public int num_particles;
		public int next_particle;
		public Particle[] particle;
		public RGame game;

		public ParticleManager(RGame g)
		{
			game = g;
			particle = new Particle[MAX_PARTICLES];
			for (int i = 0; i < MAX_PARTICLES; i++)
			{
				particle[i] = new Particle();
			}
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_PARTICLES; i++)
			{
				particle[i].alive = false;
			}
			num_particles = 0;
			next_particle = 0;
		}

		public void Update()
		{
			for (int i = 0; i < MAX_PARTICLES; i++)
			{
				if (particle[i].alive)
				{
					particle[i].Update();
					if (!particle[i].alive)
						num_particles--;
				}
			}
		}

		/// <summary>
		/// Takes the first free slot from next_particle on, wrapping round; does nothing when the
		/// pool is full.
		/// </summary>
		private void CreateParticle(int tex, Vector2 pos, Vector2 dir, float spd, float acc, float rot, float rot_spd, Vector2 sc, Vector2 sc_spd, float h, float s, float b, float f)
		{
			if (num_particles >= MAX_PARTICLES)
				return;
			for (int n = 0; n < MAX_PARTICLES; n++)
			{
				int i = (next_particle + n) % MAX_PARTICLES;
				if (!particle[i].alive)
				{
					particle[i].Create(tex, pos, dir, spd, acc, rot, rot_spd, sc, sc_spd, h, s, b, f);
					num_particles++;
					next_particle = (i + 1) % MAX_PARTICLES;
					return;
				}
			}
		}

		/// <summary>
		/// A single particle: moves along dir, spins, grows by scale_speed and fades. The colour's
		/// hue is picked once between hue_min and hue_max.
		/// </summary>
		public void CreateParticlePulse(int tex_index, Vector2 pos, Vector2 dir, float speed, float accel, float rotation, float rotation_speed, Vector2 scale, Vector2 scale_speed, float hue_min, float hue_max, float saturation, float brightness, float fade)
		{
			CreateParticle(tex_index, pos, dir, speed, accel, rotation, rotation_speed, scale, scale_speed,
			               UnityEngine.Random.Range(hue_min, hue_max), saturation, brightness, fade);
		}

		/// <summary>
		/// count dots thrown out in random directions. Each gets its own speed, uniform shrink
		/// (between scale_speed_min and scale_speed_max on both axes) and fade from the ranges.
		/// </summary>
		public void CreateDotPulse(int tex_index, Vector2 pos, int count, float speed_min, float speed_max, float accel, Vector2 scale, float scale_speed_min, float scale_speed_max, float hue_min, float hue_max, float saturation, float brightness, float fade_min, float fade_max)
		{
			for (int i = 0; i < count; i++)
			{
				float angle = UnityEngine.Random.Range(0f, RGame.DEGREES_360);
				CreateParticle(tex_index, pos, game.AngleToVector(angle), UnityEngine.Random.Range(speed_min, speed_max), accel, angle, 0f,
				               scale, Vector2.one * UnityEngine.Random.Range(scale_speed_min, scale_speed_max),
				               UnityEngine.Random.Range(hue_min, hue_max), saturation, brightness, UnityEngine.Random.Range(fade_min, fade_max));
			}
		}

		/// <summary>
		/// As CreateDotPulse, but each dot's hue is its direction round the colour wheel, offset
		/// by rainbow_cycle.
		/// </summary>
		public void CreateRainbowDotPulse(int tex_index, Vector2 pos, int count, float speed_min, float speed_max, float accel, Vector2 scale, float scale_speed_min, float scale_speed_max, float rainbow_cycle, float saturation, float brightness, float fade_min, float fade_max)
		{
			for (int i = 0; i < count; i++)
			{
				float angle = UnityEngine.Random.Range(0f, RGame.DEGREES_360);
				CreateParticle(tex_index, pos, game.AngleToVector(angle), UnityEngine.Random.Range(speed_min, speed_max), accel, angle, 0f,
				               scale, Vector2.one * UnityEngine.Random.Range(scale_speed_min, scale_speed_max),
				               rainbow_cycle + angle / RGame.DEGREES_360, saturation, brightness, UnityEngine.Random.Range(fade_min, fade_max));
			}
		}

		/// <summary>
		/// count streaks flying out in random directions, each turned so its long (y) axis lies
		/// along its motion, e.g. a 3.5 by 50 half size shrinking by (0.04, 0.8) per frame.
		/// </summary>
		public void CreatePulseBurst(int tex_index, Vector2 pos, int count, float speed_min, float speed_max, float accel, Vector2 scale, Vector2 scale_speed, float hue_min, float hue_max, float saturation, float brightness, float fade_min, float fade_max)
		{
			for (int i = 0; i < count; i++)
			{
				float angle = UnityEngine.Random.Range(0f, RGame.DEGREES_360);
				CreateParticle(tex_index, pos, game.AngleToVector(angle), UnityEngine.Random.Range(speed_min, speed_max), accel, angle, 0f,
				               scale, scale_speed,
				               UnityEngine.Random.Range(hue_min, hue_max), saturation, brightness, UnityEngine.Random.Range(fade_min, fade_max));
			}
		}

		/// <summary>
		/// As CreatePulseBurst, but each streak's hue is its direction round the colour wheel,
		/// offset by rainbow_cycle.
		/// </summary>
		public void CreateRainbowBurst(int tex_index, Vector2 pos, int count, float speed_min, float speed_max, float accel, Vector2 scale, Vector2 scale_speed, float rainbow_cycle, float saturation, float brightness, float fade_min, float fade_max)
		{
			for (int i = 0; i < count; i++)
			{
				float angle = UnityEngine.Random.Range(0f, RGame.DEGREES_360);
				CreateParticle(tex_index, pos, game.AngleToVector(angle), UnityEngine.Random.Range(speed_min, speed_max), accel, angle, 0f,
				               scale, scale_speed,
				               rainbow_cycle + angle / RGame.DEGREES_360, saturation, brightness, UnityEngine.Random.Range(fade_min, fade_max));
			}
		}

		/// <summary>
		/// count streaks sprayed in a cone: direction rotation (an angle as for AngleToVector)
		/// plus or minus spread degrees, each starting up to jitter units from pos and turned
		/// along its motion. With zero speeds they stay put as a fan of bars.
		/// </summary>
		public void CreateParticleStreaks(int tex_index, Vector2 pos, float spread, float jitter, int count, float rotation, Vector2 scale, Vector2 scale_speed, float speed_min, float speed_max, float accel, float hue_min, float hue_max, float saturation, float brightness, float fade_min, float fade_max)
		{
			for (int i = 0; i < count; i++)
			{
				float angle = rotation + UnityEngine.Random.Range(-spread, spread) * RGame.DEGREES_1;
				Vector2 start = pos + game.RandomUnitVector() * UnityEngine.Random.Range(0f, jitter);
				CreateParticle(tex_index, start, game.AngleToVector(angle), UnityEngine.Random.Range(speed_min, speed_max), accel, angle, 0f,
				               scale, scale_speed,
				               UnityEngine.Random.Range(hue_min, hue_max), saturation, brightness, UnityEngine.Random.Range(fade_min, fade_max));
			}
		}

		/// <summary>
		/// A ring of count bars (the gradient sprite): each starts offset_min to offset_max units
		/// out from pos in a random direction, points and moves outward, and spins at
		/// rotation_speed radians per second.
		/// </summary>
		public void CreateGradientPulseOffset(int tex_index, Vector2 pos, int count, float offset_min, float offset_max, float speed_min, float speed_max, float accel, Vector2 scale, Vector2 scale_speed, float rotation_speed, float hue_min, float hue_max, float saturation, float brightness, float fade)
		{
			for (int i = 0; i < count; i++)
			{
				float angle = UnityEngine.Random.Range(0f, RGame.DEGREES_360);
				Vector2 dir = game.AngleToVector(angle);
				CreateParticle(tex_index, pos + dir * UnityEngine.Random.Range(offset_min, offset_max), dir, UnityEngine.Random.Range(speed_min, speed_max), accel, angle, rotation_speed,
				               scale, scale_speed,
				               UnityEngine.Random.Range(hue_min, hue_max), saturation, brightness, fade);
			}
		}
	}
}
