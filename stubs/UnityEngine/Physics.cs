// Stand-in for Unity's engine (UnityEngine): cameras with a plain orthographic projection, box colliders and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public Rect rect = new Rect { width = 1, height = 1 };
		public float aspect;

		public static Camera main
		{
			// When no enabled camera is tagged MainCamera, this falls back to the first enabled
			// camera of any tag. Unity's Camera.main gives null in that case.
			get
			{
				Camera first = null;
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera cam = (Camera)o;
					if (!cam.enabled)
						continue;
					if (cam.tag == "MainCamera")
						return cam;
					if (first == null)
						first = cam;
				}
				return first;
			}
		}

		// The camera looks along +Z; its rotation is left out of the projection.
		float HalfWidth { get { return orthographicSize * (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Treats every camera as orthographic: fieldOfView and rect take no part here. In Unity, a
		/// perspective camera projects through its field of view.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (screen.x / Screen.width - 0.5f) * 2 * HalfWidth, p.y + (screen.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.position;
			return new Vector3(((world.x - p.x) / (2 * HalfWidth) + 0.5f) * Screen.width, ((world.y - p.y) / (2 * orthographicSize) + 0.5f) * Screen.height, world.z - p.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0)), Vector3.forward);
		}
	}

	public class Collider : Behaviour
	{
		internal virtual bool Intersect(Ray ray, out float distance)
		{
			distance = 0;
			return false;
		}
	}

	// An axis-aligned box in world space: the object's position, sized by the object's scale.
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override bool Intersect(Ray ray, out float distance)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 mid = transform.position;
			Vector3 half = Vector3.Scale(size, scale) * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis);
				float lo = Axis(mid, axis) - Math.Abs(Axis(half, axis)), hi = Axis(mid, axis) + Math.Abs(Axis(half, axis));
				if (Math.Abs(d) < 1e-6f)
				{
					if (o < lo || o > hi)
						return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0)
				return false;
			// A ray that starts inside the box hits at distance 0. Unity's raycasts do not report
			// a collider that contains the ray's origin.
			distance = Math.Max(near, 0);
			return true;
		}

		static float Axis(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator LayerMask(int value)
		{
			return new LayerMask { value = value };
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				if (c.Intersect(ray, out float d) && d <= distance)
					hits.Add(new RaycastHit { collider = c, distance = d });
			}
			// Hits come out nearest first. Unity's RaycastAll promises no order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hit = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
	}
}
