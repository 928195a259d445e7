// Stand-in of Unity's physics (UnityEngine): 2D bodies that velocity and gravity move each frame, and a
// raycast for clicks. It detects no contact: the host delivers contacts through Engine.contacts, with
// SendMessage("OnCollisionEnter2D", new Collision2D(other)) or ("OnTriggerEnter2D", a Collider2D).
using System;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		public float rotation;

		public void AddForce(Vector2 force) => velocity += force * (Time.deltaTime / mass);
		public void MoveRotation(float angle) => rotation = angle;
		internal void Move(float seconds) {
			velocity.y -= 9.81f * gravityScale * seconds;
			transform.position += (Vector3)(velocity * seconds);
		}
	}

	public class Collider2D : Behaviour { }

	public class Collision2D {
		readonly GameObject other;
		public Collision2D(GameObject other) { this.other = other; }
		public Transform transform => other.transform;
	}

	public class Camera : Behaviour {
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		// A screen point counts in world units from the camera; the ray runs along +z.
		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Physics {
		// Hits the nearest object on a layer in the mask whose box (position plus or minus half its
		// localScale) the ray, along +z as ScreenPointToRay makes it, crosses within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = default;
			float nearest = float.MaxValue;
			foreach (Transform box in Object.FindObjectsOfType<Transform>().Where(t => (layerMask & 1 << t.gameObject.layer) != 0)) {
				Vector3 half = box.localScale * 0.5f;
				float distance = Math.Max(0, box.position.z - half.z - ray.origin.z);
				if (Math.Abs(ray.origin.x - box.position.x) <= half.x && Math.Abs(ray.origin.y - box.position.y) <= half.y
					&& ray.origin.z <= box.position.z + half.z && distance <= maxDistance && distance < nearest) {
					nearest = distance;
					hit.point = ray.origin + ray.direction * distance;
				}
			}
			return nearest <= maxDistance;
		}
	}
}
