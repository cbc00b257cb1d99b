/*
 * Builds and fills the vertex, UV, color and triangle-index arrays for atlas-textured quads.
 * InitXArrays allocates three kinds of buffer: one large staging buffer, a ladder of bucket
 * buffers that grow in size, each with a fixed index list, and a separate overlay buffer. A frame
 * runs StartDrawing, then Draw* calls that each append quads at quadIndex and do nothing once the
 * buffer is full, an optional FadeQuads, and then EndDrawing. EndDrawing picks the smallest bucket
 * that fits, collapses the unused quads, copies the staging data into that bucket, exposes it
 * through the b_ fields and sets meshReset when the bucket changed. Overlay drawing uses
 * StartOverlayDrawing and EndOverlayDrawing on its own fixed buffer and copies nothing. All draw
 * methods share quadIndex, numTotalQuads, z_offset and the vertices/UVs/colors references, so
 * whichever Start method ran last decides where quads are written.
 */
using UnityEngine;

namespace Ralvelia {
	public partial class RGame {
	
		/// <summary>
		/// Must run before any Start or Draw call, because every array the draw methods write into
		/// is allocated here. It also builds the triangle index lists once. Only positions, UVs and
		/// colors change per frame, which is why EndDrawing copies just those three arrays.
		/// </summary>
		public void InitXArrays() {
	
			// ipowerful sets how many quads each bucket adds over the one before it. Any value
			// outside 0 to 3 leaves X_QUADS_STEP at whatever it held before.
			switch (game_manager.ipowerful) {
				case 0:
				case 1: X_QUADS_STEP = 64; break;
				case 2: X_QUADS_STEP = 96; break;
				case 3: X_QUADS_STEP = 128; break;

			}

			
			// Staging capacity equals the size of bucket index 39. EndDrawing copies numTotalQuads
			// * 4 elements out of staging, so a chosen bucket must not be larger than this.
			MXnumQuads = X_QUADS_MIN + 39 * X_QUADS_STEP;
			
			MXvertices = new Vector3[MXnumQuads * 4];
			MXUVs = new Vector2[MXnumQuads * 4];
			MXcolors = new Color[MXnumQuads * 4];
			MXtriIndices = new int[MXnumQuads * 6];

			// Bucket x holds X_QUADS_MIN + x * X_QUADS_STEP quads. For example, with a step of 64,
			// bucket 3 holds X_QUADS_MIN + 192 quads, with 4 vertices and 6 indices per quad.
			for (int x = 0; x < X_STEPS; x++) {


				int num_quads = X_QUADS_MIN + x * X_QUADS_STEP;
				XnumQuads[x] = num_quads;
				
				Xvertices[x] = new Vector3[num_quads * 4];
				XUVs[x] = new Vector2[num_quads * 4];
				Xcolors[x] = new Color[num_quads * 4];
				XtriIndices[x] = new int[num_quads * 6];
				
				// The draw methods place corners 0 to 3 at left-bottom, left-top, right-top and
				// right-bottom in the y-up vertex space. Indices (0,1,3) and (3,1,2) split each
				// quad along the 1–3 diagonal into two triangles with the same winding.
				for (int i = 0; i < num_quads; i++) {
					XtriIndices[x][i * 6] = i * 4;
					XtriIndices[x][i * 6 + 1] = i * 4 + 1;
					XtriIndices[x][i * 6 + 2] = i * 4 + 3;
					XtriIndices[x][i * 6 + 3] = i * 4 + 3;
					XtriIndices[x][i * 6 + 4] = i * 4 + 1;
					XtriIndices[x][i * 6 + 5] = i * 4 + 2;
				}
			}

			// The staging buffer gets the same two-triangle pattern, so it can also be rendered
			// directly if handed out.
			for (int i = 0; i < MXnumQuads; i++) {
				MXtriIndices[i * 6] = i * 4;
				MXtriIndices[i * 6 + 1] = i * 4 + 1;
				MXtriIndices[i * 6 + 2] = i * 4 + 3;
				MXtriIndices[i * 6 + 3] = i * 4 + 3;
				MXtriIndices[i * 6 + 4] = i * 4 + 1;
				MXtriIndices[i * 6 + 5] = i * 4 + 2;
			}
			

			// Until EndDrawing runs, the active references point at bucket 0. meshReset starts
			// true and prevXSteps starts at bucket 0.
			vertices = Xvertices[0];
			UVs = XUVs[0];
			colors = Xcolors[0];
			triIndices = XtriIndices[0];
			numTotalQuads = XnumQuads[0];

			prevXSteps = 0;
			meshReset = true;
			

			// init overlay ui


			
			{
				// The overlay buffer has a fixed capacity and no buckets. Its contents are drawn
				// in place, not copied.
				int num_quads = OVERLAY_UI_MAX_QUADS;
				
				u_vertices = new Vector3[num_quads * 4];
				u_UVs = new Vector2[num_quads * 4];
				u_colors = new Color[num_quads * 4];
				u_triIndices = new int[num_quads * 6];
				
				for (int i = 0; i < num_quads; i++) {
					u_triIndices[i * 6] = i * 4;
					u_triIndices[i * 6 + 1] = i * 4 + 1;
					u_triIndices[i * 6 + 2] = i * 4 + 3;
					u_triIndices[i * 6 + 3] = i * 4 + 3;
					u_triIndices[i * 6 + 4] = i * 4 + 1;
					u_triIndices[i * 6 + 5] = i * 4 + 2;
				}
			}
		}
	
		/// <summary>
		/// z_offset is reset only here. Every draw call adds z_offset_inc to it, so without this
		/// call depth keeps accumulating across frames.
		/// </summary>
		public void DrawingInit() {
			z_offset = 1;
		}
	
		/// <summary>
		/// Redirects all draw calls into the full-size staging arrays and raises the capacity to
		/// MXnumQuads. triIndices is not changed here, because the copy in EndDrawing pairs the
		/// data with a bucket's own index list.
		/// </summary>
		public void StartDrawing () {
			numTotalQuads = MXnumQuads;
			quadIndex = 0;
			vertices = MXvertices;
			UVs = MXUVs;
			colors = MXcolors;

		}

		/// <summary>
		/// Affects only the quads already drawn into the active buffer, that is, the first
		/// quadIndex * 4 vertices. RGB is scaled and alpha is left alone, while z is pushed by 150
		/// * (1 - fade). For example, fade 0.5 halves brightness and adds 75 to z, and fade 1
		/// changes nothing. Quads drawn after this call are not faded.
		/// </summary>
		public void FadeQuads(float fade) {
			end_index = quadIndex * 4;
			for (int i = 0; i < end_index; i++) {
				colors[i].r *= fade;
				colors[i].g *= fade;
				colors[i].b *= fade;
				vertices[i].z += 150f * (1f - fade);
			}
		}

		public void EndDrawing () {


		
			// This is a ceiling division of the quads beyond X_QUADS_MIN by the step, and
			// quadIndex ≤ X_QUADS_MIN stays in bucket 0. For example, quadIndex = X_QUADS_MIN +
			// 130 with step 64 gives (130 + 63) / 64 = 3, so the bucket holds X_QUADS_MIN + 192
			// quads. The bucket index is clamped to X_STEPS - 1, and quads past that bucket's size
			// are not copied.
			int num_quadpacks = 0;
			if (quadIndex > X_QUADS_MIN) {
				num_quadpacks = (quadIndex - X_QUADS_MIN + (X_QUADS_STEP - 1))/ X_QUADS_STEP;
				if (num_quadpacks >= X_STEPS) {
					num_quadpacks = X_STEPS - 1;
				}
			} 
			
			// numTotalQuads is switched to the bucket size before ZeroOutQuads runs. That makes
			// the zeroing cover exactly the unused tail of the bucket, from quadIndex up to the
			// bucket's end, inside the staging arrays.
			numTotalQuads = X_QUADS_MIN + num_quadpacks * X_QUADS_STEP;
			
			ZeroOutQuads();
			
			// Copies only the bucket's length from the start of staging, so the bucket arrays are
			// overwritten every frame. The b_ fields then hand the bucket out together with its
			// matching index list.
			System.Array.Copy (vertices, Xvertices[num_quadpacks], numTotalQuads * 4);
			System.Array.Copy (UVs, XUVs[num_quadpacks], numTotalQuads * 4);
			System.Array.Copy (colors, Xcolors[num_quadpacks], numTotalQuads * 4);
			b_vertices = Xvertices[num_quadpacks];
			b_UVs = XUVs[num_quadpacks];
			b_colors = Xcolors[num_quadpacks];
			b_triIndices = XtriIndices[num_quadpacks];
			
			// meshReset is true only when the bucket differs from the one chosen by the previous
			// EndDrawing, meaning the vertex count changed. If the same bucket is chosen again it
			// is false.
			if (prevXSteps != num_quadpacks) {
				meshReset = true;
			} else {
				meshReset = false;
			}
			prevXSteps = num_quadpacks;
		}

		/// <summary>
		/// Redirects the draw calls into the u_ arrays with capacity OVERLAY_UI_MAX_QUADS. z_offset
		/// keeps its running value.
		/// </summary>
		public void StartOverlayDrawing() {
			numTotalQuads = OVERLAY_UI_MAX_QUADS;
			quadIndex = 0;
			vertices = u_vertices;
			UVs = u_UVs;
			colors = u_colors;
		}

		/// <summary>
		/// The overlay needs no bucket or copy. This only collapses the slots left unused this
		/// frame.
		/// </summary>
		public void EndOverlayDrawing() {
			ZeroOutQuads();
		}

		/// <summary>
		/// Zeroes only x and y of quads quadIndex through numTotalQuads - 1. Quads left over from
		/// an earlier, busier frame become zero-area points at the origin and draw nothing, while
		/// their z, colors and UVs keep stale values. When quadIndex ≥ numTotalQuads the loop does
		/// nothing.
		/// </summary>
		public void ZeroOutQuads() {
			int quad_index;
			for (int i = quadIndex; i < numTotalQuads; i++) {
				quad_index = i * 4;
				vertices[quad_index].x = 0;
				vertices[quad_index + 1].x = 0;
				vertices[quad_index + 2].x = 0;
				vertices[quad_index + 3].x = 0;
				vertices[quad_index].y = 0;
				vertices[quad_index + 1].y = 0;
				vertices[quad_index + 2].y = 0;
				vertices[quad_index + 3].y = 0;

			}
		}
	
		
		/// <summary>
		/// scale holds half extents. The corner offsets (±scale.x, ±scale.y) are rotated by
		/// rotation, in radians, in the y-down input space, and then y is negated. For example,
		/// rotation 0 gives the same corners as DrawQuad, and rotation π/2 puts corner 0 at
		/// (position.x - scale.y, -position.y + scale.x). When the buffer is full the call draws
		/// nothing.
		/// </summary>
		public void DrawQuadRotated (Vector2 position, Vector2 scale, float rotation, Color color, int tex_index) {
			
			if (quadIndex < numTotalQuads) {
				
				// COMPUTE POINT POSITIONS
				
				float sinr = Mathf.Sin(rotation);
				float cosr = Mathf.Cos(rotation);
				
				
				int quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - cosr * scale.x - sinr * scale.y;
				vertices[quad_index + 1].x = position.x - cosr * scale.x + sinr * scale.y;
				vertices[quad_index + 2].x = position.x + cosr * scale.x + sinr * scale.y;
				vertices[quad_index + 3].x = position.x + cosr * scale.x - sinr * scale.y;
				
				vertices[quad_index].y = -position.y - cosr * scale.y + sinr * scale.x;
				vertices[quad_index + 1].y = -position.y + cosr * scale.y + sinr * scale.x;
				vertices[quad_index + 2].y = -position.y + cosr * scale.y - sinr * scale.x;
				vertices[quad_index + 3].y = -position.y - cosr * scale.y - sinr * scale.x;
				
				// Every quad advances z_offset before using it, so consecutive quads sit
				// z_offset_inc apart in draw order.
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
				

				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				
				// Left corners 0 and 1 take atlas_left_top.x and right corners 2 and 3 take
				// atlas_right_bottom.x. Upper corners 1 and 2 take atlas_left_top.y and lower
				// corners 0 and 3 take atlas_right_bottom.y. tex_index must be a valid index into
				// both atlas arrays.
				UVs[quad_index].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 2].y = atlas_left_top[tex_index].y;
				UVs[quad_index + 3].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index + 1].y = atlas_left_top[tex_index].y;
				
				quadIndex++;
			}
		}

		/// <summary>
		/// Uses the same geometry and UVs as DrawQuadRotated, then clears alpha on one side edge so
		/// the quad fades across its width.
		/// </summary>
		public void DrawQuadRotatedFadedLR (Vector2 position, Vector2 scale, float rotation, Color color, int tex_index, bool fade_left) {
			
			if (quadIndex < numTotalQuads) {
				
				// COMPUTE POINT POSITIONS
				
				float sinr = Mathf.Sin(rotation);
				float cosr = Mathf.Cos(rotation);
				
				
				int quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - cosr * scale.x - sinr * scale.y;
				vertices[quad_index + 1].x = position.x - cosr * scale.x + sinr * scale.y;
				vertices[quad_index + 2].x = position.x + cosr * scale.x + sinr * scale.y;
				vertices[quad_index + 3].x = position.x + cosr * scale.x - sinr * scale.y;
				
				vertices[quad_index].y = -position.y - cosr * scale.y + sinr * scale.x;
				vertices[quad_index + 1].y = -position.y + cosr * scale.y + sinr * scale.x;
				vertices[quad_index + 2].y = -position.y + cosr * scale.y - sinr * scale.x;
				vertices[quad_index + 3].y = -position.y - cosr * scale.y - sinr * scale.x;
				
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
				
				
				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				// Alpha 0 goes on corners 0 and 1 (the left edge before rotation) or on corners 2
				// and 3 (the right edge). The interpolated vertex colors then ramp from the full
				// color to transparent.
				if (fade_left) {
					colors[quad_index].a = 0;
					colors[quad_index + 1].a = 0;
				} else {
					colors[quad_index + 2].a = 0;
					colors[quad_index + 3].a = 0;
				}
				
				UVs[quad_index].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 2].y = atlas_left_top[tex_index].y;
				UVs[quad_index + 3].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index + 1].y = atlas_left_top[tex_index].y;
				
				quadIndex++;
			}
		}

		/// <summary>
		/// This is DrawQuadRotated with z = depth + z_offset. It still advances z_offset, so quads
		/// given equal depth keep their draw order.
		/// </summary>
		public void DrawQuadRotatedDepth (Vector2 position, float depth, Vector2 scale, float rotation, Color color, int tex_index ) {
			
			if (quadIndex < numTotalQuads) {
				
				// COMPUTE POINT POSITIONS
				
				float sinr = Mathf.Sin(rotation);
				float cosr = Mathf.Cos(rotation);
				
				
				int quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - cosr * scale.x - sinr * scale.y;
				vertices[quad_index + 1].x = position.x - cosr * scale.x + sinr * scale.y;
				vertices[quad_index + 2].x = position.x + cosr * scale.x + sinr * scale.y;
				vertices[quad_index + 3].x = position.x + cosr * scale.x - sinr * scale.y;
				
				vertices[quad_index].y = -position.y - cosr * scale.y + sinr * scale.x;
				vertices[quad_index + 1].y = -position.y + cosr * scale.y + sinr * scale.x;
				vertices[quad_index + 2].y = -position.y + cosr * scale.y - sinr * scale.x;
				vertices[quad_index + 3].y = -position.y - cosr * scale.y - sinr * scale.x;
				
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = depth + z_offset;
				
				
				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				

				
				UVs[quad_index].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 2].y = atlas_left_top[tex_index].y;
				UVs[quad_index + 3].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index + 1].y = atlas_left_top[tex_index].y;
				
				quadIndex++;
			}
		}

		/// <summary>
		/// Draws an axis-aligned quad spanning position ± scale, so the full size is twice scale.
		/// For example, scale (8, 4) gives a 16 by 8 quad.
		/// </summary>
		public void DrawQuad (Vector2 position, Vector2 scale, Color color, int tex_index) {
			
			if (quadIndex < numTotalQuads) {
				
				// COMPUTE POINT POSITIONS
				
				
				
				int quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - scale.x;
				vertices[quad_index + 1].x = position.x - scale.x;
				vertices[quad_index + 2].x = position.x + scale.x;
				vertices[quad_index + 3].x = position.x + scale.x;
				
				vertices[quad_index].y = -position.y - scale.y;
				vertices[quad_index + 1].y = -position.y + scale.y;
				vertices[quad_index + 2].y = -position.y + scale.y;
				vertices[quad_index + 3].y = -position.y - scale.y;
				
				
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
				
				
				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				
				UVs[quad_index].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 2].y = atlas_left_top[tex_index].y;
				UVs[quad_index + 3].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index + 1].y = atlas_left_top[tex_index].y;
				
				quadIndex++;
			}
		}


		/// <summary>
		/// w and h are half extents, and the alpha of color is replaced by a. Color is a struct
		/// passed by value, so the caller's value is unchanged.
		/// </summary>
		public void DrawQuadUI (Vector2 position, float w, float h, Color color, float a, int tex_index) {
			
			if (quadIndex < numTotalQuads) {
				
				// COMPUTE POINT POSITIONS
				color.a = a;
				
				int quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - w;
				vertices[quad_index + 1].x = position.x - w;
				vertices[quad_index + 2].x = position.x + w;
				vertices[quad_index + 3].x = position.x + w;
				
				vertices[quad_index].y = -position.y - h;
				vertices[quad_index + 1].y = -position.y + h;
				vertices[quad_index + 2].y = -position.y + h;
				vertices[quad_index + 3].y = -position.y - h;
				
				
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
				
				
				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				
				UVs[quad_index].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 2].y = atlas_left_top[tex_index].y;
				UVs[quad_index + 3].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index + 1].y = atlas_left_top[tex_index].y;
				
				quadIndex++;
			}
		}

		/// <summary>
		/// Uses the same corner rotation as DrawQuadRotated, with (w, h) as the half extents and a
		/// as the alpha.
		/// </summary>
		public void DrawQuadUIRotated (Vector2 position, float w, float h, float rotation, Color color, float a, int tex_index) {
			
			if (quadIndex < numTotalQuads) {
				
				// COMPUTE POINT POSITIONS
				
				float sinr = Mathf.Sin(rotation);
				float cosr = Mathf.Cos(rotation);
				color.a = a;
				
				int quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - cosr * w - sinr * h;
				vertices[quad_index + 1].x = position.x - cosr * w + sinr * h;
				vertices[quad_index + 2].x = position.x + cosr * w + sinr * h;
				vertices[quad_index + 3].x = position.x + cosr * w - sinr * h;
				
				vertices[quad_index].y = -position.y - cosr * h + sinr * w;
				vertices[quad_index + 1].y = -position.y + cosr * h + sinr * w;
				vertices[quad_index + 2].y = -position.y + cosr * h - sinr * w;
				vertices[quad_index + 3].y = -position.y - cosr * h - sinr * w;
				
				
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
				
				
				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				
				UVs[quad_index].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 2].y = atlas_left_top[tex_index].y;
				UVs[quad_index + 3].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index + 1].y = atlas_left_top[tex_index].y;
				
				quadIndex++;
			}
		}

		/// <summary>
		/// Places the quad exactly like DrawQuadUIRotated. Only the vertical texture coordinates
		/// differ.
		/// </summary>
		public void DrawQuadUIRotatedFlip (Vector2 position, float w, float h, float rotation, Color color, float a, int tex_index) {
			
			if (quadIndex < numTotalQuads) {
				
				// COMPUTE POINT POSITIONS
				
				float sinr = Mathf.Sin(rotation);
				float cosr = Mathf.Cos(rotation);
				color.a = a;
				
				int quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - cosr * w - sinr * h;
				vertices[quad_index + 1].x = position.x - cosr * w + sinr * h;
				vertices[quad_index + 2].x = position.x + cosr * w + sinr * h;
				vertices[quad_index + 3].x = position.x + cosr * w - sinr * h;
				
				vertices[quad_index].y = -position.y - cosr * h + sinr * w;
				vertices[quad_index + 1].y = -position.y + cosr * h + sinr * w;
				vertices[quad_index + 2].y = -position.y + cosr * h - sinr * w;
				vertices[quad_index + 3].y = -position.y - cosr * h - sinr * w;
				
				
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
				
				
				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				
				UVs[quad_index].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
				// Lower corners 0 and 3 take atlas_left_top.y and upper corners 1 and 2 take
				// atlas_right_bottom.y, the reverse of the other methods. This mirrors the image
				// top to bottom, and the x coordinates are unchanged.
				UVs[quad_index].y = atlas_left_top[tex_index].y;
				UVs[quad_index + 1].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index + 2].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index + 3].y = atlas_left_top[tex_index].y;
			
				
				
				quadIndex++;
			}
		}


		/// <summary>
		/// Draws three stacked quads sharing the x span position.x ± scale.x. A bottom cap of
		/// height scale.y sits below -position.y, a middle part of length height sits above it, and
		/// a top cap of height scale.y sits above that. For example, position.y 0, scale.y 4 and
		/// height 20 give y ranges -4..0, 0..20 and 20..24.
		/// </summary>
		public void DrawBarVertical (Vector2 position, Vector2 scale, float height, Color color, int tex_index) {
			
			// All three quads must fit (quadIndex + 2 < numTotalQuads). Otherwise nothing is
			// drawn, rather than a partial bar.
			if (quadIndex < numTotalQuads - 2) {
				
				// COMPUTE POINT POSITIONS
				
				
				
				int quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - scale.x;
				vertices[quad_index + 1].x = position.x - scale.x;
				vertices[quad_index + 2].x = position.x + scale.x;
				vertices[quad_index + 3].x = position.x + scale.x;
				
				vertices[quad_index].y = -position.y - scale.y;
				vertices[quad_index + 1].y = -position.y;
				vertices[quad_index + 2].y = -position.y;
				vertices[quad_index + 3].y = -position.y - scale.y;
				
				
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
				
				
				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				
				UVs[quad_index].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
				// The bottom cap maps the lower half of the atlas entry, from atlas_right_bottom.y
				// up to the midpoint between the two v values.
				UVs[quad_index + 2].y = (atlas_left_top[tex_index].y + atlas_right_bottom[tex_index].y)*0.5f;
				UVs[quad_index + 3].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index + 1].y = UVs[quad_index + 2].y;
				
				quadIndex++;
				
				quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - scale.x;
				vertices[quad_index + 1].x = position.x - scale.x;
				vertices[quad_index + 2].x = position.x + scale.x;
				vertices[quad_index + 3].x = position.x + scale.x;
				
				vertices[quad_index].y = -position.y;
				vertices[quad_index + 1].y = -position.y + height;
				vertices[quad_index + 2].y = -position.y + height;
				vertices[quad_index + 3].y = -position.y;
				
				
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
				
				
				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				
				UVs[quad_index].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
				// Every v of the middle quad is the midpoint, so the texture is sampled along that
				// one horizontal line and stretched over height without distorting the caps.
				UVs[quad_index + 2].y = (atlas_left_top[tex_index].y + atlas_right_bottom[tex_index].y)*0.5f;
				UVs[quad_index + 3].y = UVs[quad_index + 2].y;
				UVs[quad_index].y = UVs[quad_index + 2].y;
				UVs[quad_index + 1].y = UVs[quad_index + 2].y;
				quadIndex++;
				
				
				
				quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - scale.x;
				vertices[quad_index + 1].x = position.x - scale.x;
				vertices[quad_index + 2].x = position.x + scale.x;
				vertices[quad_index + 3].x = position.x + scale.x;
				
				vertices[quad_index].y = -position.y + height;
				vertices[quad_index + 1].y = -position.y + height + scale.y;
				vertices[quad_index + 2].y = -position.y + height + scale.y;
				vertices[quad_index + 3].y = -position.y + height;
				
				
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
				
				
				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				
				UVs[quad_index].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
				// The top cap maps the upper half, from the midpoint to atlas_left_top.y, which
				// mirrors the bottom cap.
				UVs[quad_index + 2].y = atlas_left_top[tex_index].y;
				UVs[quad_index + 3].y = (atlas_left_top[tex_index].y + atlas_right_bottom[tex_index].y)*0.5f;
				UVs[quad_index].y = UVs[quad_index + 3].y;
				UVs[quad_index + 1].y = atlas_left_top[tex_index].y;
				
				quadIndex++;
			}
		}

		/// <summary>
		/// Uses DrawQuadRotated's geometry and UVs, then clears alpha on one chosen edge so the
		/// quad fades from that edge toward the opposite one.
		/// </summary>
		public void DrawQuadRotatedFaded(Vector2 position, Vector2 scale, float rotation, Color color, int tex_index, int dir) {
			if (quadIndex < numTotalQuads) {
				
				// COMPUTE POINT POSITIONS
				
				float sinr = Mathf.Sin(rotation);
				float cosr = Mathf.Cos(rotation);
				
				
				int quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - cosr * scale.x - sinr * scale.y;
				vertices[quad_index + 1].x = position.x - cosr * scale.x + sinr * scale.y;
				vertices[quad_index + 2].x = position.x + cosr * scale.x + sinr * scale.y;
				vertices[quad_index + 3].x = position.x + cosr * scale.x - sinr * scale.y;
				
				vertices[quad_index].y = -position.y - cosr * scale.y + sinr * scale.x;
				vertices[quad_index + 1].y = -position.y + cosr * scale.y + sinr * scale.x;
				vertices[quad_index + 2].y = -position.y + cosr * scale.y - sinr * scale.x;
				vertices[quad_index + 3].y = -position.y - cosr * scale.y - sinr * scale.x;
				
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
				
				
				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				// dir 0 clears the left edge (corners 0 and 1), 1 the upper edge (1 and 2), 2 the
				// right edge (2 and 3) and 3 the lower edge (3 and 0). These edges are taken
				// before rotation in y-up vertex space, and any other value leaves the color
				// opaque.
				switch (dir) {
				case 0:
					colors[quad_index].a = colors[quad_index + 1].a = 0;
					break;
				case 1:
					colors[quad_index + 1].a  = colors[quad_index + 2].a = 0;
					break;
				case 2:
					colors[quad_index + 2].a = colors[quad_index + 3].a = 0;
					break;
				case 3:
					colors[quad_index + 3].a = colors[quad_index].a = 0;
					break;
				}
				
				UVs[quad_index].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
				UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
				UVs[quad_index + 2].y = atlas_left_top[tex_index].y;
				UVs[quad_index + 3].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index].y = atlas_right_bottom[tex_index].y;
				UVs[quad_index + 1].y = atlas_left_top[tex_index].y;
				
				quadIndex++;
				
			}
		}
	
		/// <summary>
		/// Draws an axis-aligned quad like DrawQuad. When flip is true it uses the same swapped v
		/// coordinates as DrawQuadUIRotatedFlip, so the image mirrors top to bottom, not left to
		/// right.
		/// </summary>
		public void DrawQuadFlip (Vector2 position, Vector2 scale, Color color, int tex_index, bool flip) {
			
			if (quadIndex < numTotalQuads) {
				
				// COMPUTE POINT POSITIONS
				
				
				
				int quad_index = quadIndex * 4;
				vertices[quad_index].x = position.x - scale.x;
				vertices[quad_index + 1].x = position.x - scale.x;
				vertices[quad_index + 2].x = position.x + scale.x;
				vertices[quad_index + 3].x = position.x + scale.x;
				
				vertices[quad_index].y = -position.y - scale.y;
				vertices[quad_index + 1].y = -position.y + scale.y;
				vertices[quad_index + 2].y = -position.y + scale.y;
				vertices[quad_index + 3].y = -position.y - scale.y;
				
				
				z_offset += z_offset_inc;
				vertices[quad_index].z = vertices[quad_index + 1].z = vertices[quad_index + 2].z = vertices[quad_index + 3].z = z_offset;
				
				
				
				
				colors[quad_index] = colors[quad_index + 1] = colors[quad_index + 2] = colors[quad_index + 3] = color;
				
				if (!flip) {
					UVs[quad_index].x = atlas_left_top[tex_index].x;
					UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
					UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
					UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
					UVs[quad_index + 2].y = atlas_left_top[tex_index].y;
					UVs[quad_index + 3].y = atlas_right_bottom[tex_index].y;
					UVs[quad_index].y = atlas_right_bottom[tex_index].y;
					UVs[quad_index + 1].y = atlas_left_top[tex_index].y;
				} else {
					UVs[quad_index].x = atlas_left_top[tex_index].x;
					UVs[quad_index + 1].x = atlas_left_top[tex_index].x;
					UVs[quad_index + 2].x = atlas_right_bottom[tex_index].x;
					UVs[quad_index + 3].x = atlas_right_bottom[tex_index].x;
					UVs[quad_index].y = atlas_left_top[tex_index].y;
					UVs[quad_index + 1].y = atlas_right_bottom[tex_index].y;
					UVs[quad_index + 2].y = atlas_right_bottom[tex_index].y;
					UVs[quad_index + 3].y = atlas_left_top[tex_index].y;
				}
				
				quadIndex++;
			}
		}
	
	}
}
