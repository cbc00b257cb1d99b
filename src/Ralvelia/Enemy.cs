using UnityEngine;

namespace Ralvelia{
	public class Enemy : EntityBase{
		
		public int enemy_num;
		
		public int texture_index;
		
		public float alpha;
		public float c_hue;
		public float c_saturation;
		public float c_value;
		public float c_spread = 0.05f;
		public float c_hue_offset;
		public Vector2 scale;
		public bool fade_in;
		public float flip_delay;
		
		public float flash; //used for projectile collisions when hurt
		
		public float pulse_offset;
		public float pulse_out;
		
		public bool spawn_effects;
		
		public bool sprite_flip;
		
		public float exp_modifier;
		
		public EnemyType type; //enum of different enemy types (possibly depleated later)
		public int score_value;
		public float hp; //enemy's hp
		public float refire; //max time before firing again
		public float fire_time; //time left before next fire point
		
		public int[] dest_col = new int[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11};
		//used by warp shooters to determine destinations when warping
		//in intial setup it is in order (for visual purposes)
		//once warp mode is initiated, it will be scrambled
		
		public int stage; //used by types having multiple states (ex: burner/megaburner changing directions)
		public bool flipped; //shield_ flip, 
		public bool flipping; //marker for flip in the process of visually occuring (a enemy will attack in one flip position and appear to be a different one during visual flipping)
		public float flip_counter; //counter used for block shooters to get them to hip (can't be done just by editing refire, bad things happen)
		public bool h_flip; //make an enemy visually flipped but not shoot in other direction (used for refire reflector side)
		public bool locked; //used for ufo's (they have their own movement type)
		
		public bool alternate = true; //just a pattern enemies can use
		
		public bool reflector; //marker for reflector side of enemy
		public bool shield; //wether reflector/shield side of the enemy can block eachother
		
		public int orb_count;
		
		public bool mega; //works in concert with super to use the rotation and alpha of the super enemy
		public bool super; //check to see if enemy fires auto-aim shots at players in perpendicular positions
		public float super_fade;
		
		//used by individual types with special needs
		public int row;
		public int column;
		
		public float antishield = 0.5f;
		
		//used by supervisors
		public float c_hue_pulse;
		public float c_offset;
		
		//used by spinners
		public float refire2;
		
		//used by burners
		public float beam_hit_pos;
		
		//used by x's
		public bool retaliate;
		
		//used for less abrupt shield_ use
		public int shield_alt;
		
		public Enemy(RGame g){
			game = g;
			alive = false;
		}
		
		public void Create(Vector2 p, int e_num, EnemyType t, int r, int c){
			
			enemy_num = e_num;
			entity_num = enemy_num;
			
			position = p;
			
			sprite_flip = false;	
			
			alpha = 0.0f;
			
			type = t;
				
			direction = Vector2.zero;
			movement = Vector2.zero;
			speed = 0.0f;
			
			fade_in = true;
		
			rotation = Mathf.PI;
			flash = 0.0f;
			
			// Each of the 12 columns gets its own phase, so pulses and hue shifts ripple across a
			// row. For column 6, pulse_offset = 6/12 * 2pi = pi.
			pulse_offset = (float)c / 12.0f * (Mathf.PI * 2.0f);
			// The 0.45 shift moves the hue wave's starting phase. Column 0 gets -0.45 * 2pi ≈
			// -2.83 rad.
			c_hue_offset = (((float)c / 12.0f) - 0.45f) * (Mathf.PI * 2.0f);
			pulse_out = 0.0f;
			
			scale.x = 0.3f;
			scale.y = 0.3f;
			
			max_speed = 9.0f;
			size = 27.0f;
			
			score_value = 100;
			fire_time = 0.0f;
			
			locked = true;
			
			flip_delay = 0.0f;
			flip_counter = 0.0f;
			flipped = false;
			h_flip = false;
			
			reflector = false;
			shield = false;
			
			flipping = false;
			
			super = false;
			mega = false;
			super_fade = 0.0f;
			
			orb_count = 1;
			
			exp_modifier = 1.0f;
			
			c_hue_pulse = 0.0f;
			
			c_hue = 0.0f;
			c_saturation = 0.8f;
			c_value = 0.8f;
			
			stage = 0;
			
			alive = true;
			
			spawn_effects = true;
			
			//location in the enemy grid
			row = r;
			column = c;
			
			//type based variables and intializations
			switch(type){
			case EnemyType.DRONE:
				texture_index = 29;
				scale.x = 25.0f;
				scale.y = 25.0f;
				c_hue = 0.925f;
				c_saturation = 0.8f;
				c_value = 0.8f;
				c_spread = 0.06f;
				refire = UnityEngine.Random.Range(50f, 250f);
				score_value = 150;
				hp = 40.0f;
				break;
			case EnemyType.BLASTER:
				texture_index = 27;
				scale.x = 26.0f;
				scale.y = 26.0f;
				c_hue = 0.05f;
				c_saturation = 0.75f;
				c_value = 0.8f;
				c_spread = 0.06f;
				refire = UnityEngine.Random.Range(50f, 200f);
				score_value = 200;
				hp = 75.0f;
				exp_modifier = 1.5f;
				break;
			case EnemyType.WARPER:
				texture_index = 45;
				scale.x = 25.0f;
				scale.y = 25.0f;
				c_hue = 0.85f;
				c_saturation = 0.65f;
				c_value = 1.0f;
				c_spread = 0.07f;
				refire = UnityEngine.Random.Range(50f, 350f);
				score_value = 300;
				hp = 70.0f;
				exp_modifier = 1.25f;
				break;
			case EnemyType.REFLECTOR:
				texture_index = 39;
				scale.x = 26.0f;
				scale.y = 26.0f;
				c_hue = 0.125f;
				c_saturation = 0.75f;
				c_value = 0.85f;
				c_spread = 0.04f;
				refire = 1.0f;
				score_value = 200;
				hp = 100.0f;
				reflector = true;
				shield = true;
				exp_modifier = 1.75f;
				break;
			case EnemyType.BURNER:
				texture_index = 28;
				scale.x = 26.0f;
				scale.y = 26.0f;
				c_hue = 0.075f;
				c_saturation = 0.75f;
				c_value = 0.85f;
				c_spread = 0.06f;
				hp = 60.0f;
				exp_modifier = 1.75f;
				score_value = 300;
				refire = UnityEngine.Random.Range(50f, 100f);
				fire_time = 1.0f;
				break;
			case EnemyType.MEGAREFLECTOR:
				texture_index = 34;
				scale.x = 50.0f;
				scale.y = 50.0f;
				size = 54.0f;
				c_hue = 0.1f;
				c_saturation = 0.7f;
				c_value = 0.8f;
				c_spread = 0.04f;
				refire = 1.0f;
				score_value = 2000;
				hp = 550.0f;
				reflector = true;
				shield = true;
				mega = true;
				exp_modifier = 1.75f;
				orb_count = 4;
				break;
			case EnemyType.MEGABURNER:
				texture_index = 32;
				scale.x = 50.0f;
				scale.y = 50.0f;
				size = 54.0f;
				c_hue = 0.975f;
				c_saturation = 0.75f;
				c_value = 0.85f;
				c_spread = 0.04f;
				mega = true;
				hp = 800.0f;
				exp_modifier = 1.5f;
				score_value = 1500;
				orb_count = 4;
				refire = UnityEngine.Random.Range(50f, 150f);
				fire_time = 1.0f;
				break;
			// refire is set twice in this case, so only the second Random.Range (50 to 100) takes
			// effect.
			case EnemyType.MEGADRONE:
				texture_index = 33;
				scale.x = 50.0f;
				scale.y = 50.0f;
				size = 54.0f;
				c_hue = 0.05f;
				c_saturation = 0.75f;
				c_value = 0.85f;
				c_spread = 0.04f;
				refire = UnityEngine.Random.Range(50f, 250f);
				exp_modifier = 1.5f;
				score_value = 1200;
				mega = true;
				hp = 750.0f;
				orb_count = 3;
				refire = UnityEngine.Random.Range(50f, 100f);
				break;
			case EnemyType.MEGASHIELD:
				texture_index = 35;
				scale.x = 50.0f;
				scale.y = 50.0f;
				size = 54.0f;
				c_hue = 0.275f;
				c_saturation = 0.75f;
				c_value = 0.75f;
				c_spread = 0.05f;
				mega = true;
				hp = 850.0f;
				score_value = 2000;
				exp_modifier = 1.25f;
				orb_count = 4;
				refire = 1.0f;
				break;
			case EnemyType.SUPERVISOR:
				texture_index = 42;
				scale.x = 25.0f;
				scale.y = 25.0f;
				c_hue = 0.275f;
				c_saturation = 0.75f;
				c_value = 0.8f;
				c_spread = 0.07f;
				hp = 70.0f;
				score_value = 300;
				exp_modifier = 2.0f;
				refire = 1.0f;
				break;
			case EnemyType.MINE:
				texture_index = 38;
				scale.x = 26.0f;
				scale.y = 26.0f;
				c_hue = 0.135f;
				c_saturation = 0.7f;
				c_value = 0.85f;
				c_spread = 0.04f;
				hp = 75.0f;
				score_value = 250;
				exp_modifier = 2.0f;
				break;
			case EnemyType.SPREAD:
				texture_index = 41;
				scale.x = 26.0f;
				scale.y = 26.0f;
				c_hue = 0.8f;
				c_saturation = 0.75f;
				c_value = 0.8f;
				c_spread = 0.04f;
				hp = 80.0f;
				score_value = 500;
				exp_modifier = 1.75f;
				refire = UnityEngine.Random.Range(50f, 300f);
				alternate = false;
				break;
			case EnemyType.SPRAY:
				texture_index = 40;
				scale.x = 26.0f;
				scale.y = 26.0f;
				c_hue = 0.035f;
				c_saturation = 0.7f;
				c_value = 0.85f;
				c_spread = 0.06f;
				hp = 110.0f;
				score_value = 200;
				exp_modifier = 1.5f;
				refire = 100.0f;
				alternate = false;
				break;
			case EnemyType.MEGAX:
				texture_index = 37;
				scale.x = 50.0f;
				scale.y = 50.0f;
				size = 54.0f;
				c_hue = 0.1f;
				c_saturation = 0.75f;
				c_value = 0.8f;
				c_spread = 0.04f;
				retaliate = false;
				refire = UnityEngine.Random.Range(20f, 40f);
				exp_modifier = 1.5f;
				score_value = 1500;
				mega = true;
				hp = 900.0f;
				orb_count = 3;
				break;
			case EnemyType.MEGABLOCKER:
				texture_index = 30;
				scale.x = 50.0f;
				scale.y = 50.0f;
				size = 54.0f;
				c_hue = 0.9f;
				c_saturation = 0.7f;
				c_value = 0.85f;
				c_spread = 0.04f;
				exp_modifier = 1.5f;
				score_value = 1200;
				mega = true;
				hp = 800.0f;
				orb_count = 3;
				refire = 1.0f;
				break;
			case EnemyType.MEGASPINNER:
				texture_index = 36;
				scale.x = 50.0f;
				scale.y = 50.0f;
				size = 54.0f;
				c_hue = 0.7f;
				c_saturation = 0.65f;
				c_value = 1.0f;
				c_spread = 0.04f;
				exp_modifier = 1.5f;
				score_value = 2500;
				mega = true;
				hp = 700.0f;
				orb_count = 4;
				refire = UnityEngine.Random.Range(20f, 40f);
				break;
			// refire and fire_time are each assigned more than once here, so the last assignments
			// set the real values: refire 25 to 50 and fire_time 6 to 12.
			case EnemyType.MEGABOMBER:
				texture_index = 31;
				scale.x = 50.0f;
				scale.y = 50.0f;
				size = 54.0f;
				c_hue = 0.0f;
				c_saturation = 0.8f;
				c_value = 0.9f;
				c_spread = 0.06f;
				refire = UnityEngine.Random.Range(50f, 80f);
				exp_modifier = 1.5f;
				score_value = 1500;
				mega = true;
				hp = 900.0f;
				orb_count = 3;
				fire_time = 0.0f;
				refire = UnityEngine.Random.Range(25f, 50f);
				fire_time = UnityEngine.Random.Range(6f, 12f);
				break;
			case EnemyType.UFO1:
				texture_index = 43;
				scale.x = 40.0f;
				scale.y = 40.0f;
				c_hue = 0.05f;
				c_saturation = 0.7f;
				c_value = 0.85f;
				c_spread = 0.05f;
				flipped = false;
				// UFO hp grows by 5 for each upgrade point held by player 0. With 4 points, UFO1
				// starts at 70 before the wave and world modifiers are applied.
				hp = 50f + 5.0f * game.player_manager.player[0].upgrade_points;
				score_value = 500;
				exp_modifier = 2.5f;
				orb_count = 0;
				size = 30.0f;
				locked = false;
				// A UFO spawned on the left moves right and one spawned on the right moves left.
				// In hyper mode its speed is multiplied by 1.4, so UFO1 moves at 9.8.
				if(position.x < RGame.SCREEN_CENTER.x){	
					movement.x = 7.0f * (!game.hyper_mode ? 1.0f : 1.4f);
					flipped = false;
				}
				else{
					movement.x = -7.0f * (!game.hyper_mode ? 1.0f : 1.4f);
					flipped = true;
				}
				refire = UnityEngine.Random.Range(10f, 20f);
				break;
			case EnemyType.UFO2:
				texture_index = 44;
				scale.x = 40.0f;
				scale.y = 40.0f;
				c_hue = 0.125f;
				c_saturation = 0.8f;
				c_value = 0.85f;
				c_spread = 0.04f;
				flipped = false;
				hp = 75f + 5.0f * game.player_manager.player[0].upgrade_points;
				score_value = 500;
				exp_modifier = 2.5f;
				orb_count = 0;
				size = 30.0f;
				locked = false;
				// UFO2 sets flipped the opposite way to UFO1 for the same side of the screen.
				// MaybeFire uses flipped to choose which side UFO2 fires from.
				if(position.x < RGame.SCREEN_CENTER.x){	
					movement.x = 6.0f * (!game.hyper_mode ? 1.0f : 1.4f);
					flipped = true;
				}
				else{
					movement.x = -6.0f * (!game.hyper_mode ? 1.0f : 1.4f);
					flipped = false;
				}
				refire = UnityEngine.Random.Range(10f, 20f);
				break;
			}
			
			
			UpdateColor();
				
			//add this enemy to the relevant slot in the grid
			if(type != EnemyType.UFO1 && type != EnemyType.UFO2){
				// row_enemy stores enemy_num, which is this enemy's index in enemy_manager.enemy.
				// WarpReact reads it back the same way. UFOs stay out of the grid because they
				// move freely.
				game.row_manager.row_enemy[row, column] = enemy_num;
				// A mega covers a 2x2 block whose top-left cell is (row, column). The caller must
				// leave room for row+1 and column+1 inside the grid. Destroy clears only the (row,
				// column) cell.
				if(mega){
					game.row_manager.row_enemy[row + 1, column] = enemy_num;
					game.row_manager.row_enemy[row + 1, column + 1] = enemy_num;
					game.row_manager.row_enemy[row, column + 1] = enemy_num;
				}
			}
			//adjust stats
			if(game.FinalWave()){
				hp *= 1.2f;
			}
			
			hp *= game.GetEnemyHPWorldMod();
			
			if(spawn_effects){
				if(mega){
					// A mega sits 29 units down and right of its top-left cell, which centres it
					// on the 2x2 block. Update applies the same offset every frame while the enemy
					// is locked.
					position += Vector2.one * 29;
					// The sound_* counters allow one cue of each kind per counting period, so a
					// wave spawning many enemies plays only a single spawn sound.
					if(game.sound_mega_spawn < 1){
						game.sound_mega_spawn++;
						
						game.audio.PlayCue(14, position);
					}
				}
				else if(type == EnemyType.UFO1 || type == EnemyType.UFO2){
					game.audio.PlayCue(15, position);
				}
				else if(game.sound_spawn < 1){
					game.sound_spawn++;
					
					game.audio.PlayCue(14, position);
				}
			}
		}
		
		
		public void UpdateColor(){
			
			// The phase is wrapped at 2pi so the float does not grow without limit over a long
			// session.
			c_hue_pulse = (c_hue_pulse + RGame.FRAMETIME_ACTUAL * 2.0f) % (Mathf.PI * 2.0f);
			// c_offset stays within ±c_spread. For example, with c_spread 0.06 the hue swings by
			// at most 0.06 either way.
			c_offset = Mathf.Sin(c_hue_pulse + c_hue_offset) * c_spread;
			
		}
		
		/// <summary>
		/// Guarded by alive, so a second call does nothing and num_enemies is decremented only
		/// once. With quick = true the kill is silent: it gives no score, orbs or achievements, and
		/// plays only a small shared effect.
		/// </summary>
		public void Destroy(bool quick){
			if(alive){
				alive = false;
				game.enemy_manager.num_enemies--;
				// UFOs can be in no grid slot, so negative row or column values skip clearing the
				// grid.
				if(row > -1 && column > -1){
					game.row_manager.row_enemy[row, column] = -1;
				}
				if(!quick){
					
					game.achievements.AchieveAdd(RGame.ACHIEVE_500_ENEMY_KILLS);
					game.achievements.AchieveVariety(RGame.ACHIEVE_ENEMY_VARIETY_PACK, (int)type);
					
					if(game.time_bomb > 0.0f){
						game.ach_slowdown_kills++;
						game.achievements.AchieveMax(RGame.ACHIEVE_50_ENEMY_KILLS_NO_WARP, game.ach_slowdown_kills);
					}
					
					if(type == EnemyType.UFO1 || type == EnemyType.UFO2){
						
						game.audio.PlayCue(10, position);
						
					}
					else if(type == EnemyType.SUPERVISOR){
						
						game.audio.PlayCue(7, position);
						
					}
					else if(type == EnemyType.MINE){
						
						game.audio.PlayCue(5, position);
						
					}
					else if(type == EnemyType.MEGASHIELD){
						
						game.audio.PlayCue(8, position);
						
					}
					else if(type == EnemyType.MEGABLOCKER){
						
						game.audio.PlayCue(4, position);
						
					}
					else if(mega){
						
						game.audio.PlayCue(6, position);
						
					}
					else{
						
						game.audio.PlayCue(3, position);
						
					}
					
					// Score doubles once unlock_complete[RGame.UNLOCK_ENEMY_GEM_BOOST] is set. For example, a
					// BLASTER is then worth 400 instead of 200.
					game.AddScore(score_value * (!game.unlocks.unlock_complete[RGame.UNLOCK_ENEMY_GEM_BOOST] ? 1 : 2));
					
					// A single orb drops at the centre. Two or more are spaced evenly on a ring of
					// radius 10 starting at a random angle: four orbs sit 90 degrees apart. An
					// orb_count of 0, as on UFOs, drops none.
					if(orb_count == 1){
						game.item_manager.CreateItem(position, ItemType.ORB, -1, -1);
					}
					else if(orb_count > 1){
						Vector2 offset = Vector2.zero;
						float offset_angle = Random.Range(0.0f, Mathf.PI * 2.0f);
						for(int i = 0; i < orb_count; i++){
							offset = 10.0f * game.AngleToVector(offset_angle + i * (Mathf.PI * 2.0f / orb_count));
							
							game.item_manager.CreateItem(position + offset, ItemType.ORB, -1, -1);
						}
					}
					
					Vector2 p_scale = scale;
					p_scale.x *= 1.6f;
					p_scale.y *= 0.4f;
					Vector2 p_scale_speed = Vector2.right * 1.6f + Vector2.up * 0.4f;
					
					//which particles to create, thsi checks for megas which create many more particles than normal enemies
					//orange explosion, these particles last a bit longer and spread out around the enemy's position
					game.particle_manager.CreateParticlePulse(6, 
															position, 
															Vector2.zero, 
															0.0f, 
															0.0f, 
															0.0f, 
															0.0f, 
															p_scale, 
															p_scale_speed, 
															(c_hue - 0.1f), 
															(c_hue + 0.1f), 
															0.7f,
															1.2f,
															1.3f);
					
					//enemy explosion in the center
					game.particle_manager.CreateParticlePulse(texture_index, 
															position, 
															Vector2.zero, 
															0.0f, 
															0.0f, 
															rotation, 
															0.0f, 
															scale * (!mega ? 1.26f : 1.13f), 
															Vector2.one * 0.1f, 
															(c_hue - 0.1f), 
															(c_hue + 0.1f), 
															1.0f,
															0.3f * alpha + 0.3f,
															1.5f);
					
					//only give megas extra explosion effects, they are of the rare "in trouble" variety
					if(mega){
						//edge particles
						Vector2 p_speed = (Vector2.right * 3.5f) + (Vector2.up * 50.0f);
						Vector2 p_speed_scale = Vector2.right * -0.04f + Vector2.up * -0.8f;
						
						if(game.rainbow_explode){
							
							game.particle_manager.CreateRainbowBurst(21, 
																	position, 
																	EnemyManager.EXP_PARTICLES3, 
																	7.5f,
																	8.5f,
																	0.009f,
																	p_speed,
																	p_speed_scale,
																	game.NextRainbowCycle(), 
																	0.8f, 
																	1.0f,
																	0.2f,
																	0.25f);
							//this is an extremly fast moving set of particles, extremely fast rainbow cycling
							game.particle_manager.CreateRainbowBurst(23, 
																	position, 
																	EnemyManager.EXP_PARTICLES2, 
																	3.0f, 
																	4.5f, 
																	0.0065f, 
																	p_speed, 
																	p_speed_scale * 0.6f,
																	game.NextRainbowCycle(), 
																	0.9f, 
																	1.0f,
																	0.2f,
																	0.25f);
							
							//megas show extra trippy starburst particle on higher gfx settings
							if(game.extra_gfx > 0){
								game.particle_manager.CreateRainbowDotPulse(4, 
																			position, 
																			EnemyManager.EXT_PARTICLES2, 
																			0.1f, 
																			2.5f, 
																			0.002f, 
																			Vector2.one * 7.0f, 
																			-0.035f, 
																			-0.05f,
																			game.NextRainbowCycle(), 
																			0.8f, 
																			1.0f,
																			0.2f,
																			0.25f);
							}
						}
						else{
							//edge particles
							game.particle_manager.CreatePulseBurst(21, 
																	position, 
																	EnemyManager.EXP_PARTICLES3, 
																	7.5f,
																	8.5f,
																	0.009f,
																	p_speed,
																	p_speed_scale, 
																	c_hue - 0.1f, 
																	c_hue + 0.1f, 
																	0.8f, 
																	1.0f,
																	0.2f,
																	0.25f);
							//this is an extremly fast moving set of particles that fade out very quickly
							game.particle_manager.CreatePulseBurst(23, 
																	position, 
																	EnemyManager.EXP_PARTICLES2, 
																	3.0f, 
																	4.5f, 
																	0.0065f, 
																	p_speed, 
																	p_speed_scale * 0.6f, 
																	c_hue - 0.1f, 
																	c_hue + 0.1f, 
																	0.9f, 
																	1.0f,
																	0.2f,
																	0.25f);
							
							//megas show extra trippy starburst particle on higher gfx settings
							if(game.extra_gfx > 0){
								game.particle_manager.CreateDotPulse(4, 
																	position, 
																	EnemyManager.EXT_PARTICLES2, 
																	0.1f, 
																	2.5f, 
																	0.002f, 
																	Vector2.one * 7.0f, 
																	-0.035f, 
																	-0.05f, 
																	c_hue - 0.1f, 
																	c_hue + 0.1f, 
																	0.8f, 
																	1.0f,
																	0.2f,
																	0.25f);
							}
						}
						//orange ring pulse	
						game.particle_manager.CreateParticlePulse(50, 
																position, 
																Vector2.zero, 
																0.0f, 
																0.0f, 
																0.0f, 
																0.0f, 
																scale * 0.6f, 
																Vector2.one * 0.4f, 
																(c_hue - 0.1f), 
																(c_hue + 0.1f), 
																0.85f,
																1.1f,
																1.15f);
						
						//orange ring pulse
						game.particle_manager.CreateParticlePulse(50, 
																position, 
																Vector2.zero, 
																0.0f, 
																0.0f, 
																0.0f, 
																-0.0f, 
																scale * 0.7f, 
																Vector2.one * 0.8f, 
																(c_hue - 0.1f), 
																(c_hue + 0.1f), 
																0.85f,
																1.2f,
																1.2f);
						
						//orange ring pulse
						game.particle_manager.CreateParticlePulse(50, 
																position, 
																Vector2.zero, 
																0.0f, 
																0.0f, 
																0.0f, 
																0.0f, 
																scale * 0.8f, 
																Vector2.one * 1.2f, 
																(c_hue - 0.1f), 
																(c_hue + 0.1f), 
																0.8f,
																1.3f,
																1.25f);
						
						//orange ring pulse
						if(!game.slow_frametime){
							game.particle_manager.CreateParticlePulse(50, 
																	position, 
																	Vector2.zero, 
																	0.0f, 
																	0.0f, 
																	0.0f, 
																	0.0f, 
																	scale * 0.9f, 
																	Vector2.one * 1.6f, 
																	(c_hue - 0.1f), 
																	(c_hue + 0.1f), 
																	0.75f,
																	1.4f,
																	1.3f);
						}
							
						
						//linear starburst to spiral orange particles outwards
						if(game.extra_gfx > 1){
							game.particle_manager.CreateParticleStreaks(21, 
																		position, 							
																		20.0f, 
																		20.0f, 
																		EnemyManager.EXP_PARTICLES1,
																		Mathf.PI * 0.5f,															
																		p_speed,
																		p_speed_scale * 0.8f,															
																		3.0f,
																		15.0f,
																		0.015f,
																		c_hue - 0.1f, 
																		c_hue + 0.1f, 
																		0.8f, 
																		0.9f,
																		0.2f,
																		0.25f);
							game.particle_manager.CreateParticleStreaks(21, 
																		position, 							
																		20.0f, 
																		20.0f, 
																		EnemyManager.EXP_PARTICLES1,
																		Mathf.PI * 1.5f,															
																		p_speed,
																		p_speed_scale * 0.8f,															
																		3.0f,
																		15.0f,
																		0.015f,
																		c_hue - 0.1f, 
																		c_hue + 0.1f, 
																		0.8f, 
																		0.9f,
																		0.2f,
																		0.25f);
							//small orange ring pulser
							game.particle_manager.CreateParticlePulse(48, 
																	position, 
																	Vector2.zero, 
																	0.0f, 
																	0.0f, 
																	0.0f, 
																	0.0f, 
																	scale * 1.2f, 
																	Vector2.one * 0.5f, 
																	(c_hue - 0.1f), 
																	(c_hue + 0.1f), 
																	0.8f,
																	0.45f,
																	0.35f);
						}
						game.camera.PlayShake(CameraShakeType.ENEMY_DESTROY, 1.0f, false);
					}
					else{
						//edge particles
						Vector2 p_speed = (Vector2.right * 3.0f) + (Vector2.up * 50.0f);
						Vector2 p_speed_scale = Vector2.right * -0.04f + Vector2.up * -1.0f;
						
						if(game.rainbow_explode){
							//edge particles
							game.particle_manager.CreateRainbowBurst(23, 
																	position, 
																	EnemyManager.EXP_PARTICLES1, 
																	2.5f, 
																	5.0f, 
																	0.006f,
																	p_speed,
																	p_speed_scale * 0.6f,
																	game.NextRainbowCycle(), 
																	0.9f, 
																	0.8f,
																	0.2f,
																	0.25f);
						}
						else{
							//edge particles
							game.particle_manager.CreatePulseBurst(23, 
																	position, 
																	EnemyManager.EXP_PARTICLES1, 
																	2.5f, 
																	5.0f, 
																	0.006f,
																	p_speed,
																	p_speed_scale * 0.6f, 
																	c_hue - 0.1f, 
																	c_hue + 0.1f, 
																	0.9f, 
																	0.8f,
																	0.2f,
																	0.25f);
						}
						
						//orange ring pulser
						game.particle_manager.CreateParticlePulse(49, 
																position, 
																Vector2.zero, 
																0.0f, 
																0.0f, 
																0.0f, 
																0.0f, 
																p_scale * 0.9f, 
																p_scale_speed, 
																c_hue - 0.1f, 
																c_hue + 0.1f, 
																0.8f, 
																1.1f, 
																1.2f);
						
						// Optional particle layers are skipped when slow_frametime is set, and
						// extra_gfx decides which higher-detail layers are drawn.
						if(!game.slow_frametime){
						
							if(game.rainbow_explode){
								//edge particles
								game.particle_manager.CreateRainbowBurst(23, 
																		position, 
																		EnemyManager.EXP_PARTICLES2, 
																		6.0f, 
																		6.5f, 
																		0.007f, 
																		p_speed, 
																		p_speed_scale,
																		game.NextRainbowCycle(), 
																		0.8f, 
																		0.8f,
																		0.2f,
																		0.25f);
								if(game.extra_gfx > 0){
									//starburst in the center
									game.particle_manager.CreateRainbowDotPulse(4, 
																				position, 
																				EnemyManager.EXT_PARTICLES1, 
																				0.5f, 
																				2.0f, 
																				0.005f, 
																				Vector2.one * 7.0f, 
																				-0.04f, 
																				-0.06f,
																				game.NextRainbowCycle(), 
																				0.9f,
																				0.8f,
																				0.25f,
																				0.35f);
								}
							}
							else{
								//edge particles
								game.particle_manager.CreatePulseBurst(23, 
																		position, 
																		EnemyManager.EXP_PARTICLES2, 
																		6.0f, 
																		6.5f, 
																		0.007f, 
																		p_speed, 
																		p_speed_scale, 
																		c_hue - 0.1f, 
																		c_hue + 0.1f, 
																		0.8f, 
																		0.8f,
																		0.2f,
																		0.25f);
								if(game.extra_gfx > 0){
									//starburst in the center
									game.particle_manager.CreateDotPulse(4, 
																			position, 
																			EnemyManager.EXT_PARTICLES1, 
																			0.5f, 
																			2.0f, 
																			0.005f, 
																			Vector2.one * 7.0f, 
																			-0.04f, 
																			-0.06f, 
																			c_hue - 0.1f, 
																			c_hue + 0.1f, 
																			0.7f, 
																			1.0f,
																			0.2f,
																			0.3f);
								}
							}
							
							//orange ring pulser
							game.particle_manager.CreateParticlePulse(49, 
																	position, 
																	Vector2.zero, 
																	0.0f, 
																	0.0f, 
																	0.0f, 
																	0.0f, 
																	p_scale * 1.2f, 
																	p_scale_speed * 1.5f, 
																	c_hue - 0.1f, 
																	c_hue + 0.1f, 
																	0.85f, 
																	1.0f, 
																	1.0f);
						}
						//linear starburst to spiral orange particles outwards
						if(game.extra_gfx > 1){
							game.particle_manager.CreateParticleStreaks(21, 
																		position, 							
																		20.0f, 
																		10.0f, 
																		EnemyManager.EXP_PARTICLES1/2,
																		Mathf.PI * 0.5f,															
																		p_speed,
																		p_speed_scale,															
																		3.0f,
																		10.0f,
																		0.015f,
																		c_hue - 0.1f, 
																		c_hue + 0.1f, 
																		0.8f, 
																		0.9f,
																		0.2f,
																		0.25f);
							game.particle_manager.CreateParticleStreaks(21, 
																		position, 							
																		20.0f, 
																		10.0f, 
																		EnemyManager.EXP_PARTICLES1/2,
																		Mathf.PI * 1.5f,															
																		p_speed,
																		p_speed_scale,															
																		3.0f,
																		10.0f,
																		0.015f,
																		c_hue - 0.1f, 
																		c_hue + 0.1f, 
																		0.8f, 
																		0.9f,
																		0.2f,
																		0.25f);
							//small orange ring pulser
							game.particle_manager.CreateParticlePulse(48, 
																	position, 
																	Vector2.zero, 
																	0.0f, 
																	0.0f, 
																	0.0f, 
																	0.0f, 
																	scale * 1.2f, 
																	Vector2.one * 0.5f, 
																	(c_hue - 0.1f), 
																	(c_hue + 0.1f), 
																	0.8f,
																	0.35f,
																	0.3f);
						}
					}
					
					if(type == EnemyType.MINE){
						//mines generate a star pattern of particles when destroyed, this tells you which way not to go when they explode
						float rand = Random.Range(0.0f, Mathf.PI * 0.25f);
						// alternate holds the side of the killing hit, copied from flip_attack in
						// ApplyDamage. The star of projectiles is rotated by a quarter turn toward
						// that side. A lower difficulty adds pi/16 per step below 3.
						if(!alternate){
							//pulling the rotation toward the players markes the pattern in the same direction as the mines rotation
							rand += Mathf.PI * 0.5f + (3.0f - game.difficulty) * Mathf.PI * 0.25f * 0.25f;
						}
						else{
							rand -= Mathf.PI * 0.5f - (3.0f - game.difficulty) * Mathf.PI * 0.25f * 0.25f;
						}
						// The number of projectiles is 4 + difficulty, each pi/8 apart. At
						// difficulty 2 that gives 6 shots spread over 5pi/8.
						for(int i = 0; i < 4 + game.difficulty; i++){
							game.projectile_manager.CreateEnemyProjectile(position, rand + i * (Mathf.PI * 0.25f * 0.5f), true, 3.5f, c_hue, c_spread, c_saturation, -0.05f);
						}
					}
					if(type == EnemyType.MEGABLOCKER){
						//capitalize on these points with blocker megas, they lose track of the rotation very quickly so the pattern gets lost in the shuffle
						float rand = Random.Range(0.0f, Mathf.PI * 0.25f);
						if(!alternate){
							rand += Mathf.PI * 0.5f + (3.0f - game.difficulty) * Mathf.PI * 0.25f * 0.25f;
						}
						else{
							rand -= Mathf.PI * 0.5f - (3.0f - game.difficulty) * Mathf.PI * 0.25f * 0.25f;
						}
						for(int i = 0; i < 4 + game.difficulty; i++){
							game.projectile_manager.CreateEnemyProjectile(position, rand + i * (Mathf.PI * 0.25f * 0.5f) + Random.Range(-0.2f, 0.2f), true, 3.0f, c_hue, c_spread, c_saturation, -0.05f);
							game.projectile_manager.CreateEnemyProjectile(position, rand + i * (Mathf.PI * 0.25f * 0.5f) + Random.Range(-0.2f, 0.2f), true, 5.0f, c_hue, c_spread, c_saturation, -0.1f);
						}
					}
					else if(type == EnemyType.UFO1 || type == EnemyType.UFO2){
						//when ufos are destroyed on the player's side
						if(game.InPlayerArea(position.x)){
							game.spawn_manager.ufo_spawn_wave = true;
							//spawn extra powerups when ufos are destroyed if there are none already
							if(game.item_manager.CurrentPowerups() == 0){
								game.SpawnRandomPowerup(position);
							}
						}
					}
				}
				else{
					
					if(game.sound_small_explode < 1){
						game.sound_small_explode++;
						game.audio.PlayCue(9, position);
					}
					
					Vector2 p_scale = scale;
					p_scale.x *= 1.6f;
					p_scale.y *= 0.4f;
					Vector2 p_scale_speed = Vector2.right * 1.6f + Vector2.up * 0.4f;
					
					//which particles to create, thsi checks for megas which create many more particles than normal enemies
					//orange explosion, these particles last a bit longer and spread out around the enemy's position
					game.particle_manager.CreateParticlePulse(6, 
															position, 
															Vector2.zero, 
															0.0f, 
															0.0f, 
															0.0f, 
															0.0f, 
															p_scale, 
															p_scale_speed, 
															(c_hue - 0.1f), 
															(c_hue + 0.1f), 
															0.7f,
															1.2f,
															1.3f);
					
					//enemy explosion in the center
					game.particle_manager.CreateParticlePulse(texture_index, 
															position, 
															Vector2.zero, 
															0.0f, 
															0.0f, 
															rotation, 
															0.0f, 
															scale * (!mega ? 1.26f : 1.13f), 
															Vector2.one * 0.1f, 
															(c_hue - 0.1f), 
															(c_hue + 0.1f), 
															1.0f,
															0.3f * alpha + 0.3f,
															1.5f);
					
					//only give megas extra explosion effects, they are of the rare "in trouble" variety
					if(mega){
						//orange ring pulse	
						game.particle_manager.CreateParticlePulse(50, 
																position, 
																Vector2.zero, 
																0.0f, 
																0.0f, 
																0.0f, 
																0.0f, 
																scale * 0.6f, 
																Vector2.one * 0.4f, 
																(c_hue - 0.1f), 
																(c_hue + 0.1f), 
																0.85f,
																1.1f,
																1.15f);
						
						//orange ring pulse
						game.particle_manager.CreateParticlePulse(50, 
																position, 
																Vector2.zero, 
																0.0f, 
																0.0f, 
																0.0f, 
																-0.0f, 
																scale * 0.7f, 
																Vector2.one * 0.8f, 
																(c_hue - 0.1f), 
																(c_hue + 0.1f), 
																0.85f,
																1.2f,
																1.2f);
						
						//orange ring pulse
						game.particle_manager.CreateParticlePulse(50, 
																position, 
																Vector2.zero, 
																0.0f, 
																0.0f, 
																0.0f, 
																0.0f, 
																scale * 0.8f, 
																Vector2.one * 1.2f, 
																(c_hue - 0.1f), 
																(c_hue + 0.1f), 
																0.8f,
																1.3f,
																1.25f);
						
						//orange ring pulse
						game.particle_manager.CreateParticlePulse(50, 
																position, 
																Vector2.zero, 
																0.0f, 
																0.0f, 
																0.0f, 
																0.0f, 
																scale * 0.9f, 
																Vector2.one * 1.6f, 
																(c_hue - 0.1f), 
																(c_hue + 0.1f), 
																0.75f,
																1.4f,
																1.3f);
							
							
						game.camera.PlayShake(CameraShakeType.ENEMY_DESTROY, 1.0f, false);
					}
					else{
						//orange ring pulser
						game.particle_manager.CreateParticlePulse(49, 
																position, 
																Vector2.zero, 
																0.0f, 
																0.0f, 
																0.0f, 
																0.0f, 
																p_scale * 0.9f, 
																p_scale_speed, 
																c_hue - 0.1f, 
																c_hue + 0.1f, 
																0.8f, 
																1.1f, 
																1.2f);
							
						//orange ring pulser
						game.particle_manager.CreateParticlePulse(49, 
																position, 
																Vector2.zero, 
																0.0f, 
																0.0f, 
																0.0f, 
																0.0f, 
																p_scale * 1.2f, 
																p_scale_speed * 1.5f, 
																c_hue - 0.1f, 
																c_hue + 0.1f, 
																0.85f, 
																1.0f, 
																1.0f);
						
					}
				}
			}
		}
		
		
		//movement, firing, flip counters, pulsing, and spawn fade-in
		public void Update(){
			//fade in on entry
			if(fade_in && alpha < 1.0f){
				// Both fades take about 17 frames at 0.06 per frame. While a flip is in progress
				// the rate doubles, so the enemy disappears and returns twice as fast.
				alpha = Mathf.Min(alpha + (!flipping ? 0.06f : 0.12f) * RGame.FRAMETIME_RATIO, 1.0f);
			}
			//Fade out on flip (also from alpha 0, when the flip came before the fade-in)
			else if(!fade_in){
				//flip
				if(flip_delay <= 0.0f){
					alpha = Mathf.Max(alpha - (!flipping ? 0.06f : 0.12f) * RGame.FRAMETIME_RATIO, 0.0f);
					if(alpha <= 0.0f){
						fade_in = true;
						//if this is a flipping enemy (block), then the flip takes effect when fully faded out
						if(flipping){
							flipped = !flipped;
							flipping = false;
							
							//get the burner fire up if it flips
							if(type == EnemyType.MEGABURNER){
								// After a flip, a MEGABURNER waits at least 30 refire units before
								// its beam comes back on.
								if(refire < 30){
									refire = 30.0f;
								}
							}
						}
					}
				}
				//another way of flipping. the enemy takes a moment to realize it has to flip, this is given when the delay is started.
				else if(flip_delay > 0.0f){
					flip_delay = Mathf.Max(flip_delay - RGame.FRAMETIME_ACTUAL, 0.0f);
					if(flip_delay <= 0.0f && game.sound_flip < 1){
						game.sound_flip++;
						game.audio.PlayCue(11, position);
					}
				}
			}
			
			//position calculations, you can turn off grid locking but I don't advise it, takes away from the special gametype the arena provides and makes for choppy movement
			if(locked){
				position = game.row_manager.CalculatePosition(row, column);
				if(mega){
					position += Vector2.one * 29;
				}
			}
			else{
				MaybeMove();
			}
			
			//firing
			if(alpha > 0.99f){
				MaybeFire();
			}
			
			pulse_out = 0.5f + 0.5f * Mathf.Sin(game.pulse + pulse_offset);
			
			flash = Mathf.Max(flash - RGame.FRAMETIME_ACTUAL * 1.5f, 0.0f);
			UpdateColor();
			
			//the angle determines which way the "cannons" face, which they toggled between. 
			//always flipped just to get the little feet on top rather then the bottom
			//itll look weird either way since you never see the cannon when it isnt flipped then the client just gets the feet facing away from them, and the cannon facing toward it, no matter what happens
			//pi is up and 0 is down
			if(type != EnemyType.MEGASPINNER){
				if(flipped){
					rotation = 0.0f;
				}
				else{
					rotation = Mathf.PI;
				}
			}
			else{
				rotation = (rotation + 0.002f * game.row_manager.accelerator * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2.0f);
			}
			
			//fade super turn off
			if(super && type != EnemyType.SUPERVISOR){
				// super_fade changes by a fixed amount per frame, not scaled by frame time. It
				// takes about 13 frames to fade in and about 17 to fade out.
				super_fade = Mathf.Min(1.0f, super_fade + 0.08f);
			}
			else{
				super_fade = Mathf.Max(0.0f, super_fade - 0.06f);
			}
		}
		//this is a stand-alone update because its harder to suspend by itself within the update loop while enemy fade-outs should be suspended
		public void MaybeFire(){
			//locked enemies are in the grid
			if(locked){
				refire = Mathf.Max(0.0f, refire - 1.0f * 
											game.row_manager.accelerator * 
											(!game.hyper_mode ? 1.0f : 1.2f) * 
											RGame.FRAMETIME_RATIO);
			}
			//unlocked are UFOs that arent using grid
			else{
				//dont allow the accelerator to cause a huge amount of unfair fire with this one
				refire = Mathf.Max(0.0f, refire - 1.0f * 
											Mathf.Min(1.0f, game.row_manager.accelerator) * 
											RGame.FRAMETIME_RATIO);
			}
			// Once refire reaches 0 the enemy fires and sets a new refire. Types that set no new
			// refire here (MEGABLOCKER, MEGAX with no retaliate) stay at 0 and run their case on
			// every frame.
			if(refire <= 0.0f)
			{
				switch(type){
				case EnemyType.MEGADRONE:
					Vector2 cannon = Vector2.up * (!flipped ? 45.0f : -45.0f);
					game.projectile_manager.CreateEnemyProjectile(position + cannon, rotation, false, 4.75f, c_hue, c_spread, c_saturation, 0.1f);
					game.projectile_manager.CreateEnemyProjectile(position + cannon, rotation + 0.22f, false, 4.75f, c_hue, c_spread, c_saturation, 0.1f);
					game.projectile_manager.CreateEnemyProjectile(position + cannon, rotation - 0.22f, false, 4.75f, c_hue, c_spread, c_saturation, 0.1f);
					refire = Random.Range(80f, 100f);
					break;
				case EnemyType.MEGABOMBER:
					cannon = Vector2.up * (!flipped ? 15.0f : -15.0f);
					game.projectile_manager.CreateEnemyProjectile(position + cannon, rotation + Random.Range(-Mathf.PI * 0.25f, Mathf.PI * 0.25f), false, 3.5f, c_hue, c_spread, c_saturation, 0.1f);
					refire = Random.Range(15f, 20f);
					// Each shot in a MEGABOMBER volley counts fire_time down by 1. When it runs
					// out, the next volley gets 15 to 20 shots after a long pause of 90 to 150.
					fire_time = Mathf.Max(0.0f, fire_time - 1.0f);
					if(fire_time <= 0.0f){
						fire_time = Random.Range(15f, 20f);
						refire = Random.Range(90f, 150f);
					}
					break;
				case EnemyType.DRONE:
					cannon = Vector2.up * (!flipped ? 20.0f : -20.0f);
					game.projectile_manager.CreateEnemyProjectile(position + cannon, rotation, false, 4.5f, c_hue, c_spread, c_saturation, -0.1f);
					refire = Random.Range(200f, 350f);
					break;
				case EnemyType.BLASTER:
					cannon = Vector2.up * (!flipped ? 20.0f : -20.0f);
					float angle = (!flipped ? 0.04f : -0.04f);
					game.projectile_manager.CreateEnemyProjectile(position + cannon + Vector2.right * 10.0f, rotation - angle, false, 4.0f, c_hue, c_spread, c_saturation, 0.05f);
					game.projectile_manager.CreateEnemyProjectile(position + cannon - Vector2.right * 10.0f, rotation + angle, false, 4.0f, c_hue, c_spread, c_saturation, 0.05f);
					refire = Random.Range(80f, 120f);
					break;
				case EnemyType.WARPER:
					cannon = Vector2.up * 15.0f;
					game.projectile_manager.CreateEnemyProjectile(position + cannon, rotation, false, 4.0f, c_hue + 0.1f, c_spread, c_saturation - 0.1f, 0.1f);
					game.projectile_manager.CreateEnemyProjectile(position - cannon, rotation + Mathf.PI, false, 4.0f, c_hue + 0.1f, c_spread, c_saturation - 0.1f, 0.1f);
					refire = Random.Range(300f, 450f);
					break;
				case EnemyType.MEGASPINNER:
					if(alternate){
						cannon = game.AngleToVector(rotation) * 50.0f;
						game.projectile_manager.CreateEnemyProjectile(position + cannon, rotation, false, 6.0f, c_hue, c_spread, c_saturation, 0.12f);
					}
					else{
						cannon = game.AngleToVector(rotation) * -50.0f;
						game.projectile_manager.CreateEnemyProjectile(position + cannon, rotation + Mathf.PI, false, 6.0f, c_hue, c_spread, c_saturation, 0.12f);
					}
					alternate = !alternate;
					refire = Random.Range(15f, 20f);
					break;
				case EnemyType.SPREAD:
					if(ClosestPlayerUp()){
						for(int n = 0; n < 4; n++){
							game.projectile_manager.CreateEnemyProjectile(position + Vector2.up * 10.0f, rotation + ((1.5f - n) * 0.12f), false, 4.75f, c_hue, c_spread, c_saturation, 0.1f);
						}
					}
					else{
						for(int n = 0; n < 4; n++){
							game.projectile_manager.CreateEnemyProjectile(position - Vector2.up * 10.0f, rotation + Mathf.PI + ((1.5f - n) * 0.12f), false, 4.75f, c_hue, c_spread, c_saturation, 0.1f);
						}
					}
					// SPREAD fires in pairs: a quick follow-up 20 to 30 units later, then a long
					// pause of 325 to 450 before the next pair.
					if(alternate){
						refire = Random.Range(325f, 450f);
					}
					else{
						refire = Random.Range(20f, 30f);
					}
					alternate = !alternate;
					break;
				case EnemyType.MEGAX:
					// MEGAX fires only after a non-fatal hit sets retaliate. It then fires four
					// diagonal shots and clears the flag.
					if(retaliate){
						float speed = Random.Range(4.0f, 6.5f);
						game.projectile_manager.CreateEnemyProjectile(position + Vector2.left * 40.0f + Vector2.up * 40.0f, rotation + (Mathf.PI * 0.25f), false, speed, c_hue, c_spread, c_saturation, 0.1f);
						game.projectile_manager.CreateEnemyProjectile(position - Vector2.one * 40.0f, rotation + Mathf.PI - (Mathf.PI * 0.25f), false, speed, c_hue, c_spread, c_saturation, 0.1f);
						game.projectile_manager.CreateEnemyProjectile(position + Vector2.one * 40.0f, rotation - (Mathf.PI * 0.25f), false, speed, c_hue, c_spread, c_saturation, 0.1f);
						game.projectile_manager.CreateEnemyProjectile(position + Vector2.right * 40.0f + Vector2.down * 40.0f, rotation + Mathf.PI + (Mathf.PI * 0.25f), false, speed, c_hue, c_spread, c_saturation, 0.1f);
						refire = Random.Range(15f, 20f);
						retaliate = false;
					}
					break;
				case EnemyType.UFO1:
					if(game.InPlayerArea(position.x)){
						game.projectile_manager.CreateEnemyProjectile(position, rotation, false, 4.5f, c_hue, c_spread, c_saturation, 0.1f);
					}
					refire = Random.Range(25f, 35f);
					break;
				case EnemyType.UFO2:
					Vector2 distance;
					distance = Vector2.right * (!flipped ? -30.0f : 30.0f);
					//alternate the projectiles so it doesnt get messy
					//down is 0, up is pi
					if(alternate){
						game.projectile_manager.CreateEnemyProjectile(position + distance, rotation + Mathf.PI, false, 4.5f, c_hue, c_spread, c_saturation, 0.1f);
					}
					else{
						game.projectile_manager.CreateEnemyProjectile(position - distance, rotation + Mathf.PI, false, 4.5f, c_hue, c_spread, c_saturation, 0.1f);
					}
					alternate = !alternate;
					refire = Random.Range(10f, 15f);
					break;
				case EnemyType.BURNER:
					BeamCollidePlayer(position, flipped, 25.0f);
					
					// While a burner's beam is on, refire of 0.1 keeps it firing on the next
					// frame. fire_time counts down in real seconds, and when it runs out the beam
					// shuts off for a long pause.
					refire = 0.1f;
					fire_time = Mathf.Max(0.0f, fire_time - RGame.FRAMETIME_ACTUAL);
					if(fire_time <= 0.0f){
						fire_time = Random.Range(1.2f, 1.6f);
						refire = Random.Range(210f, 240f);
					}
					break;
				case EnemyType.MEGABURNER:
					BeamCollidePlayer(position, flipped, 32.0f);
					
					alternate = !alternate;
					
					refire = 0.1f;
					fire_time = Mathf.Max(0.0f, fire_time - RGame.FRAMETIME_ACTUAL);
					if(fire_time <= 0.0f){
						fire_time = Random.Range(1.8f, 2.5f);
						refire = Random.Range(150f, 250f);
					}
					break;
				case EnemyType.MEGABLOCKER:
					// MEGABLOCKER only counts down fire_time here, which WarpReact sets to 1
					// whenever it blocks a warp.
					fire_time = Mathf.Max(0.0f, fire_time - RGame.FRAMETIME_ACTUAL * 2.0f);
					break;
				case EnemyType.MEGASHIELD:
					// MEGASHIELD keeps refire at 0 so this case runs every frame. It fires on its
					// own refire2 timer, which is not scaled by frame time.
					refire = 0.0f;
					
					refire2 = Mathf.Max(0.0f, refire2 - 1.0f * game.row_manager.accelerator * (!game.hyper_mode ? 1.0f : 1.2f));
					if(refire2 <= 0.0f){
						
						if(ClosestPlayerUp()){
							game.projectile_manager.CreateEnemyProjectile(position + Vector2.up * 50.0f, rotation + 0.1f, false, 3.5f, c_hue, c_spread, c_saturation, 0.1f);
							game.projectile_manager.CreateEnemyProjectile(position + Vector2.up * 50.0f, rotation - 0.1f, false, 3.5f, c_hue, c_spread, c_saturation, 0.1f);
						}
						else{
							game.projectile_manager.CreateEnemyProjectile(position - Vector2.up * 50.0f, rotation + Mathf.PI + 0.1f, false, 3.5f, c_hue, c_spread, c_saturation, 0.1f);
							game.projectile_manager.CreateEnemyProjectile(position - Vector2.up * 50.0f, rotation + Mathf.PI - 0.1f, false, 3.5f, c_hue, c_spread, c_saturation, 0.1f);
						}
						
						refire2 = Random.Range(150f, 250f);
					}
					break;
				}
			}
		}
		//only useable by the few enemies that have movement specifics
		public void MaybeMove(){
			switch(type){
			case EnemyType.UFO1:
				// UFOs move at frame-ratio speed and ignore any accelerator above 1. They remove
				// themselves quietly once they leave the range 0 to 1280.
				position.x = position.x + movement.x * Mathf.Min(1.0f, game.row_manager.accelerator) * RGame.FRAMETIME_RATIO;
				if(position.x < 0.0f || position.x > 1280.0f){
					Destroy(true);
				}
				break;
			case EnemyType.UFO2:
				position.x = position.x + movement.x * Mathf.Min(1.0f, game.row_manager.accelerator) * RGame.FRAMETIME_RATIO;
				
				if(position.x < 0.0f || position.x > 1280.0f){
					Destroy(true);
				}
				break;
			}
		}
		//when you respawn at a base line you can be vaporized if you warp drop onto a normal warper, you roll dice for the new location
		//mega warpers render stationary enemies incapable of killing you
		public void WarpReact(Player p){
			// Warper: rebuilds dest_col with every column in this row that is empty or holds a
			// dead enemy, then moves to one picked at random. The current column counts as free
			// only if its own slot is already cleared.
			switch(type){
			case EnemyType.WARPER:
				int n_dest = 0;
				int e_num;
				// With no free column the warper stays where it is.
				dest_col[0] = column;
				for(int i = 0; i < RowManager.NUM_COLUMNS; i++){
					e_num = game.row_manager.row_enemy[row, i];
					if(e_num < 0 || !game.enemy_manager.enemy[e_num].alive){
						dest_col[n_dest] = i;
						n_dest++;
					}
				}
				// Random.Range with ints excludes the upper bound, so rand runs 0 to n_dest-1. If
				// n_dest is 0 the result is 0 and dest_col[0] holds the current column.
				int rand = Random.Range(0, n_dest);
				if(rand > n_dest){
					rand = n_dest;
				}
				// The old slot is cleared before the new one is written, so the grid never lists
				// this enemy in two columns of the row.
				game.row_manager.row_enemy[row, column] = -1;
				column = dest_col[rand];
				game.row_manager.row_enemy[row, column] = enemy_num;
				// Halving refire makes the warper fire sooner after it lands. Resetting alpha to 0
				// makes it fade in again, and Update only lets it fire once alpha exceeds 0.99.
				refire *= 0.5f;
				alpha = 0.0f;
				game.particle_manager.CreateParticlePulse(texture_index, 
														position, 
														Vector2.zero, 
														0.0f, 
														0.0f, 
														rotation, 
														0.0f, 
														scale * 1.13f, 
														Vector2.zero, 
														c_hue - 0.1f, 
														c_hue + 0.1f, 
														1.0f, 
														0.8f, 
														3.0f);
				
				//warp flash
				game.particle_manager.CreateParticlePulse(55, 
														position, 
														Vector2.zero, 
														0.0f, 
														0.0f, 
														rotation, 
														0.0f, 
														scale, 
														Vector2.one * 3.0f, 
														c_hue - 0.1f, 
														c_hue + 0.1f, 
														0.8f,
														1.0f,
														4.5f);
				if(game.sound_warp < 1){
					game.sound_warp++;
					game.audio.PlayCue(16, position);
				}
				break;
			case EnemyType.MEGABLOCKER:
				// The block range grows with difficulty: 45 + 3 × difficulty, which is 51 at
				// difficulty 2. warp_blocked stops a repeat flip, sound and shake until that flag
				// is cleared.
				if(Mathf.Abs((p.position.x - position.x)) < (45.0f + 3.0f * game.difficulty)){
					if(!p.warp_blocked){
						p.flipped = !p.flipped;
						p.warp_blocked = true;
						p.warp_refire = 20.0f;
						
						game.audio.PlayCue(36, p.position);
						game.camera.PlayShake(CameraShakeType.WARP_FAIL, 1.0f, false);
					}
					fire_time = 1.0f;
				}
				break;
			}
		}
		
		public bool ClosestPlayerUp(){
			if(game.ClosestPlayerPosition(position).y > position.y){
				return true;
			}
			return false;
		}
		
		//mainly for burners
		public void RowFlip(){
			// RowFlip does nothing while a flip is already in progress, so one flip cannot be
			// reversed halfway through its fade.
			if(!flipping){
				switch(type){
				case EnemyType.MEGADRONE:
				case EnemyType.DRONE:
				case EnemyType.MEGAREFLECTOR:
					FaceClosestPlayer();
					break;
				case EnemyType.SPRAY:
					if(ClosestPlayerUp()){
						game.projectile_manager.CreateEnemyProjectile(position + Vector2.up * 15.0f, rotation + Random.Range(0.1f, 0.5f), true, Random.Range(2.8f, 3.0f), c_hue, c_spread, c_saturation, -0.07f);
						game.projectile_manager.CreateEnemyProjectile(position + Vector2.up * 15.0f, rotation + Random.Range(-0.5f, -0.1f), true, Random.Range(2.8f, 3.0f), c_hue, c_spread, c_saturation, -0.07f);
					}
					else{
						game.projectile_manager.CreateEnemyProjectile(position - Vector2.up * 15.0f, rotation + Mathf.PI + Random.Range(0.1f, 0.5f), true, Random.Range(2.8f, 3.0f), c_hue, c_spread, c_saturation, -0.07f);
						game.projectile_manager.CreateEnemyProjectile(position - Vector2.up * 15.0f, rotation + Mathf.PI + Random.Range(-0.5f, -0.1f), true, Random.Range(2.8f, 3.0f), c_hue, c_spread, c_saturation, -0.07f);
					}
					break;
				case EnemyType.REFLECTOR:
				case EnemyType.SUPERVISOR:
				case EnemyType.MINE:
				case EnemyType.MEGASHIELD:
				case EnemyType.MEGABLOCKER:
				case EnemyType.MEGASPINNER:
				case EnemyType.MEGABOMBER:
				case EnemyType.MEGAX:
				case EnemyType.BURNER:
					break;
				//the counter provides a chance for the enemy to fire "screw up shots" while it waits to perform the flip (otherwise you can just watch the screen flip, then relax before you die)
				case EnemyType.BLASTER:
				case EnemyType.MEGABURNER:
					// flip_counter rises more slowly as the accelerator grows. The flip starts at
					// 0.75, which delays it and gives the enemy time to fire a few more shots
					// first.
					flip_counter += RGame.FRAMETIME_RATIO * (1.0f / Mathf.Max(1.0f, game.row_manager.accelerator));
					if(flip_counter >= 0.75f){
						
						flip_counter = 0.0f;
						//set the flip process to occur
						flipping = true;
						//stop fading in, start fading out
						fade_in = false;
						//set up the flip delay counter to start the visual delay it takes the enemy to realize it has to flip
						flip_delay = 0.05f * ((column <= 5) ? column : 11 - column);
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// The beam only hits player 0 while not warping and on the side the beam faces (p.flipped
		/// == up). A shield widens the hit band by 20 and absorbs the damage.
		/// </summary>
		public void BeamCollidePlayer(Vector2 pos, bool up, float thick){
			Player p = game.player_manager.player[0];
			
			bool draw_beam = false;
			
			if(!p.warping && p.flipped == up){
				
				float draw_length = 25.0f;
				if(p.shield_timer > 0.0f){
					thick += 20.0f;
					draw_length += 20.0f;
				}
				
				float distance = Mathf.Abs(p.position.x - pos.x);
				//hit
				if(distance < thick){
					
					draw_beam = true;
					
					// A player nearer the beam's centre pushes its drawn end further in. With
					// thick 25 and distance 9: 25 + sqrt(16) × 4 = 41.
					draw_length += Mathf.Sqrt(thick - distance) * 4.0f;
					
					beam_hit_pos = (!up ? 675.0f - draw_length : 45.0f + draw_length);
					
					//without a shield hit take damage
					if(p.shield_timer <= 0.0f){
						p.ApplyDamage();
					}
				}
			}
			// On a miss the beam is drawn to the default limits of 675 and 45.
			if(!draw_beam){
				beam_hit_pos = (!up ? 675.0f : 45.0f);
			}
		}
		
		public void FaceClosestPlayer(){
			FacePosition(game.ClosestPlayerPositionX(position));
		}
		
		public void FacePosition(Vector2 pos){
			// Starts a flip only when the target is on the side the enemy is not already facing.
			// Calling it again while already facing the right way does nothing.
			if(pos.y > RGame.ARENA_CENTER.y){
				if(flipped){
					flipping = true;
					fade_in = false;
					flip_delay = 0.05f * ((column <= 5) ? column : 11 - column);
				}
			}
			else{
				if(!flipped){
					flipping = true;
					fade_in = false;
					flip_delay = 0.05f * ((column <= 5) ? column : 11 - column);
				}
			}
		}
		
		public bool ApplyDamage(float dmg, bool flip_attack, Vector2 pos, bool penetrating){
			
			if(penetrating){
				game.ach_no_antishield = false;
			}
			
			//direct but hit is still being processed
			if(penetrating || 
						(!super && 
							(!shield 
								|| flip_attack != flipped))){
				float dmg_multi = 1.0f;
				// A penetrating hit that lands on a super enemy or on a reflector's shielded side
				// does only antishield damage, 0.5 by default. For example, 40 damage becomes 20.
				if(penetrating){
					if(super || 
						(reflector && 
							flip_attack == flipped)){
						
						dmg_multi = antishield;
						
					}
				}
				
				hp -= dmg * dmg_multi;
				// flash rises by one tenth of the damage and is capped at 1. Update lowers it by
				// 1.5 per second.
				flash = Mathf.Min(flash + dmg * 0.1f, 1.0f);
				
				if(game.sound_hit < 1){
					game.sound_hit++;
					game.audio.PlayCue(12, position);
				}
						
				//enemy is killed by the hit
				if(hp <= 0.0f){
					
					//some enemies use this as the property that decides which way a flip attack will go
					if(type == EnemyType.MEGABLOCKER || type == EnemyType.MINE){
						// This must be set before Destroy, because Destroy reads alternate to aim
						// the death burst.
						alternate = flip_attack;
					}
					
					
					//achievements if the only shooting that is done is penetrating through shields
					if(penetrating){
						game.achievements.AchieveAdd(RGame.ACHIEVE_500_ENEMY_KILLS_HYPER);
					}
					
					Destroy(false);
				}
				//not dead, set other special properties
				else{
					//this changes the direction projectiles are fired each time the enemy is struck
					if(type == EnemyType.MEGAX){
						retaliate = true;
					}
				}
				
				return true;
			}
			
			//fail, apply a shield
			//reflectors create an opposite projectile and throw off a flash, but dont really "bounce" vertically 
				//only dangers are when a reflector has already been hit (the possibility of a reflectors side being protected is very low), or when a flip shot is thrown, hmmmmmm
			if(reflector && flip_attack == flipped){
				// shield_alt cycles through 0, 1, 2, so only every third blocked hit spawns the
				// effect and sound. The bounce-back projectile is also skipped for penetrating
				// hits.
				if(shield_alt == 0){
					float rand = Random.Range(-0.2f, 0.2f);
					if(!penetrating){
						game.projectile_manager.CreateEnemyProjectile(pos, (!flipped ? Mathf.PI : 0.0f) + rand, true, 3.0f, c_hue, c_spread, c_saturation, 0.025f);
					}
					
					Vector2 p_scale = Vector2.zero;
					Vector2 p_scale_speed = Vector2.zero;
					p_scale.x = 8.0f;
					p_scale.y = 8.0f;
					
					p_scale_speed.x = 0.5f;
					p_scale_speed.y = 0.5f;
					
					game.particle_manager.CreateParticlePulse(46, 
															pos,
															Vector2.zero,
															0.0f,
															0.0f,
															0.0f,
															0.0f,
															p_scale,
															p_scale_speed,
															0.1f,
															0.2f,
															0.8f,
															0.9f,
															1.2f);
					
					if(game.sound_deflect < 1){
						game.sound_deflect++;
						game.audio.PlayCue(2, position);
					}
					
				}
				shield_alt = (shield_alt + 1) % 3;
			}
			//flash only
			else{
				if(shield_alt == 0){
					Vector2 p_scale = Vector2.zero;
					Vector2 p_scale_speed = Vector2.zero;
					p_scale.x = 8.0f;
					p_scale.y = 8.0f;
					
					p_scale_speed.x = 0.5f;
					p_scale_speed.y = 0.5f;
					
					game.particle_manager.CreateParticlePulse(46, 
															pos,
															Vector2.zero,
															0.0f,
															0.0f,
															0.0f,
															0.0f,
															p_scale,
															p_scale_speed,
															0.3f,
															0.45f,
															0.75f,
															0.9f,
															1.2f);
					
					if(game.sound_shield < 1){
						game.sound_shield++;
						game.audio.PlayCue(13, position);
					}
				}
				shield_alt = (shield_alt + 1) % 3;
			}
			return false;
		}
		
		public void CollideWithPlayers(){
			
		}
	}
}
