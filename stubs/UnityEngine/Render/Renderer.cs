// Stand-in for Unity's Renderer, MeshRenderer and SortingLayer: a renderer keeps its materials, enabled flag, shadow
// flags and sorting; nothing is drawn.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		public int sortingLayerID;
		public int sortingOrder;
		Material[] m_Materials = new Material[0];
		[NonSerialized] bool m_OwnMaterials;

		/// <summary>Visible to a camera: the stand-in counts a renderer as seen while it is enabled on an active object.</summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy;

		/// <summary>A copy of the material array; the materials in it are shared with other renderers. Setting it
		/// replaces the array, and the renderer uses those shared materials again.</summary>
		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = (Material[])value.Clone(); m_OwnMaterials = false; }
		}

		/// <summary>A copy of the array of this renderer's own materials (copied from the shared ones on first use).</summary>
		public Material[] materials => (Material[])OwnMaterials().Clone();

		/// <summary>This renderer's own first material; a renderer given none gets a blank one.</summary>
		public Material material
		{
			get { return OwnMaterials()[0]; }
			set
			{
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		Material[] OwnMaterials()
		{
			if (m_Materials.Length == 0) m_Materials = new[] { new Material { name = "Default-Material" } };
			if (!m_OwnMaterials)
			{
				for (int i = 0; i < m_Materials.Length; i++)
				{
					if (m_Materials[i] != null) m_Materials[i] = Instantiate(m_Materials[i]);
				}
				m_OwnMaterials = true;
			}
			return m_Materials;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public struct SortingLayer
	{
		/// <summary>The stand-in has a single sorting layer, value 0, whatever the id.</summary>
		public static int GetLayerValueFromID(int id) => 0;

		/// <summary>The id of the named sorting layer: the stand-in's single layer has id 0.</summary>
		public static int NameToID(string name) => 0;
	}
}
