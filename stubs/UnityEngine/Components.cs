/*
 * Stand-in for the Unity engine's built-in components: they hold their state, nothing is drawn or
 * sounded. Blank placeholder art is one unit square.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class Material {
		public Color color = new Color(1, 1, 1);
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public Bounds bounds {
			get {
				Vector3 s = transform.localScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override Component Copy() {
			Renderer copy = (Renderer)base.Copy();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer {
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}

		internal override Component Copy() {
			LineRenderer copy = (LineRenderer)base.Copy();
			copy.positions = (Vector3[])positions.Clone();
			return copy;
		}
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> flags = new Dictionary<string, bool>();

		public void SetBool(string flag, bool value) {
			flags[flag] = value;
		}

		public bool GetBool(string flag) {
			return flags.TryGetValue(flag, out bool value) && value;
		}

		public IEnumerable<string> SetFlags() {
			foreach (KeyValuePair<string, bool> flag in flags) {
				if (flag.Value) {
					yield return flag.Key;
				}
			}
		}

		internal override Component Copy() {
			Animator copy = (Animator)base.Copy();
			copy.flags = new Dictionary<string, bool>(flags);
			return copy;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		public void Pause() {
			isPlaying = false;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class ParticleSystem : Component {
		public bool isPlaying = true;

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && go.activeInHierarchy) {
						return c;
					}
				}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;
	}

	public class SpringJoint2D : Behaviour {
		public Rigidbody2D connectedBody;
		public Vector2 anchor;
		public float frequency = 1;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger = true;
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public class EdgeCollider2D : Collider2D {
	}

	public class PolygonCollider2D : Collider2D {
	}

	public class BoxCollider2D : Collider2D {
	}

	public static class Physics2D {
		public static void IgnoreCollision(Collider2D a, Collider2D b) {
			Engine.ignored.Add((a, b));
			Engine.ignored.Add((b, a));
		}
	}
}
