// Stand-in for the Unity engine: colliders keep world bounds; each frame, overlapping pairs where one
// is a trigger get OnTriggerEnter/Stay/Exit. No forces are simulated.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Internal;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return go.GetComponentInParent<Rigidbody>(); } }

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
		{
			var b = new Bounds(t.TransformPoint(center), Vector3.zero);
			var e = size * 0.5f;
			for (int i = 0; i < 8; i++)
				b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
			return b;
		}

		/// <summary>
		/// The ray is tested against the world bounding box, and only the hit point is filled in;
		/// Unity tests the collider's real shape and also reports distance, normal and collider.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float d;
			if (!bounds.IntersectRay(ray, out d) || d > distance) return false;
			hitInfo.point = ray.GetPoint(d);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return BoxBounds(transform, center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get
			{
				var s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			}
		}

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * WorldRadius)); }
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		public override Bounds bounds
		{
			get
			{
				var size = Vector3.one * (2f * radius);
				size[direction] = Mathf.Max(height, 2f * radius);
				return BoxBounds(transform, center, size);
			}
		}
	}

	public class MeshCollider : Collider
	{
		/// <summary>
		/// A unit box at the transform stands in for every mesh, unlike Unity, which uses the
		/// assigned mesh's bounds.
		/// </summary>
		public override Bounds bounds { get { return BoxBounds(transform, Vector3.zero, Vector3.one); } }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly HashSet<int> ignoredLayers = new HashSet<int>();	// the project's layer collision matrix: pairs that never touch

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			int pair = System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2);
			if (ignore) ignoredLayers.Add(pair); else ignoredLayers.Remove(pair);
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredLayers.Contains(System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2)); }

		static bool Live(Collider c) { return !c.destroyed && c.enabled && c.go.activeInHierarchy; }

		static bool Overlap(Collider a, Collider b)
		{
			var sa = a as SphereCollider;
			var sb = b as SphereCollider;
			if (sa != null && sb != null)
			{
				float r = sa.WorldRadius + sb.WorldRadius;
				return (sa.bounds.center - sb.bounds.center).sqrMagnitude <= r * r;
			}
			return a.bounds.Intersects(b.bounds);
		}

		internal static void Simulate()
		{
			var live = Player.colliders.Where(Live).ToArray();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider a = live[i], b = live[j];
					// A trigger pair needs no Rigidbody here, unlike Unity, which sends trigger
					// messages only when one of the two has a Rigidbody.
					if ((a.isTrigger || b.isTrigger) && a.go != b.go && !GetIgnoreLayerCollision(a.go.layer, b.go.layer) && Overlap(a, b))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (var pair in now)
				Notify(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching)
				if (!now.Contains(pair) && Live(pair.Key) && Live(pair.Value)) Notify(pair, "OnTriggerExit");
			touching = now;
		}

		static void Notify(KeyValuePair<Collider, Collider> pair, string message)
		{
			Deliver(pair.Key, pair.Value, message);
			Deliver(pair.Value, pair.Key, message);
		}

		static void Deliver(Collider self, Collider other, string message)
		{
			if (self.destroyed || other.destroyed) return;
			Player.Send(self.go, message, other);
			var body = self.attachedRigidbody;
			if (body != null && body.go != self.go) Player.Send(body.go, message, other);
		}
	}
}
