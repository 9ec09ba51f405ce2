// Stand-in for Unity's Camera: keeps its settings and converts points between world and screen with a plain
// perspective (or orthographic) projection from its transform and Screen.width/height; nothing is rendered.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		/// <summary>Distance of the near plane, where ScreenPointToRay starts its rays.</summary>
		const float NearClipPlane = 0.3f;

		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float depth;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.LiveObjects())
				{
					if (!go.activeInHierarchy || !go.CompareTag("MainCamera")) continue;
					foreach (Camera c in go.GetComponents<Camera>())
					{
						if (c.enabled) return c;
					}
				}
				return null;
			}
		}

		/// <summary>The stand-in's aspect always follows Screen.width/height, so there is nothing to reset.</summary>
		public void ResetAspect()
		{
		}

		static float Aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;

		/// <summary>Half the height of the view at the given distance in front of the camera.</summary>
		float HalfHeightAt(float distance) => orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Math.PI / 360.0);

		/// <summary>Screen pixels (origin bottom left) and, in z, the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = HalfHeightAt(local.z);
			float halfW = halfH * Aspect;
			float x = (local.x / halfW + 1f) * 0.5f * Screen.width;
			float y = (local.y / halfH + 1f) * 0.5f * Screen.height;
			return new Vector3(x, y, local.z);
		}

		/// <summary>The world point at the screen pixel, position.z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfH = HalfHeightAt(position.z);
			float halfW = halfH * Aspect;
			var local = new Vector3((position.x / Screen.width * 2f - 1f) * halfW, (position.y / Screen.height * 2f - 1f) * halfH, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>A ray from the near plane through the screen pixel.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, NearClipPlane));
			Vector3 direction = orthographic ? transform.rotation * Vector3.forward : near - transform.position;
			return new Ray(near, direction);
		}
	}
}
