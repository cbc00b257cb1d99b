// A plain stand-in for the Unity engine's Ray and RaycastHit, written for this project.
namespace UnityEngine
{
	public struct Ray
	{
		private Vector3 m_direction;

		public Vector3 origin { get; set; }

		// Stored normalized, as the engine does.
		public Vector3 direction
		{
			get { return m_direction; }
			set { m_direction = value; m_direction.Normalize(); }
		}

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			m_direction = direction;
			m_direction.Normalize();
		}

		public Vector3 GetPoint(float distance)
		{
			return origin + m_direction * distance;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
	}
}
