// Stand-in for the Unity engine: colliders, the character controller and raycasts against them.
using System;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public abstract class Collider : Component
	{
		public Vector3 center;

		// the distance along the ray to where it enters the collider; a ray that starts inside
		// or on the surface does not hit it
		internal abstract bool Cast(Ray ray, out float distance, out Vector3 normal);
	}

	// a box aligned to the world's axes
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 c = transform.position + center;
			float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] half = { size.x / 2, size.y / 2, size.z / 2 };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			distance = 0;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (Math.Abs(o[i]) > half[i])
						return false;
					continue;
				}
				float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
				if (Math.Min(t1, t2) > near)
				{
					near = Math.Min(t1, t2);
					axis = i;
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near <= 1e-4f)
				return false;
			float[] n = new float[3];
			n[axis] = d[axis] > 0 ? -1 : 1;
			normal = new Vector3(n[0], n[1], n[2]);
			distance = near;
			return true;
		}
	}

	// an upright capsule, taken here as a cylinder of its radius and height
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
		float lifted;
		float fall;

		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			lifted = Math.Max(0, lifted + motion.y);
		}

		// moves along the ground at the speed given for this frame; gravity brings back down
		// what Move lifted
		public bool SimpleMove(Vector3 speed)
		{
			Vector3 p = transform.position + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			if (lifted > 0)
			{
				fall += 9.81f * Time.deltaTime;
				float drop = Math.Min(lifted, fall * Time.deltaTime);
				lifted -= drop;
				p.y -= drop;
			}
			else
				fall = 0;
			transform.position = p;
			return lifted <= 0;
		}

		internal override bool Cast(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 c = transform.position + center;
			float bottom = c.y - height / 2, top = c.y + height / 2;
			float ox = ray.origin.x - c.x, oz = ray.origin.z - c.z;
			float dx = ray.direction.x, dz = ray.direction.z;
			distance = float.PositiveInfinity;
			normal = Vector3.zero;
			if (radius <= 0 || ox * ox + oz * oz <= radius * radius + 1e-4f && ray.origin.y >= bottom - 1e-4f && ray.origin.y <= top + 1e-4f)
				return false;
			float a = dx * dx + dz * dz, b = 2 * (ox * dx + oz * dz), k = ox * ox + oz * oz - radius * radius;
			if (a > 1e-9f && b * b - 4 * a * k >= 0)
			{
				float t = (-b - (float)Math.Sqrt(b * b - 4 * a * k)) / (2 * a);
				Vector3 p = ray.GetPoint(t);
				if (t > 0 && p.y >= bottom && p.y <= top)
				{
					distance = t;
					normal = new Vector3(p.x - c.x, 0, p.z - c.z) / radius;
				}
			}
			foreach (float y in new[] { bottom, top })
			{
				if (Math.Abs(ray.direction.y) < 1e-9f)
					break;
				float t = (y - ray.origin.y) / ray.direction.y;
				Vector3 p = ray.GetPoint(t);
				if (t > 0 && t < distance && (p.x - c.x) * (p.x - c.x) + (p.z - c.z) * (p.z - c.z) <= radius * radius)
				{
					distance = t;
					normal = new Vector3(0, y == top ? 1 : -1, 0);
				}
			}
			return distance < float.PositiveInfinity;
		}
	}

	public static class Physics
	{
		// every layer but 2, Ignore Raycast
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
			Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);

		// the nearest collider of the scene on the layers of the mask
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			hitInfo.distance = maxDistance;
			foreach (GameObject o in Engine.scene)
			{
				if (!o.activeInHierarchy || (layerMask & (1 << o.layer)) == 0)
					continue;
				foreach (Component c in o.components)
					if (c is Collider collider && collider.Cast(ray, out float t, out Vector3 normal) && t <= hitInfo.distance)
					{
						hitInfo.collider = collider;
						hitInfo.distance = t;
						hitInfo.point = ray.GetPoint(t);
						hitInfo.normal = normal;
					}
			}
			return hitInfo.collider != null;
		}
	}
}
