// Stand-in for the Unity 4 engine (namespace UnityEngine), part 3: the components the scripts use
// (lights, projectors, meshes, GUI textures and texts, camera, rigidbody, wheels) and Physics.Raycast
// against the box colliders that the host places. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum LightType
	{
		Spot,
		Directional,
		Point
	}

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public float range = 10;
		public Texture cookie;
	}

	public class Projector : Behaviour
	{
		public Material material;
		public float nearClipPlane = 0.1f;
		public float farClipPlane = 100;
	}

	public class Material : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		public Bounds bounds;

		public Vector3[] vertices
		{
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}

		public int vertexCount
		{
			get { return points.Length; }
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Renderer : Component
	{
		public Matrix4x4 localToWorldMatrix
		{
			get { return transform.localToWorldMatrix; }
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		// The viewport position times the screen size, plus pixelInset.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class Camera : Behaviour
	{
	}

	// A body with no gravity and no ground: forces change its velocity, and each frame moves it.
	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public float mass = 1;
		public Vector3 velocity;

		public void AddRelativeForce(Vector3 force)
		{
			velocity += transform.rotation * force * (Time.deltaTime / mass);
		}
	}

	public class WheelCollider : Component
	{
		public float motorTorque;
	}

	// An axis-aligned box about the object's position, scaled with it.
	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			Vector3 d = ray.direction.normalized;
			foreach (BoxCollider box in GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()))
			{
				Vector3 c = box.transform.position + box.center, e = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(d[i]) < 1e-6f)
					{
						far = Math.Abs(ray.origin[i] - c[i]) > e[i] ? -1 : far;
						continue;
					}
					float t1 = (c[i] - e[i] - ray.origin[i]) / d[i], t2 = (c[i] + e[i] - ray.origin[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && (!hit || near < hitInfo.distance))
				{
					hit = true;
					hitInfo.distance = near;
				}
			}
			return hit;
		}
	}
}
