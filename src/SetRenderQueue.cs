/*
 * In Awake, gives each material of this renderer the render queue at the same index in m_queues.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {

    [SerializeField]
    protected int[] m_queues = new int[]{3000};

    protected void Awake() {
        Material[] materials = GetComponent<Renderer>().materials;
        // Stops at the shorter array; extra materials keep their own queue.
        for(int i = 0; i < materials.Length && i < m_queues.Length; ++i) {
            materials[i].renderQueue = m_queues[i];
        }
    }
}
