// Stand-in for the Unity engine's 2D physics: bodies moved by velocity (kinematic ones without
// gravity), box triggers and rays against boxes. No collisions between bodies are simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1;

		/// <summary>
		/// Mass is 1: an impulse changes the velocity at once, a force by one frame's worth.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal Vector2 center { get { return (Vector2)transform.position + offset; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
	}

	public static class Physics2D
	{
		internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		/// <summary>
		/// The nearest enabled box of an active object on the mask's layers; a ray that starts inside
		/// a box hits it at its origin.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			direction = direction.normalized;
			RaycastHit2D nearest = new RaycastHit2D();
			float nearestDistance = float.MaxValue;
			foreach(BoxCollider2D box in Host.Active<BoxCollider2D>())
			{
				if(!box.enabled || (layerMask & 1 << box.gameObject.layer) == 0)
					continue;
				Vector2 low = box.center - box.size * .5f, high = box.center + box.size * .5f;
				float near = 0, far = distance;
				if(Slab(origin.x, direction.x, low.x, high.x, ref near, ref far) && Slab(origin.y, direction.y, low.y, high.y, ref near, ref far) && near < nearestDistance)
				{
					nearestDistance = near;
					nearest = new RaycastHit2D { collider = box, point = origin + direction * near };
				}
			}
			return nearest;
		}

		static bool Slab(float origin, float direction, float low, float high, ref float near, ref float far)
		{
			if(direction == 0)
				return origin >= low && origin <= high;
			float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		/// <summary>
		/// Moves the bodies, then sends OnTriggerEnter2D to both objects of each pair that starts to
		/// overlap, where one box is a trigger and one of the objects has a Rigidbody2D.
		/// </summary>
		internal static void Step()
		{
			foreach(Rigidbody2D body in Host.Active<Rigidbody2D>().ToList())
			{
				if(!body.isKinematic)
					body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			List<BoxCollider2D> boxes = Host.Active<BoxCollider2D>().Where(b => b.enabled).ToList();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for(int i = 0; i < boxes.Count; i++)
				for(int j = i + 1; j < boxes.Count; j++)
					if(Overlap(boxes[i], boxes[j]))
						now.Add((boxes[i], boxes[j]));
			foreach((BoxCollider2D a, BoxCollider2D b) in now.Except(touching).ToList())
			{
				Enter(a, b);
				Enter(b, a);
			}
			touching = now;
		}

		static bool Overlap(BoxCollider2D a, BoxCollider2D b)
		{
			Vector2 gap = a.center - b.center, reach = (a.size + b.size) * .5f;
			return (a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
				&& (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
				&& Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y;
		}

		static void Enter(Collider2D self, Collider2D other)
		{
			foreach(MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				behaviour.Send("OnTriggerEnter2D", other);
		}
	}
}
