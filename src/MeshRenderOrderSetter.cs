/*
 * Applies a sorting layer and order to this object's renderer once at start, then disables itself.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class MeshRenderOrderSetter : MonoBehaviour
{
    public LayerMask SortingMask;
    public int SortingOrder;
	// Use this for initialization
	void Start () {
        // Takes the lowest bit set in the mask, so a value of 8 gives layer 3. With no bit set the
        // loop stops at 31. That layer's name is then looked up as a sorting layer name.
        int layer = 0;
        while (layer < 31 && (SortingMask.value & (1 << layer)) == 0) layer++;
        GetComponent<Renderer>().sortingLayerID = SortingLayer.NameToID(LayerMask.LayerToName(layer));
        GetComponent<Renderer>().sortingOrder = SortingOrder;
        enabled = false;
	}
}
