// A plain stand-in for the Unity engine's Camera, written for this project. It draws nothing; it
// keeps its settings and maps between the screen and the world with a perspective projection.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Vertical field of view in degrees.
		public float fov { get; set; } = 60f;
		public Color backgroundColor { get; set; }
		private float aspect_set;

		// Width over height of the view: the screen's, unless set (the view is then stretched to the screen).
		public float aspect
		{
			get { return aspect_set > 0f ? aspect_set : (float)Screen.width / Screen.height; }
			set { aspect_set = value; }
		}

		// The Camera of the live object named "Main Camera".
		public static Camera main
		{
			get
			{
				GameObject obj = GameObject.Find("Main Camera");
				return obj == null ? null : obj.GetComponent<Camera>();
			}
		}

		// Half-extents of the view at depth 1: x to the right, y up.
		private void ViewScale(out float sx, out float sy)
		{
			sy = (float)Math.Tan(fov * 0.5f * Math.PI / 180.0);
			sx = sy * aspect;
		}

		// Screen origin bottom left, in pixels; the camera looks along its local +z with +y up.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float sx, sy;
			ViewScale(out sx, out sy);
			Vector3 local = new Vector3(
				(position.x / Screen.width * 2f - 1f) * sx,
				(position.y / Screen.height * 2f - 1f) * sy,
				1f);
			return new Ray(transform.position, transform.rotation * local);
		}

		// Inverse of ScreenPointToRay: x, y in pixels, z the depth along the view direction.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float sx, sy;
			ViewScale(out sx, out sy);
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(
				(local.x / (local.z * sx) + 1f) * 0.5f * Screen.width,
				(local.y / (local.z * sy) + 1f) * 0.5f * Screen.height,
				local.z);
		}
	}
}
