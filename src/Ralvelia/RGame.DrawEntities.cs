/*
 * Builds each frame's quads for players, enemies, projectiles, items, particles, borders, debug
 * text and UI layers, and prepares the UV tables that text drawing reads. The entity methods scan
 * a manager's pool, skip entries that are not alive (projectiles instead follow a sorter array),
 * and send quads through the shared DrawQuad family, so the order these methods are called sets
 * the layering. InitAtlasUVs has to run before any string is drawn, because it allocates and fills
 * the normalized atlas rectangles and glyph metrics. The string methods write straight into the
 * shared vertices, colors and UVs buffers and advance quadIndex and z_offset for every glyph.
 */
using UnityEngine;

namespace Ralvelia {
	public partial class RGame {
		/// <summary>
		/// For each alive player, draws a mirrored ghost at FlipPosition, an optional mouse marker,
		/// the colour and back layers, a power glow and a shield. Warping swaps which layer sits at
		/// the real position and which at the mirrored one.
		/// </summary>
		private void DrawPlayersBase() { //entities
			Color c;
			Vector2 mouse_pos;
			mouse_pos = Vector2.zero;

			// Both branches below set damage_ratio again for each player, so one player's flash
			// never carries over to the next.
			float damage_ratio = 1f;

			for (int i=0; i<player_manager.num_players; i++) {
				if (player_manager.player[i].alive) {
					if (player_manager.player[i].damage_flash > 0) {
						// The modulo cycles through the first six DAMAGE_FLASH entries while the
						// counter runs, e.g. damage_flash 8 reads entry 2.
						damage_ratio = Player.DAMAGE_FLASH[player_manager.player[i].damage_flash%6];
					} else {
						damage_ratio = 1f;
					}
					if (!player_manager.player[i].warping) {
						c = player_manager.player[i].color0; 
						// The ghost's alpha pulses with pulse_out around a base of half the
						// player's alpha. It is drawn with the opposite flip from the player.
						c.a = player_manager.player[i].alpha * (0.5f+player_manager.player[i].pulse_out*0.1f);
						DrawQuadFlip(FlipPosition(player_manager.player[i].position), player_manager.player[i].scale, c, 
							11, !player_manager.player[i].draw_flipped);
									 
						if (mouse_controls) {
							c = player_manager.player[i].color0;
							c.a = player_manager.player[i].alpha * 0.8f;
							// The marker keeps the player's row and takes its x from player_mouse.
							// Both components are set here before each use.
							mouse_pos.y = player_manager.player[i].position.y;
							mouse_pos.x = player_manager.player[i].player_mouse;
							DrawQuadFlip(mouse_pos, player_manager.player[i].scale, c, 53, player_manager.player[i].draw_flipped);

						}
						c = player_manager.player[i].color;
						c.a = player_manager.player[i].alpha * damage_ratio;
						DrawQuadFlip(player_manager.player[i].position, player_manager.player[i].scale, c, 54, player_manager.player[i].draw_flipped);
						c = player_manager.player[i].color_back;
						c.a = player_manager.player[i].alpha * damage_ratio;
						DrawQuadFlip(player_manager.player[i].position, player_manager.player[i].scale, c, 12, player_manager.player[i].draw_flipped);

						//Power Meter
						if (player_manager.player[i].power_active) {
							// The hue is drawn again on each call, so the power overlay flickers.
							// The 1.03 factor makes it slightly larger than the player sprite.
							c = HSBColor.ConvertToColor(Random.Range(0.65f, 0.95f), 0.6f, 1f);
							DrawQuadFlip(player_manager.player[i].position, player_manager.player[i].scale*1.03f, c, 53, player_manager.player[i].draw_flipped);
						}
					} else {
						// While warping, the body colour is drawn at the real position with the
						// damage alpha, and the back colour becomes the mirrored ghost.
						c = player_manager.player[i].color0;
						c.a = player_manager.player[i].alpha * damage_ratio;
						DrawQuadFlip(player_manager.player[i].position, player_manager.player[i].scale, c, 
						             11, player_manager.player[i].draw_flipped);
						
						c = player_manager.player[i].color_back;
						c.a = player_manager.player[i].alpha * (0.5f+player_manager.player[i].pulse_out*0.1f);
						DrawQuadFlip(FlipPosition(player_manager.player[i].position), player_manager.player[i].scale, c, 
						             11, !player_manager.player[i].draw_flipped);
					}

					if (player_manager.player[i].shield_timer > 0) {
						c = HSBColor.ConvertToColor(Random.Range(0.05f, 0.3f), 0.8f, 1f);
						// In the last stretch of shield_timer (below 2), alpha is randomized each
						// call to make the shield flicker. Otherwise it holds at 0.6 of the
						// player's alpha.
						if (player_manager.player[i].shield_timer<2) {
							c.a = player_manager.player[i].alpha * Random.Range(0f, 0.7f);
						} else {
							c.a = player_manager.player[i].alpha * 0.6f;
						}
						// Random size, between 43 and 44, and a random full-turn rotation on each
						// call make the shield shimmer.
						DrawQuadRotated(player_manager.player[i].position, Vector2.one*Random.Range(43f, 44f), Random.Range(0f, DEGREES_360), c, 46);
					}
				}
			}
		}

		/// <summary>
		/// Draws each alive enemy's tinted base sprite, then one kind of overlay: a super glow and
		/// a reflector bar for most types, or a pulsing aura for SUPERVISOR and MEGASHIELD.
		/// </summary>
		private void DrawEnemiesBase() { //entities
			Color c;

			Enemy e;

			float overlay_size = 1f;

			Vector2 offset = Vector2.zero;
			Vector2 size = Vector2.zero;

			for (int i=0; i<EnemyManager.MAX_ENEMIES; i++) {
				if (enemy_manager.enemy[i].alive) {
					e = enemy_manager.enemy[i];
					
					// While flash is above zero, the hue gets random jitter scaled by flash,
					// saturation drops and value rises. With flash at 0.5, hue moves by up to
					// ±0.15 and saturation falls by 0.175.
					if (e.flash > 0f) {
						c = HSBColor.ConvertToColor(
								e.c_hue + e.c_offset + e.flash * Random.Range(-0.3f, 0.3f),  
								e.c_saturation + 0.1f - e.flash*0.35f,
								e.c_value * 1.05f + e.flash*0.2f); 
					} else {
						c = HSBColor.ConvertToColor(e.c_hue + e.c_offset, e.c_saturation + 0.1f, e.c_value* 1.05f);
					}
					
					c.a = e.alpha;

					// Mega enemies use a smaller overlay multiplier (1.13 against 1.26), and the
					// same choice is applied to the base sprite here.
					overlay_size = e.mega ? 1.13f : 1.26f;

					// Only MEGASPINNER passes its rotation. Every other type is drawn
					// axis-aligned.
					if (e.type != EnemyType.MEGASPINNER) {
						DrawQuadPartial(e.position, e.scale * overlay_size, c, e.alpha,
						             e.texture_index, !e.flipped);
					} else {
						DrawQuadPartialRotated(e.position, e.scale * overlay_size, e.rotation, c, e.alpha,
						                  e.texture_index, !e.flipped);
					}
							
					//OverLays
					if (e.type != EnemyType.SUPERVISOR && e.type != EnemyType.MEGASHIELD) {
						// The glow fades in with super_fade while the reflector bar below fades
						// out with 1 - super_fade, so the two cross-fade.
						if (e.super_fade > 0f) {
							overlay_size = e.mega ? Random.Range(1.2f, 1.25f) : Random.Range(1.3f, 1.36f);
							c = HSBColor.ConvertToColor(Random.Range(0.23f, 0.42f) + e.flash*Random.Range(-0.4f, 0.4f), 0.9f, 1f);
							c.a = e.alpha * 0.7f * e.super_fade;
							DrawQuad(e.position, e.scale * overlay_size, c, 56);
						}
						
						if (e.reflector && e.super_fade < 1f) {
							size.x = e.scale.x * (e.mega ? Random.Range(1.13f, 1.16f) : Random.Range(1.26f, 1.29f));
							// The reflector bar is a third as tall as it is wide. offset.x is
							// never changed from zero, so the bar only moves vertically.
							size.y = size.x * 0.333f;
							
							// Places the bar 0.9 of the enemy's height above or below centre, on
							// the side chosen by flipped.
							offset.y = (e.flipped ? -1f : 1f) * (e.scale.y * 0.9f);
							
							c = HSBColor.ConvertToColor(Random.Range(0.1f, 0.2f), 0.75f, 1f);
							c.a = e.alpha * (1f - e.super_fade);
							DrawQuadFlip(e.position+offset, size, c, 57, e.flipped);
						}
					} else {
						// The aura for SUPERVISOR and MEGASHIELD is jittered up to 6% larger on
						// each call, and its hue follows pulse_out.
						overlay_size = e.mega ? 1.18f : 1.31f;
						overlay_size *= Random.Range(1f, 1.06f);
						c = HSBColor.ConvertToColor(0.22f + e.pulse_out*0.2f, 1f, 0.8f);
						c.a = e.alpha * Random.Range(0.2f, 0.6f);
						DrawQuad(e.position, e.scale * overlay_size, c, 55);
					}
				}
			}
		}

		/// <summary>
		/// Draws effects above enemies in two passes: a flash quad for any enemy with alpha below
		/// 1, then burner beams, warning bars and SPREAD charge glows.
		/// </summary>
		private void DrawEnemiesTop() {
			Color c;
			
			Enemy e;

			Vector2 scale = Vector2.zero;
			Vector2 hit_point = Vector2.zero;

			int i;
			for (i=0; i<EnemyManager.MAX_ENEMIES; i++) {
				if (enemy_manager.enemy[i].alive) {
					e = enemy_manager.enemy[i];
					
					if (e.alpha < 1f) {
						// The quad narrows toward zero height as alpha falls and is skipped at
						// full alpha. For example, alpha 0.5 gives height 0.675 of scale.y with
						// opacity 0.85.
						c = HSBColor.ConvertToColor(e.c_hue + Random.Range(-0.1f, 0.1f), e.c_saturation, 1f);
						c.a = 1f - e.alpha*0.3f;
						
						scale.x = e.scale.x * 1.7f;
						scale.y = e.scale.y * e.alpha * 1.35f;
						if (e.type != EnemyType.MEGASPINNER) {
							DrawQuadRotated(e.position, scale, 0f, c, 51);
						} else {
							DrawQuadRotated(e.position, scale, e.rotation, c, 51);
						}
					}
				}
			}

			float burner_scale;
			// Fixed 50 by 12 size for the glow quads that mark beam hits and SPREAD charge.
			Vector2 burner_top = Vector2.right * 50f + Vector2.up * 12f;
			for (i=0; i<EnemyManager.MAX_ENEMIES; i++) {
				if (enemy_manager.enemy[i].alive) {
					e = enemy_manager.enemy[i];
					if (e.type == EnemyType.BURNER || e.type == EnemyType.MEGABURNER) {
						// Burner timing by refire: below 5 the beam fires, 5 to 59 is a warning
						// bar that grows over the last 10 frames, and 60 or more draws
						// nothing.
						if (e.refire < 60) {
							if (e.refire < 5) {
								if (e.refire < 1f) {
									// Below refire 1, the beam holds a jittered full-fire width
									// instead of following the ramp.
									burner_scale = Random.Range(0.75f, 0.85f);
								} else {
									// Ramps the scale from 0.7 at refire 4 up toward 1.9 near refire 1
									// as the shot approaches.
									burner_scale = 0.4f + (5f-e.refire) * 0.3f;
								}
								
								// Near the end of fire_time the beam narrows: 0.1 gives ×0.96 and
								// 0 gives ×0.16.
								if (e.fire_time <= 0.1f) {
									burner_scale *= (0.02f + e.fire_time) * 8f;
								}
								c = HSBColor.ConvertToColor(Random.Range(0f, 0.08f), 0.9f, 1f);
								c.a = e.alpha;
								// An outer bar is drawn first, then an inner bar at 70% width in a
								// yellower hue, so the inner one sits on top.
								DrawBurnerBar(e.position, e.scale*burner_scale, c, e.flipped, e.beam_hit_pos);
								
								c = HSBColor.ConvertToColor(Random.Range(0.1f, 0.18f), 0.8f, 1f);
								c.a = e.alpha;
								DrawBurnerBar(e.position, e.scale*(burner_scale*0.7f), c, e.flipped, e.beam_hit_pos);

								hit_point.x = e.position.x;
								hit_point.y = e.beam_hit_pos;
								// burner_scale is reused here for the hit glow's size, jittered
								// between 1 and 1.4 and doubled for mega burners. The glow uses
								// the inner bar's colour.
								burner_scale = Random.Range(1f, 1.4f) * (e.mega ? 2f : 1f);
								DrawQuad(hit_point, burner_top*burner_scale, c, 6);

								// Mega burners emit streaks at any extra_gfx above 0, with
								// extra_gfx as a parameter. Normal burners need extra_gfx above 1
								// and use a fixed 1.
								if (extra_gfx > 0) {
									if (e.mega) {
										particle_manager.CreateParticleStreaks(4, hit_point, 35f, 15f, extra_gfx, e.rotation+DEGREES_180, Vector2.one * 8.5f, Vector2.one * -0.25f, 2f, 9f, 0.009f, 0.03f, 0.16f, 0.8f, 0.9f, 1f, 1.5f);										
									} else if (extra_gfx > 1) {
										particle_manager.CreateParticleStreaks(4, hit_point, 20f, 15f, 1, e.rotation+DEGREES_180, Vector2.one * 8f, Vector2.one * -0.25f, 1f, 7f, 0.009f, 0.03f, 0.16f, 0.8f, 0.9f, 1f, 1.5f);										
									}
								}
							} else {
								if (e.refire >= 50) {
									// Grows linearly from 0 at refire 60 to 0.5 at refire 50.
									burner_scale = (60f-e.refire) * 0.05f;
								} else {
									// From refire 49 down to 5, the warning bar holds a jittered
									// quarter width.
									burner_scale = Random.Range(0.25f, 0.3f);
								}
								c = HSBColor.ConvertToColor(Random.Range(0.03f, 0.13f), 0.8f, 1f);
								c.a = e.alpha;

								// During the warning, the hit position is set to the arena edge
								// the beam faces, so the bar reaches all the way across.
								e.beam_hit_pos = e.flipped ? ARENA_TOP : ARENA_BOTTOM;

								DrawBurnerBar(e.position, e.scale*burner_scale, c, e.flipped, e.beam_hit_pos);
							}
						}
					} else if (e.type == EnemyType.SPREAD && e.refire < 30f) {
						// SPREAD enemies show a charge glow once refire falls below 30.
						c = HSBColor.ConvertToColor(Random.Range(0.65f, 0.95f), 0.75f, 1f);
						c.a = e.alpha * 0.8f;


						// Grows as refire counts down: refire 29 gives 0.33 and refire 0 gives
						// 1.2, each times a random 1 to 1.4.
						burner_scale = (40f - e.refire) * 0.03f * Random.Range(1f, 1.4f);

						DrawQuad(e.position, burner_top*burner_scale, c, 6);
					}
				}
			}
		}

		/// <summary>
		/// Turns a start point and a hit y into the anchor and length that DrawBarVertical takes.
		/// </summary>
		private void DrawBurnerBar(Vector2 position, Vector2 scale, Color c, bool flipped, float hit_pos) {
			float bar_height = 0f;
			if (flipped) {
				// Flipped beams anchor at the enemy. Unflipped ones anchor at the hit point. With
				// position.y 300 and an unflipped hit at 680, the height is 380 and the anchor is
				// y 680.
				bar_height = position.y - hit_pos;
			} else {
				bar_height = hit_pos - position.y;
				position.y = hit_pos;
			}

			DrawBarVertical(position, scale, bar_height, c, 58);
		}

		/// <summary>
		/// Draws player projectiles in the order given by player_sorter, whose entries index into
		/// the shared projectile array.
		/// </summary>
		private void DrawProjectilesPlayer() { //entities
			int index = 0;
			// Only the first num_player_projectiles sorter entries are in use, so no alive check
			// is needed.
			for (int i=0; i<projectile_manager.num_player_projectiles; i++) {
				index = projectile_manager.player_sorter[i];
				DrawQuadRotated(projectile_manager.projectile[index].position, projectile_manager.projectile[index].scale, 
				                projectile_manager.projectile[index].rotation, projectile_manager.projectile[index].color, projectile_manager.projectile[index].texture_index);
			}
		}

		/// <summary>
		/// Draws enemy projectiles in three full passes, so every shadow lies under every glow and
		/// every glow under every body, whatever the overlap between projectiles.
		/// </summary>
		private void DrawProjectilesEnemy() { //entities
			int index = 0;
			Color c;
			
			// The dark shadow, at twice the size and 0.9 alpha, is drawn only when extra_gfx is
			// enabled.
			if (extra_gfx > 0) {
				c = Color.black;
				c.a = 0.9f;
				
				for (int i=0; i<projectile_manager.num_enemy_projectiles; i++) {
					index = projectile_manager.enemy_sorter[i];
					DrawQuadRotated(projectile_manager.projectile[index].position, projectile_manager.projectile[index].scale * 2f,
					                projectile_manager.projectile[index].rotation, c, 
					                58);
				}
			}

			Vector2 scale = Vector2.right * 50f + Vector2.up * 12f;

			for (int i=0; i<projectile_manager.num_enemy_projectiles; i++) {
				index = projectile_manager.enemy_sorter[i];
				// Burner projectile types get no fixed-size glow. Every other type gets one in
				// color2.
				if (projectile_manager.projectile[index].type != ProjectileType.ENEMY_BURNER &&
				    projectile_manager.projectile[index].type != ProjectileType.ENEMY_BURNER_LIGHT) {
					DrawQuad(projectile_manager.projectile[index].position, 
					         scale,
					         projectile_manager.projectile[index].color2, 6);
				}
			}
			
			for (int i=0; i<projectile_manager.num_enemy_projectiles; i++) {
				index = projectile_manager.enemy_sorter[i];
					DrawQuadRotated(projectile_manager.projectile[index].position, projectile_manager.projectile[index].scale, 
					                projectile_manager.projectile[index].rotation, projectile_manager.projectile[index].color, projectile_manager.projectile[index].texture_index);
			}
		}

		/// <summary>
		/// Scans the whole item pool and draws each alive item with its own alpha replacing its
		/// colour's alpha.
		/// </summary>
		private void DrawItemsTop() { //entities
			for (int i=0; i<ItemManager.MAX_ITEMS; i++) {
				if (item_manager.item[i].alive) {
					Color c = item_manager.item[i].color;
					c.a = item_manager.item[i].alpha;
					DrawQuadRotated(item_manager.item[i].position, item_manager.item[i].scale, item_manager.item[i].rotation, c, item_manager.item[i].texture_index);
				}
			}
		}

		/// <summary>
		/// Scans all MAX_PARTICLES slots every call and draws only the alive ones, using each
		/// particle's own colour and texture.
		/// </summary>
		private void DrawParticlesBase() {
			for (int i=0; i<particle_manager.MAX_PARTICLES; i++) {
				if (particle_manager.particle[i].alive) {
					DrawQuadRotated(particle_manager.particle[i].position, particle_manager.particle[i].scale, 
					                particle_manager.particle[i].rotation, particle_manager.particle[i].color, particle_manager.particle[i].tex_index);
				}
			}
		}

		/// <summary>
		/// Stacks the three debug strings 50 units apart, at offsets of -100, -50 and 0 in y from
		/// SCREEN_CENTER.
		/// </summary>
		private void DrawDebug() {
			Color c = Color.green;
			DrawStringAlignCenter(debug_text1, SCREEN_CENTER-Vector2.up*100f, 25f, c);
			DrawStringAlignCenter(debug_text2, SCREEN_CENTER-Vector2.up*50f, 25f, c);
			DrawStringAlignCenter(debug_text3, SCREEN_CENTER-Vector2.up*0f, 25f, c);
		}

		/// <summary>
		/// Each of these three wrappers draws one ui_manager layer, so the order they are called
		/// decides which layer covers which.
		/// </summary>
		private void DrawUIBack() {
			ui_manager[UI_BACK].Draw();
		}

		private void DrawUIFront() {
			ui_manager[UI_SYS].Draw();
		}

		private void DrawUITop() {
			ui_manager[UI_FORE].Draw();
		}

		/// <summary>
		/// Steps border_fade toward 0 or 1 by FRAMETIME_ACTUAL on each call, clamped at both ends.
		/// DrawBorders reads border_fade without changing it.
		/// </summary>
		private void DrawBordersBack() {
			if (border_fade_out) {
				border_fade = Mathf.Max(0f, border_fade - FRAMETIME_ACTUAL);
			} else {
				border_fade = Mathf.Min(border_fade + FRAMETIME_ACTUAL, 1f);
			}
			
			Color c;
			
			Vector2 pos, size;
			size.x = 9f;
			size.y = 9f;
			
			float dist;
			
			//Stars
			for (int i=0; i<NUM_STARS; i++) {
				// The colour is drawn again on each call, so stars twinkle. Base alpha drops 0.003
				// per star, e.g. star 100 starts at 0.2.
				c = Color.Lerp(C_ui_backdrop2, C_ui_highlight1, Random.Range(0.1f, 1f));
				c.a = 0.5f - i*0.003f;
				
				dist = Mathf.Abs(star_pos[i].x - ARENA_CENTER.x);
				// Stars beyond 900 units from centre x fade linearly toward zero at 1000. At 950
				// the alpha is halved.
				if (dist > 900f) {
					c.a *= (1000f-dist) * 0.01f;
				}
				
				DrawQuadRotatedDepth(star_pos[i], STAR_RANGE_Y + i*5f, size, 0f, c, 58);
			}
			
			//Grid
			if (!hyper_mode) {
				pos.x = ARENA_CENTER.x;
				
				size.x = 2560f;
				size.y = 3f;
				
				Color black = C_black;
				
				// Draws eight lines above the arena and eight below, 5 units apart, from the
				// deepest (i = 8, depth 320) to the nearest (depth 40). Each colour comes from
				// grid_alpha[i-1].
				for (int i=8; i>0; i--) {
					c = Color.Lerp(black, C_ui_backdrop2, grid_alpha[i-1]);
					// Only while the border is fading does border_fade replace the lerped alpha.
					// At a full fade of 1 the colour's own alpha is kept.
					if (border_fade < 1f) {
						c.a = border_fade;
					}
					pos.y = ARENA_BOTTOM - i*5f;
					DrawQuadRotatedDepth(pos, i*40f, size, 0f, c, 9);
					
					pos.y = ARENA_TOP + i*5f;
					DrawQuadRotatedDepth(pos, i*40f, size, 0f, c, 9);
				}
			}
		}

		/// <summary>
		/// Draws the gradient bands, side pieces and edge lines, all with alpha scaled by
		/// border_fade, then a column for each alive MEGABLOCKER.
		/// </summary>
		private void DrawBorders() {
			Color c = C_ui_backdrop2;
			
			if (!hyper_mode) {
				// The two bands span x from -1280 to 1280. The bottom band runs from -EDGE up to
				// 35 and the top band from 685 to 720 + EDGE, and the corner helpers convert them
				// to centre and half-extent.
				DrawBoxGradientDownCorners(c, Vector2.right * -1280f + Vector2.up * -EDGE, 
				           Vector2.right * 2560f + Vector2.up * (35f), 0.5f * border_fade);

				DrawBoxGradientUpCorners(c, Vector2.right * -1280f + Vector2.up * (685f), 
				         Vector2.right * 2560f + Vector2.up * (720f+EDGE), 0.5f * border_fade);
				
			}
			
			c.a = 0.5f * border_fade;
			Vector2 pos;
			pos.x = 12f;
			pos.y = ARENA_CENTER.y;
			
			Vector2 size;
			size.x = TILE_SIZE * 2f;
			size.y = 360-45f;
			
			// The second side piece at x 1268 is the same quad turned 180 degrees, which mirrors
			// the one at x 12.
			DrawQuadRotated(pos, size, 0f, c,
			                65);
			pos.x = 1268f;
			DrawQuadRotated(pos, size, DEGREES_180, c,
			                65);
			
			c = C_ui_highlight2; 
			c.a = border_fade;
			
			pos.x = ARENA_CENTER.x;
			pos.y = TILE_SIZE;
			
			size.x = 2560f;
			size.y = 12f;
			
			DrawQuad(pos, size, c,
			         64);
			pos.y = 680f;
			DrawQuad(pos, size, c,
			         64);
			
			// Each MEGABLOCKER's width is 45 jittered by up to 1 either way.
			size = Vector2.right * 45f;
			
			//Spawn Tally
			for (int i=0; i<EnemyManager.MAX_ENEMIES; i++) {
				// A column's height and alpha rise with fire_time while its saturation drops. At
				// fire_time 1 it is about 300 to 310 tall with alpha 0.95 of the enemy's.
				if (enemy_manager.enemy[i].alive) {
					if (enemy_manager.enemy[i].type == EnemyType.MEGABLOCKER) {
						Enemy e = enemy_manager.enemy[i];
						c = HSBColor.ConvertToColor(e.c_hue + Random.Range(-0.12f, 0.12f), 1f - e.fire_time * 0.2f, 1f);
						
						c.a = (0.35f + 0.6f*e.fire_time) * e.alpha;
						size.y = 220f + Random.Range(0, 10f) + e.fire_time * 80f;
						size.x = 45f + Random.Range(-1f, 1f);
						DrawQuad(e.position, size, c,
					    	     59);
					}
				}
			}
		}

		/// <summary>
		/// Converts two corner points to a centre and half-size: v1 (-1280, 685) and v2 (1280, 755)
		/// give scale (1280, 35) and position (0, 720). This version draws unflipped, and the Down
		/// version flips.
		/// </summary>
		public void DrawBoxGradientUpCorners(Color c, Vector2 v1, Vector2 v2, float alpha) {
			Vector2 scale = (v2 - v1) * 0.5f;
			Vector2 pos = v1 + scale;
			c.a = alpha;
			
			DrawQuadFlip(pos, scale, c, 10, false);
		}
		
		public void DrawBoxGradientDownCorners(Color c, Vector2 v1, Vector2 v2, float alpha) {
			Vector2 scale = (v2 - v1) * 0.5f;
			Vector2 pos = v1 + scale;
			c.a = alpha;
			
			DrawQuadFlip(pos, scale, c, 10, true);
		}
		
		/// <summary>
		/// Takes a centre and a full size. The half-sizes are swapped because the quad is turned 90
		/// degrees, which leaves sx across and sy tall on screen. The Right version turns 270
		/// instead.
		/// </summary>
		public void DrawBoxGradientLeftSize(Color c, float x, float y, float sx, float sy) {
			Vector2 pos = Vector2.right * x + Vector2.up * y;
			Vector2 scale = Vector2.right * (sy * 0.5f) + Vector2.up * (sx * 0.5f);
			
			DrawQuadRotated(pos, scale, DEGREES_90, c, 10); 
		}
		
		public void DrawBoxGradientRightSize(Color c, float x, float y, float sx, float sy) {
			Vector2 pos = Vector2.right * x + Vector2.up * y;
			Vector2 scale = Vector2.right * (sy * 0.5f) + Vector2.up * (sx * 0.5f);
			
			DrawQuadRotated(pos, scale, DEGREES_270, c, 10); 
		}

		//string functions //
		//// Loading/Setup ////
		public void InitAtlasUVs() { 
			// Converts the pixel rectangles in atlas_coordinates to normalized UVs. Since
			// atlas_coordinates.Length is read right after this call, InitAtlas has to fill it
			// first.
			InitAtlas();
			
			int num_atlas = atlas_coordinates.Length;
			
			atlas_left_top = new Vector2[num_atlas];
			atlas_right_bottom = new Vector2[num_atlas];
			
			for (int i=0; i<num_atlas; i++) {
				atlas_left_top[i].x = atlas_coordinates[i].left/(float)atlas_width;
				// The v coordinate is flipped with 1 - y because the pixel rectangles count
				// downward from the top. Unity UVs count upward from the bottom.
				atlas_left_top[i].y = 1f - atlas_coordinates[i].top/(float)atlas_height;
				
				// The right and bottom edges use the last pixel (left + width - 1). For example,
				// left 10 and width 20 on a 1024-wide atlas give u from 10/1024 to 29/1024.
				atlas_right_bottom[i].x = (atlas_coordinates[i].width + atlas_coordinates[i].left-1)/(float)atlas_width;
				atlas_right_bottom[i].y = 1f - (atlas_coordinates[i].height + atlas_coordinates[i].top-1)/(float)atlas_height;
			}
			//Clamp the Shield
			int shield_index = 51;
			// Entry 51 is narrowed by 2 pixels on each side horizontally. DrawEnemiesTop draws
			// with texture 51.
			atlas_left_top[shield_index].x = (atlas_coordinates[shield_index].left+2)/(float)atlas_width;
			atlas_right_bottom[shield_index].x = (atlas_coordinates[shield_index].width + atlas_coordinates[shield_index].left-1-2)/(float)atlas_width;
						
			// InitTextUVs reads char_infos, so InitCharInfo has to run before it.
			InitCharInfo();
			
			InitTextUVs();
		}
		
		public void InitTextUVs() {
			text_left_top = new Vector2[NUM_TEXT_CHARS];
			text_right_bottom = new Vector2[NUM_TEXT_CHARS];
			text_width_height = new Vector2[NUM_TEXT_CHARS];
			text_offset = new Vector2[NUM_TEXT_CHARS];
			text_advance = new float[NUM_TEXT_CHARS];
			
			// Glyph rectangles in char_infos are relative to atlas entry 24, so its left and top
			// are added before normalizing.
			int tex_offset_x = atlas_coordinates[24].left;
			int tex_offset_y = atlas_coordinates[24].top;
			
			for (int i=0; i<NUM_TEXT_CHARS; i++) {
				text_left_top[i].x = (tex_offset_x + char_infos[i].x)/(float)atlas_width;
				text_left_top[i].y = 1f - (tex_offset_y + char_infos[i].y)/(float)atlas_height;
				
				text_right_bottom[i].x = (tex_offset_x + char_infos[i].x + char_infos[i].width)/(float)atlas_width;
				text_right_bottom[i].y = 1f - (tex_offset_y + char_infos[i].y + char_infos[i].height)/(float)atlas_height;
				
				// Sizes, offsets and advances are divided by char_base, so the string methods can
				// multiply by the requested scale.
				text_width_height[i].x = char_infos[i].width/(float)char_base;
				text_width_height[i].y = char_infos[i].height/(float)char_base;
				
				text_offset[i].x = char_infos[i].xoffset/(float)char_base;
				text_offset[i].y = char_infos[i].yoffset/(float)char_base;
				
				text_advance[i] = char_infos[i].xadvance/(float)char_base;
			}
		}
		
		/// <summary>
		/// Writes one quad per glyph into the shared buffers, starting at position.x and moving
		/// right by each character's advance.
		/// </summary>
		public void DrawStringAlignLeft(string s, Vector2 position, float scale, Color c) {
			int index = 0;
			
			position.y -= STRING_OFFSET * scale;
			
			for (int i=0; i<s.Length; i++) {
				// The byte cast keeps only the low 8 bits of the character as the table index. The
				// other two string methods use the full character code.
				index = (byte)s[i];
				// Spaces, and glyphs that come after the buffer is full, emit no quad, but the pen
				// still advances so the spacing stays the same.
				if (s[i]!=' ' && quadIndex < numTotalQuads) {
					//Constuct Quad
					int quad_index = quadIndex*4;
					
					vertices[quad_index + 0].x = position.x + text_offset[index].x*scale;
					vertices[quad_index + 1].x = position.x + text_offset[index].x*scale;
					// Quad width is width × scale × 2 from the left edge. Height spans ± height ×
					// scale around the row, so both use the same doubled scale as the advance.
					vertices[quad_index + 2].x = position.x + text_offset[index].x*scale + text_width_height[index].x*scale*2;
					vertices[quad_index + 3].x = position.x + text_offset[index].x*scale + text_width_height[index].x*scale*2;
					
					// The y value is negated here, so string positions grow in the opposite
					// direction to vertex y.
					vertices[quad_index + 0].y = -(position.y + text_offset[index].y*scale) - text_width_height[index].y*scale;
					vertices[quad_index + 1].y = -(position.y + text_offset[index].y*scale) + text_width_height[index].y*scale;
					vertices[quad_index + 2].y = -(position.y + text_offset[index].y*scale) + text_width_height[index].y*scale;
					vertices[quad_index + 3].y = -(position.y + text_offset[index].y*scale) - text_width_height[index].y*scale;
					
					// Each glyph gets its own z, larger than the last quad's by z_offset_inc.
					z_offset += z_offset_inc;
					
					vertices[quad_index + 0].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
					
					colors[quad_index + 0] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = c;
					
					//Constuct UVs
					//Top-left
					UVs[quad_index + 0].x = text_left_top[index].x; 		 UVs[quad_index + 0].y = text_right_bottom[index].y;
					//Top-right
					UVs[quad_index + 1].x = text_left_top[index].x; 		 UVs[quad_index + 1].y = text_left_top[index].y;
					//Bottom right
					UVs[quad_index + 2].x = text_right_bottom[index].x; UVs[quad_index + 2].y = text_left_top[index].y;
					//Bottom left
					UVs[quad_index + 3].x = text_right_bottom[index].x; UVs[quad_index + 3].y = text_right_bottom[index].y;
					
					quadIndex++;
				}
				position.x += text_advance[index] * scale * 2f;
			}
		}

		/// <summary>
		/// Sums every character's full advance first and shifts left by that total, so the string
		/// ends at the given x.
		/// </summary>
		public void DrawStringAlignRight(string s, Vector2 position, float scale, Color c) {
			int index = 0;
			
			position.y -= STRING_OFFSET * scale;
			
			for (int i=0; i<s.Length; i++) {
				index = (int)s[i];
				position.x -= text_advance[index] * scale * 2f;
			}
			
			for (int i=0; i<s.Length; i++) {
				index = (int)s[i];
				if (s[i]!=' ' && quadIndex < numTotalQuads) {
					//Constuct Quad
					int quad_index = quadIndex*4;
					
					vertices[quad_index + 0].x = position.x + text_offset[index].x*scale;
					vertices[quad_index + 1].x = position.x + text_offset[index].x*scale;
					vertices[quad_index + 2].x = position.x + text_offset[index].x*scale + text_width_height[index].x*scale*2;
					vertices[quad_index + 3].x = position.x + text_offset[index].x*scale + text_width_height[index].x*scale*2;
					
					vertices[quad_index + 0].y = -(position.y + text_offset[index].y*scale) - text_width_height[index].y*scale;
					vertices[quad_index + 1].y = -(position.y + text_offset[index].y*scale) + text_width_height[index].y*scale;
					vertices[quad_index + 2].y = -(position.y + text_offset[index].y*scale) + text_width_height[index].y*scale;
					vertices[quad_index + 3].y = -(position.y + text_offset[index].y*scale) - text_width_height[index].y*scale;
					
					z_offset += z_offset_inc;
					
					vertices[quad_index + 0].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
					
					colors[quad_index + 0] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = c;
					
					//Constuct UVs
					//Top-left
					UVs[quad_index + 0].x = text_left_top[index].x; 		 UVs[quad_index + 0].y = text_right_bottom[index].y;
					//Top-right
					UVs[quad_index + 1].x = text_left_top[index].x; 		 UVs[quad_index + 1].y = text_left_top[index].y;
					//Bottom right
					UVs[quad_index + 2].x = text_right_bottom[index].x; UVs[quad_index + 2].y = text_left_top[index].y;
					//Bottom left
					UVs[quad_index + 3].x = text_right_bottom[index].x; UVs[quad_index + 3].y = text_right_bottom[index].y;
					
					quadIndex++;
				}
				position.x += text_advance[index] * scale * 2f;
			}
		}

		/// <summary>
		/// Shifts left by half the total advance (scale rather than scale × 2), so the string is
		/// centred. Two characters with advance 0.5 at scale 25 are 50 wide and shift left by 25.
		/// </summary>
		public void DrawStringAlignCenter(string s, Vector2 position, float scale, Color c) {
			int index = 0;
			
			position.y -= STRING_OFFSET * scale;
			
			for (int i=0; i<s.Length; i++) {
				index = (int)s[i];
				position.x -= text_advance[index] * scale;
			}
			
			for (int i=0; i<s.Length; i++) {
				index = (int)s[i];
				// Spaces only move the pen. The quadIndex check stops writes once numTotalQuads
				// quads are in the buffer.
				if (s[i]!=' ' && quadIndex < numTotalQuads) {
					//Constuct Quad
					int quad_index = quadIndex*4;
					
					vertices[quad_index + 0].x = position.x + text_offset[index].x*scale;
					vertices[quad_index + 1].x = position.x + text_offset[index].x*scale;
					vertices[quad_index + 2].x = position.x + text_offset[index].x*scale + text_width_height[index].x*scale*2;
					vertices[quad_index + 3].x = position.x + text_offset[index].x*scale + text_width_height[index].x*scale*2;
					
					vertices[quad_index + 0].y = -(position.y + text_offset[index].y*scale) - text_width_height[index].y*scale;
					vertices[quad_index + 1].y = -(position.y + text_offset[index].y*scale) + text_width_height[index].y*scale;
					vertices[quad_index + 2].y = -(position.y + text_offset[index].y*scale) + text_width_height[index].y*scale;
					vertices[quad_index + 3].y = -(position.y + text_offset[index].y*scale) - text_width_height[index].y*scale;
					
					z_offset += z_offset_inc;
					
					vertices[quad_index + 0].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
					
					colors[quad_index + 0] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = c;
					
					//Constuct UVs
					//Top-left
					UVs[quad_index + 0].x = text_left_top[index].x; 		 UVs[quad_index + 0].y = text_right_bottom[index].y;
					//Top-right
					UVs[quad_index + 1].x = text_left_top[index].x; 		 UVs[quad_index + 1].y = text_left_top[index].y;
					//Bottom right
					UVs[quad_index + 2].x = text_right_bottom[index].x; UVs[quad_index + 2].y = text_left_top[index].y;
					//Bottom left
					UVs[quad_index + 3].x = text_right_bottom[index].x; UVs[quad_index + 3].y = text_right_bottom[index].y;
					
					quadIndex++;
				}
				// Advances by twice the scale, matching the doubled glyph width. This is the full
				// advance that the first loop halved.
				position.x += text_advance[index] * scale * 2f;
			}
		}
	}
}
