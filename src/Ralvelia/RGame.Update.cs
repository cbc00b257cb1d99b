/*
 * Builds quad geometry into shared vertex, color and UV buffers, fills a fixed glyph metrics
 * table, sets up game state and runs the per-frame state machine. Each of the two draw methods
 * claims the next free group of four vertices at quadIndex. It writes positions, a rising
 * z_offset, one color and atlas UVs, then advances quadIndex; once numTotalQuads quads are used,
 * later draws are dropped. Initialize must run before Update, because it sets both state fields to
 * GS_INIT, resets sub_state and picks the slow-frame threshold that Update compares against.
 * Update latches next_game_state, computes frame timing in static fields and calls one state
 * handler per frame.
 */
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
		/// <summary>
		/// Draws an axis-aligned quad whose height is cut to a fraction of scale.y around the same
		/// center, and samples the matching centered band of atlas cell tex_index. scale holds
		/// half-extents: the quad spans position.x ± scale.x and, vertically, -position.y ±
		/// scale.y*partial. For example, partial 0.5 with scale.y 20 gives a quad 20 units tall
		/// instead of 40.
		/// </summary>
		public void DrawQuadPartial(Vector2 position, Vector2 scale, Color color, float partial, int tex_index, bool flip)
		{
			// Once every quad up to numTotalQuads is taken, the call writes nothing and leaves
			// quadIndex unchanged, so extra draws disappear without an error.
			if (this.quadIndex < this.numTotalQuads)
			{
				// Each quad owns four consecutive entries in vertices, colors and UVs; quad 3 uses
				// entries 12 to 15.
				int quad_index = this.quadIndex * 4;
				// Vertices 0 and 1 form the left edge and vertices 2 and 3 the right edge.
				this.vertices[quad_index].x = position.x - scale.x;
				this.vertices[quad_index + 1].x = position.x - scale.x;
				this.vertices[quad_index + 2].x = position.x + scale.x;
				this.vertices[quad_index + 3].x = position.x + scale.x;
				// The y coordinate is negated, so a larger position.y places the quad lower in
				// vertex space. Vertices 0 and 3 take the lower y value and vertices 1 and 2 the
				// higher one.
				this.vertices[quad_index].y = -position.y - scale.y * partial;
				this.vertices[quad_index + 1].y = -position.y + scale.y * partial;
				this.vertices[quad_index + 2].y = -position.y + scale.y * partial;
				this.vertices[quad_index + 3].y = -position.y - scale.y * partial;
				// z_offset grows by z_offset_inc before each quad, so each quad gets its own depth
				// in call order, and all four of its vertices share that depth.
				this.z_offset += this.z_offset_inc;
				this.vertices[quad_index].z = (this.vertices[quad_index + 1].z = (this.vertices[quad_index + 2].z = (this.vertices[quad_index + 3].z = this.z_offset)));
				this.colors[quad_index] = (this.colors[quad_index + 1] = (this.colors[quad_index + 2] = (this.colors[quad_index + 3] = color)));
				// The y coordinates of the atlas cell's two corners bound the texture band sampled
				// below.
				float from = this.atlas_left_top[tex_index].y;
				float to = this.atlas_right_bottom[tex_index].y;
				// The weights are symmetric about 0.5. Partial 1 gives 0 and 1, the full cell
				// height, while partial 0.5 gives 0.25 and 0.75, the middle half. This matches the
				// shortened quad, so the texture is cropped rather than squashed.
				float uv_top = WeightedAverage(from, to, 0.5f - partial * 0.5f);
				float uv_bottom = WeightedAverage(from, to, 0.5f + partial * 0.5f);
				// The x UVs are identical in both branches; flip only swaps which edge gets
				// uv_top, which mirrors the image vertically and never horizontally.
				if (!flip)
				{
					this.UVs[quad_index].x = this.atlas_left_top[tex_index].x;
					this.UVs[quad_index + 1].x = this.atlas_left_top[tex_index].x;
					this.UVs[quad_index + 2].x = this.atlas_right_bottom[tex_index].x;
					this.UVs[quad_index + 3].x = this.atlas_right_bottom[tex_index].x;
					// Unflipped: the top vertices take uv_top and the bottom ones uv_bottom.
					this.UVs[quad_index + 2].y = uv_top;
					this.UVs[quad_index + 3].y = uv_bottom;
					this.UVs[quad_index].y = uv_bottom;
					this.UVs[quad_index + 1].y = uv_top;
				}
				else
				{
					this.UVs[quad_index].x = this.atlas_left_top[tex_index].x;
					this.UVs[quad_index + 1].x = this.atlas_left_top[tex_index].x;
					this.UVs[quad_index + 2].x = this.atlas_right_bottom[tex_index].x;
					this.UVs[quad_index + 3].x = this.atlas_right_bottom[tex_index].x;
					// Flipped: vertices 0 and 3, which sit at the lower y, take uv_top instead of
					// uv_bottom.
					this.UVs[quad_index].y = uv_top;
					this.UVs[quad_index + 1].y = uv_bottom;
					this.UVs[quad_index + 2].y = uv_bottom;
					this.UVs[quad_index + 3].y = uv_top;
				}
				// This method never resets quadIndex or z_offset; here both only increase.
				this.quadIndex++;
			}
		}

		
		/// <summary>
		/// Works like DrawQuadPartial, but first rotates the four corner offsets (±scale.x,
		/// ±scale.y*partial) about position by rotation radians. In the negated-y vertex space,
		/// each offset (ox, oy) becomes (ox·cos + oy·sin, −ox·sin + oy·cos). With rotation 0, sin
		/// is 0 and cos is 1, so every corner equals the one DrawQuadPartial would write.
		/// </summary>
		public void DrawQuadPartialRotated(Vector2 position, Vector2 scale, float rotation, Color color, float partial, int tex_index, bool flip)
		{
			// Quads past numTotalQuads are dropped, just as in DrawQuadPartial.
			if (this.quadIndex < this.numTotalQuads)
			{
				// Sine and cosine are computed once and reused for all eight corner coordinates.
				float sinr = Mathf.Sin(rotation);
				float cosr = Mathf.Cos(rotation);
				int quad_index = this.quadIndex * 4;
				// Vertex 0 has offset (−scale.x, −scale.y*partial), which gives x = −cos·scale.x −
				// sin·scale.y*partial, the first row of the rotation.
				this.vertices[quad_index].x = position.x - cosr * scale.x - sinr * scale.y * partial;
				this.vertices[quad_index + 1].x = position.x - cosr * scale.x + sinr * scale.y * partial;
				this.vertices[quad_index + 2].x = position.x + cosr * scale.x + sinr * scale.y * partial;
				this.vertices[quad_index + 3].x = position.x + cosr * scale.x - sinr * scale.y * partial;
				// Each sin·scale.x term takes the sign opposite to the corner's x offset, as the
				// second row of the rotation requires: left corners add it and right corners
				// subtract it.
				this.vertices[quad_index].y = -position.y - cosr * scale.y * partial + sinr * scale.x;
				this.vertices[quad_index + 1].y = -position.y + cosr * scale.y * partial + sinr * scale.x;
				this.vertices[quad_index + 2].y = -position.y + cosr * scale.y * partial - sinr * scale.x;
				this.vertices[quad_index + 3].y = -position.y - cosr * scale.y * partial - sinr * scale.x;
				this.z_offset += this.z_offset_inc;
				this.vertices[quad_index].z = (this.vertices[quad_index + 1].z = (this.vertices[quad_index + 2].z = (this.vertices[quad_index + 3].z = this.z_offset)));
				this.colors[quad_index] = (this.colors[quad_index + 1] = (this.colors[quad_index + 2] = (this.colors[quad_index + 3] = color)));
				float from = this.atlas_left_top[tex_index].y;
				float to = this.atlas_right_bottom[tex_index].y;
				// UVs are computed exactly as in DrawQuadPartial and are not rotated. The texture
				// turns with the quad because each UV stays tied to the same corner.
				float uv_top = WeightedAverage(from, to, 0.5f - partial * 0.5f);
				float uv_bottom = WeightedAverage(from, to, 0.5f + partial * 0.5f);
				if (!flip)
				{
					this.UVs[quad_index].x = this.atlas_left_top[tex_index].x;
					this.UVs[quad_index + 1].x = this.atlas_left_top[tex_index].x;
					this.UVs[quad_index + 2].x = this.atlas_right_bottom[tex_index].x;
					this.UVs[quad_index + 3].x = this.atlas_right_bottom[tex_index].x;
					this.UVs[quad_index + 2].y = uv_top;
					this.UVs[quad_index + 3].y = uv_bottom;
					this.UVs[quad_index].y = uv_bottom;
					this.UVs[quad_index + 1].y = uv_top;
				}
				else
				{
					this.UVs[quad_index].x = this.atlas_left_top[tex_index].x;
					this.UVs[quad_index + 1].x = this.atlas_left_top[tex_index].x;
					this.UVs[quad_index + 2].x = this.atlas_right_bottom[tex_index].x;
					this.UVs[quad_index + 3].x = this.atlas_right_bottom[tex_index].x;
					this.UVs[quad_index].y = uv_top;
					this.UVs[quad_index + 1].y = uv_bottom;
					this.UVs[quad_index + 2].y = uv_bottom;
					this.UVs[quad_index + 3].y = uv_top;
				}
				this.quadIndex++;
			}
		}

		
		/// <summary>
		/// Zeroes every glyph entry, then writes fixed atlas rectangles, offsets and advances for a
		/// set of character codes. The explicit writes reach index 96, so char_infos must hold more
		/// than 96 entries, and NUM_TEXT_CHARS must not exceed its length.
		/// </summary>
		public void InitCharInfo()
		{
			// Zeroing first means any code not listed below, such as 35 to 38, 40 to 42, 61, 64 or
			// 91 to 94, keeps zero size and zero xadvance instead of values left over from an
			// earlier call.
			for (int i = 0; i < RGame.NUM_TEXT_CHARS; i++)
			{
				this.char_infos[i].x = 0;
				this.char_infos[i].y = 0;
				this.char_infos[i].width = 0;
				this.char_infos[i].height = 0;
				this.char_infos[i].xoffset = 0;
				this.char_infos[i].yoffset = 0;
				this.char_infos[i].xadvance = 0;
			}
			this.char_infos[32].x = 379;
			this.char_infos[32].y = 0;
			this.char_infos[32].width = 3;
			this.char_infos[32].height = 3;
			this.char_infos[32].xoffset = -1;
			this.char_infos[32].yoffset = 79;
			this.char_infos[32].xadvance = 59;
			this.char_infos[33].x = 361;
			this.char_infos[33].y = 0;
			this.char_infos[33].width = 17;
			this.char_infos[33].height = 52;
			this.char_infos[33].xoffset = -1;
			this.char_infos[33].yoffset = 29;
			this.char_infos[33].xadvance = 25;
			this.char_infos[34].x = 281;
			this.char_infos[34].y = 318;
			this.char_infos[34].width = 37;
			this.char_infos[34].height = 21;
			this.char_infos[34].xoffset = -1;
			this.char_infos[34].yoffset = 20;
			this.char_infos[34].xadvance = 45;
			this.char_infos[39].x = 319;
			this.char_infos[39].y = 318;
			this.char_infos[39].width = 17;
			this.char_infos[39].height = 21;
			this.char_infos[39].xoffset = -1;
			this.char_infos[39].yoffset = 20;
			this.char_infos[39].xadvance = 25;
			this.char_infos[43].x = 60;
			this.char_infos[43].y = 328;
			this.char_infos[43].width = 52;
			this.char_infos[43].height = 52;
			this.char_infos[43].xoffset = -1;
			this.char_infos[43].yoffset = 29;
			this.char_infos[43].xadvance = 59;
			this.char_infos[44].x = 263;
			this.char_infos[44].y = 318;
			this.char_infos[44].width = 17;
			this.char_infos[44].height = 27;
			this.char_infos[44].xoffset = -1;
			this.char_infos[44].yoffset = 64;
			this.char_infos[44].xadvance = 25;
			this.char_infos[45].x = 176;
			this.char_infos[45].y = 371;
			this.char_infos[45].width = 32;
			this.char_infos[45].height = 12;
			this.char_infos[45].xoffset = -1;
			this.char_infos[45].yoffset = 49;
			this.char_infos[45].xadvance = 40;
			this.char_infos[46].x = 355;
			this.char_infos[46].y = 318;
			this.char_infos[46].width = 17;
			this.char_infos[46].height = 17;
			this.char_infos[46].xoffset = -1;
			this.char_infos[46].yoffset = 64;
			this.char_infos[46].xadvance = 25;
			this.char_infos[47].x = 0;
			this.char_infos[47].y = 116;
			this.char_infos[47].width = 62;
			this.char_infos[47].height = 52;
			this.char_infos[47].xoffset = -1;
			this.char_infos[47].yoffset = 29;
			this.char_infos[47].xadvance = 69;
			this.char_infos[48].x = 63;
			this.char_infos[48].y = 106;
			this.char_infos[48].width = 62;
			this.char_infos[48].height = 52;
			this.char_infos[48].xoffset = -1;
			this.char_infos[48].yoffset = 29;
			this.char_infos[48].xadvance = 69;
			this.char_infos[49].x = 214;
			this.char_infos[49].y = 318;
			this.char_infos[49].width = 17;
			this.char_infos[49].height = 52;
			this.char_infos[49].xoffset = -1;
			this.char_infos[49].yoffset = 29;
			this.char_infos[49].xadvance = 25;
			this.char_infos[50].x = 189;
			this.char_infos[50].y = 106;
			this.char_infos[50].width = 62;
			this.char_infos[50].height = 52;
			this.char_infos[50].xoffset = -1;
			this.char_infos[50].yoffset = 29;
			this.char_infos[50].xadvance = 69;
			this.char_infos[51].x = 235;
			this.char_infos[51].y = 0;
			this.char_infos[51].width = 62;
			this.char_infos[51].height = 52;
			this.char_infos[51].xoffset = -1;
			this.char_infos[51].yoffset = 29;
			this.char_infos[51].xadvance = 69;
			this.char_infos[52].x = 315;
			this.char_infos[52].y = 106;
			this.char_infos[52].width = 62;
			this.char_infos[52].height = 52;
			this.char_infos[52].xoffset = -1;
			this.char_infos[52].yoffset = 29;
			this.char_infos[52].xadvance = 64;
			this.char_infos[53].x = 0;
			this.char_infos[53].y = 169;
			this.char_infos[53].width = 62;
			this.char_infos[53].height = 52;
			// This entry uses an xoffset of -2, while every other entry below uses -1.
			this.char_infos[53].xoffset = -2;
			this.char_infos[53].yoffset = 29;
			this.char_infos[53].xadvance = 69;
			this.char_infos[54].x = 63;
			this.char_infos[54].y = 159;
			this.char_infos[54].width = 62;
			this.char_infos[54].height = 52;
			this.char_infos[54].xoffset = -1;
			this.char_infos[54].yoffset = 29;
			this.char_infos[54].xadvance = 69;
			this.char_infos[55].x = 126;
			this.char_infos[55].y = 159;
			this.char_infos[55].width = 62;
			this.char_infos[55].height = 52;
			this.char_infos[55].xoffset = -1;
			this.char_infos[55].yoffset = 29;
			this.char_infos[55].xadvance = 69;
			this.char_infos[56].x = 189;
			this.char_infos[56].y = 159;
			this.char_infos[56].width = 62;
			this.char_infos[56].height = 52;
			this.char_infos[56].xoffset = -1;
			this.char_infos[56].yoffset = 29;
			this.char_infos[56].xadvance = 69;
			this.char_infos[57].x = 252;
			this.char_infos[57].y = 159;
			this.char_infos[57].width = 62;
			this.char_infos[57].height = 52;
			this.char_infos[57].xoffset = -1;
			this.char_infos[57].yoffset = 29;
			this.char_infos[57].xadvance = 69;
			this.char_infos[58].x = 232;
			this.char_infos[58].y = 318;
			this.char_infos[58].width = 17;
			this.char_infos[58].height = 52;
			this.char_infos[58].xoffset = -1;
			this.char_infos[58].yoffset = 29;
			this.char_infos[58].xadvance = 25;
			this.char_infos[59].x = 0;
			this.char_infos[59].y = 0;
			this.char_infos[59].width = 17;
			// This entry is 62 tall, while its neighbours use 52.
			this.char_infos[59].height = 62;
			this.char_infos[59].xoffset = -1;
			this.char_infos[59].yoffset = 29;
			this.char_infos[59].xadvance = 25;
			this.char_infos[60].x = 0;
			this.char_infos[60].y = 328;
			this.char_infos[60].width = 59;
			this.char_infos[60].height = 52;
			this.char_infos[60].xoffset = -1;
			this.char_infos[60].yoffset = 29;
			this.char_infos[60].xadvance = 67;
			this.char_infos[62].x = 315;
			this.char_infos[62].y = 265;
			this.char_infos[62].width = 59;
			this.char_infos[62].height = 52;
			this.char_infos[62].xoffset = -1;
			this.char_infos[62].yoffset = 29;
			this.char_infos[62].xadvance = 67;
			this.char_infos[63].x = 166;
			this.char_infos[63].y = 318;
			this.char_infos[63].width = 47;
			this.char_infos[63].height = 52;
			this.char_infos[63].xoffset = -1;
			this.char_infos[63].yoffset = 29;
			this.char_infos[63].xadvance = 54;
			this.char_infos[65].x = 0;
			this.char_infos[65].y = 222;
			this.char_infos[65].width = 62;
			this.char_infos[65].height = 52;
			this.char_infos[65].xoffset = -1;
			this.char_infos[65].yoffset = 29;
			this.char_infos[65].xadvance = 69;
			this.char_infos[66].x = 63;
			this.char_infos[66].y = 212;
			this.char_infos[66].width = 62;
			this.char_infos[66].height = 52;
			this.char_infos[66].xoffset = -1;
			this.char_infos[66].yoffset = 29;
			this.char_infos[66].xadvance = 69;
			this.char_infos[67].x = 252;
			this.char_infos[67].y = 53;
			this.char_infos[67].width = 62;
			this.char_infos[67].height = 52;
			this.char_infos[67].xoffset = -1;
			this.char_infos[67].yoffset = 29;
			this.char_infos[67].xadvance = 69;
			this.char_infos[68].x = 189;
			this.char_infos[68].y = 212;
			this.char_infos[68].width = 62;
			this.char_infos[68].height = 52;
			this.char_infos[68].xoffset = -1;
			this.char_infos[68].yoffset = 29;
			this.char_infos[68].xadvance = 69;
			this.char_infos[69].x = 252;
			this.char_infos[69].y = 212;
			this.char_infos[69].width = 62;
			this.char_infos[69].height = 52;
			this.char_infos[69].xoffset = -1;
			this.char_infos[69].yoffset = 29;
			this.char_infos[69].xadvance = 69;
			this.char_infos[70].x = 315;
			this.char_infos[70].y = 212;
			this.char_infos[70].width = 62;
			this.char_infos[70].height = 52;
			this.char_infos[70].xoffset = -1;
			this.char_infos[70].yoffset = 29;
			this.char_infos[70].xadvance = 69;
			this.char_infos[71].x = 0;
			this.char_infos[71].y = 275;
			this.char_infos[71].width = 62;
			this.char_infos[71].height = 52;
			this.char_infos[71].xoffset = -1;
			this.char_infos[71].yoffset = 29;
			this.char_infos[71].xadvance = 69;
			this.char_infos[72].x = 63;
			this.char_infos[72].y = 265;
			this.char_infos[72].width = 62;
			this.char_infos[72].height = 52;
			this.char_infos[72].xoffset = -1;
			this.char_infos[72].yoffset = 29;
			this.char_infos[72].xadvance = 69;
			this.char_infos[73].x = 250;
			this.char_infos[73].y = 318;
			this.char_infos[73].width = 12;
			this.char_infos[73].height = 52;
			this.char_infos[73].xoffset = -1;
			this.char_infos[73].yoffset = 29;
			this.char_infos[73].xadvance = 20;
			this.char_infos[74].x = 113;
			this.char_infos[74].y = 318;
			this.char_infos[74].width = 52;
			this.char_infos[74].height = 52;
			this.char_infos[74].xoffset = -1;
			this.char_infos[74].yoffset = 29;
			this.char_infos[74].xadvance = 59;
			this.char_infos[75].x = 126;
			this.char_infos[75].y = 265;
			this.char_infos[75].width = 62;
			this.char_infos[75].height = 52;
			this.char_infos[75].xoffset = -1;
			this.char_infos[75].yoffset = 29;
			this.char_infos[75].xadvance = 69;
			this.char_infos[76].x = 189;
			this.char_infos[76].y = 265;
			this.char_infos[76].width = 62;
			this.char_infos[76].height = 52;
			this.char_infos[76].xoffset = -1;
			this.char_infos[76].yoffset = 29;
			this.char_infos[76].xadvance = 69;
			this.char_infos[77].x = 163;
			this.char_infos[77].y = 0;
			this.char_infos[77].width = 71;
			this.char_infos[77].height = 52;
			this.char_infos[77].xoffset = -1;
			this.char_infos[77].yoffset = 29;
			this.char_infos[77].xadvance = 79;
			this.char_infos[78].x = 252;
			this.char_infos[78].y = 265;
			this.char_infos[78].width = 62;
			this.char_infos[78].height = 52;
			this.char_infos[78].xoffset = -1;
			this.char_infos[78].yoffset = 29;
			this.char_infos[78].xadvance = 69;
			this.char_infos[79].x = 298;
			this.char_infos[79].y = 0;
			this.char_infos[79].width = 62;
			this.char_infos[79].height = 52;
			this.char_infos[79].xoffset = -1;
			this.char_infos[79].yoffset = 29;
			this.char_infos[79].xadvance = 69;
			this.char_infos[80].x = 0;
			this.char_infos[80].y = 63;
			this.char_infos[80].width = 62;
			this.char_infos[80].height = 52;
			this.char_infos[80].xoffset = -1;
			this.char_infos[80].yoffset = 29;
			this.char_infos[80].xadvance = 69;
			this.char_infos[81].x = 18;
			this.char_infos[81].y = 0;
			this.char_infos[81].width = 72;
			this.char_infos[81].height = 52;
			this.char_infos[81].xoffset = -1;
			this.char_infos[81].yoffset = 29;
			this.char_infos[81].xadvance = 74;
			this.char_infos[82].x = 63;
			this.char_infos[82].y = 53;
			this.char_infos[82].width = 62;
			this.char_infos[82].height = 52;
			this.char_infos[82].xoffset = -1;
			this.char_infos[82].yoffset = 29;
			this.char_infos[82].xadvance = 69;
			this.char_infos[83].x = 126;
			this.char_infos[83].y = 53;
			this.char_infos[83].width = 62;
			this.char_infos[83].height = 52;
			this.char_infos[83].xoffset = -1;
			this.char_infos[83].yoffset = 29;
			this.char_infos[83].xadvance = 69;
			this.char_infos[84].x = 189;
			this.char_infos[84].y = 53;
			this.char_infos[84].width = 62;
			this.char_infos[84].height = 52;
			this.char_infos[84].xoffset = -1;
			this.char_infos[84].yoffset = 29;
			this.char_infos[84].xadvance = 69;
			this.char_infos[85].x = 315;
			this.char_infos[85].y = 53;
			this.char_infos[85].width = 62;
			this.char_infos[85].height = 52;
			this.char_infos[85].xoffset = -1;
			this.char_infos[85].yoffset = 29;
			this.char_infos[85].xadvance = 69;
			this.char_infos[86].x = 126;
			this.char_infos[86].y = 212;
			this.char_infos[86].width = 62;
			this.char_infos[86].height = 52;
			this.char_infos[86].xoffset = -1;
			this.char_infos[86].yoffset = 29;
			this.char_infos[86].xadvance = 69;
			this.char_infos[87].x = 91;
			this.char_infos[87].y = 0;
			this.char_infos[87].width = 71;
			this.char_infos[87].height = 52;
			this.char_infos[87].xoffset = -1;
			this.char_infos[87].yoffset = 29;
			this.char_infos[87].xadvance = 79;
			this.char_infos[88].x = 126;
			this.char_infos[88].y = 106;
			this.char_infos[88].width = 62;
			this.char_infos[88].height = 52;
			this.char_infos[88].xoffset = -1;
			this.char_infos[88].yoffset = 29;
			this.char_infos[88].xadvance = 69;
			this.char_infos[89].x = 252;
			this.char_infos[89].y = 106;
			this.char_infos[89].width = 62;
			this.char_infos[89].height = 52;
			this.char_infos[89].xoffset = -1;
			this.char_infos[89].yoffset = 29;
			this.char_infos[89].xadvance = 69;
			this.char_infos[90].x = 315;
			this.char_infos[90].y = 159;
			this.char_infos[90].width = 62;
			this.char_infos[90].height = 52;
			this.char_infos[90].xoffset = -1;
			this.char_infos[90].yoffset = 29;
			this.char_infos[90].xadvance = 69;
			this.char_infos[95].x = 113;
			this.char_infos[95].y = 371;
			this.char_infos[95].width = 62;
			this.char_infos[95].height = 12;
			this.char_infos[95].xoffset = -1;
			this.char_infos[95].yoffset = 69;
			this.char_infos[95].xadvance = 69;
			this.char_infos[96].x = 337;
			this.char_infos[96].y = 318;
			this.char_infos[96].width = 17;
			this.char_infos[96].height = 21;
			this.char_infos[96].xoffset = -1;
			this.char_infos[96].yoffset = 20;
			this.char_infos[96].xadvance = 25;
		}
		
		/// <summary>
		/// Resets run state and starts the camera, starfield, music, UI colors and platform
		/// services, so it must run before the first Update. Both game_state and next_game_state
		/// start at GS_INIT, and Update's first latch keeps that value.
		/// </summary>
		public void Initialize()
		{
			this.game_state = (this.next_game_state = GameState.GS_INIT);
			this.wave_num = 1;
			this.state_timer = 0f;
			this.sub_state = 0;
			// The camera bounds span (0,45) to (1280,675); SCREEN_CENTER is passed as the other
			// three positions.
			Vector2 bounds_min = Vector2.right * 0f + Vector2.up * 45f;
			Vector2 bounds_max = Vector2.right * 1280f + Vector2.up * 675f;
			this.camera.InitializeCamera(RGame.SCREEN_CENTER, RGame.SCREEN_CENTER, bounds_min, bounds_max, RGame.SCREEN_CENTER, 1f);
			this.StarfieldInit();
			this.PlayMusicTrack(6);
			// The two fades are 0.55 and 0.35 normally, and 0.45 and 0.3 when game_manager.ipad is
			// set.
			this.OVERLAY_BTN_FADE1 = ((!this.game_manager.ipad) ? 0.55f : 0.45f);
			this.OVERLAY_BTN_FADE2 = ((!this.game_manager.ipad) ? 0.35f : 0.3f);
			this.hyper_mode = false;
			// hyper_mode off and difficulty -1 are both set before UpdateUIColors runs.
			this.difficulty = -1;
			this.UpdateUIColors();
			this.enemy_manager.UpdateParticlesAmount();
			// Picks the frame time above which Update flags a slow frame. ipowerful 0 gives about
			// 1/30 s, 1 gives 1/40 s and any other value 1/50 s, so a higher tier reports slowness
			// at shorter frame times.
			switch (this.game_manager.ipowerful)
			{
			case 0:
				this.FRAMETIME_TOO_SLOW = 0.033333335f;
				break;
			case 1:
				this.FRAMETIME_TOO_SLOW = 0.025f;
				break;
			default:
				this.FRAMETIME_TOO_SLOW = 0.02f;
				break;
			}
			// InitPlatform is called before StartGameServices.
			GameServices.InitPlatform();
			this.StartGameServices();
			this.paused = false;
		}
		
		/// <summary>
		/// Runs one frame: latches the requested state, derives frame timing, handles touch and
		/// timers, then calls at most one state handler. A handler that sets next_game_state only
		/// changes which handler runs on the next frame.
		/// </summary>
		public void Update()
		{
			this.game_state = this.next_game_state;
			// Caps deltaTime at FRAMETIME_MINIMUM, so a long stall counts as no more than that
			// much time in everything driven by FRAMETIME_ACTUAL.
			RGame.FRAMETIME_ACTUAL = Mathf.Min(RGame.FRAMETIME_MINIMUM, Time.deltaTime);
			// Compared with the tier threshold chosen in Initialize; at tier 0, a 40 ms frame
			// exceeds 1/30 s and sets slow_frametime.
			if (RGame.FRAMETIME_ACTUAL > this.FRAMETIME_TOO_SLOW)
			{
				this.slow_frametime = true;
			}
			else
			{
				this.slow_frametime = false;
			}
			// Expresses this frame as a multiple of FRAMETIME_IDEAL, capped at
			// FRAMETIME_RATIO_MAXIMUM; a frame twice the ideal length gives 2 unless the cap is
			// lower.
			RGame.FRAMETIME_RATIO = Mathf.Min(RGame.FRAMETIME_ACTUAL / RGame.FRAMETIME_IDEAL, RGame.FRAMETIME_RATIO_MAXIMUM);
			this.UpdateTouch();
			// Counts down achieve_timer by the capped frame time and holds it at 0 instead of
			// letting it go negative.
			this.achieve_timer = Mathf.Max(0f, this.achieve_timer - RGame.FRAMETIME_ACTUAL);
			// The MoreGames checks run in every state except gameplay and init.
			if (this.game_state != GameState.GS_GAMEPLAY && this.game_state != GameState.GS_INIT)
			{
				MoreGames.CheckWWW(false);
				MoreGames.CheckNewsWWW();
			}
			// A state without a case here runs no handler for the frame.
			switch (this.game_state)
			{
			case GameState.GS_INIT:
				// Initialize leaves sub_state at 0, so the first frame raises it to 1 and the
				// second to 2, which passes the test. The main menu handler first runs on the
				// third frame.
				this.sub_state++;
				if (this.sub_state > 1)
				{
					this.next_game_state = GameState.GS_MAIN_MENU;
					MoreGames.DownloadGameList(9);
					// sub_state and state_timer are cleared so the main menu starts counting from
					// zero.
					this.sub_state = 0;
					this.state_timer = 0f;
				}
				break;
			case GameState.GS_MAIN_MENU:
				this.MainMenuUpdate();
				break;
			case GameState.GS_MODE_SELECT:
				this.ModeSelectUpdate();
				break;
			case GameState.GS_WAVE_SELECT:
				this.WaveSelectUpdate();
				break;
			case GameState.GS_STORY:
				this.StoryUpdate();
				break;
			case GameState.GS_OPTIONS:
				this.OptionsUpdate();
				break;
			case GameState.GS_OPTIONS2:
				this.Options2Update();
				break;
			case GameState.GS_CONTROLS:
				this.ControlsUpdate();
				break;
			case GameState.GS_GAMEPLAY:
				this.GameplayUpdate();
				break;
			case GameState.GS_ENDING:
				this.EndingUpdate();
				break;
			case GameState.GS_MUSIC_PLAYER:
				this.MusicPlayerUpdate();
				break;
			case GameState.GS_ACHIEVEMENTS:
				this.AchievementsUpdate();
				break;
			case GameState.GS_UNLOCKS:
				this.UnlocksUpdate();
				break;
			case GameState.GS_MORE_GAMES:
				this.MoreGamesUpdate();
				break;
			case GameState.GS_SURVIVAL_SELECT:
				this.SurvivalSelectUpdate();
				break;
			case GameState.GS_SURVIVAL_INFO:
				this.SurvivalInfoUpdate();
				break;
			}
			// Keys active only in the editor: Return adds 10000 victory points and A calls
			// AchieveCheat, each pulsing the overlay. Space saves a screenshot at four times
			// screen resolution, named with the time since level load.
			if (Application.isEditor)
			{
				if (Input.GetKeyDown(KeyCode.Return))
				{
					this.victory_points += 10000L;
					this.overlay_victory_pulse = 1f;
				}
				if (Input.GetKeyDown(KeyCode.A))
				{
					this.achievements.AchieveCheat();
					this.overlay_victory_pulse = 1f;
				}
				if (Input.GetKeyDown(KeyCode.Space))
				{
					Application.CaptureScreenshot("screenshots/ss_" + Time.timeSinceLevelLoad.ToString() + ".png", 4);
				}
			}
		}
		
		/// <summary>
		/// Totals the victory points still needed for everything that is locked. Each of the ten
		/// unlock slots that is neither coming soon nor complete adds its unlock_vp, and each stats
		/// slot 1 to 4 with high_wave below 1 adds (j+1)*100. Each of the three locked survival
		/// entries adds SURVIVAL_COST.
		/// </summary>
		public long GetRemainingVPUnlocks()
		{
			long total = 0L;
			for (int i = 0; i < 10; i++)
			{
				if (!this.unlocks.unlock_coming_soon[i] && !this.unlocks.unlock_complete[i])
				{
					total += this.unlocks.unlock_vp[i];
				}
			}
			// Slot 0 is skipped; slots 1 to 4 add 200, 300, 400 and 500, so this loop adds at most
			// 1400.
			for (int j = 1; j < 5; j++)
			{
				if (this.stats[j].high_wave < 1)
				{
					total += (j + 1) * 100;
				}
			}
			for (int k = 0; k < 3; k++)
			{
				if (this.survival_locked[k])
				{
					total += RGame.SURVIVAL_COST;
				}
			}
			// When nothing counts as locked, the result is 0.
			return total;
		}
	}
}
