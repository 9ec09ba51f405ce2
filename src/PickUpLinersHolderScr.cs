/*
 * Component holding an inspector-editable list of item names with their pick-up lines.
 */
using UnityEngine;

public class PickUpLinersHolderScr : MonoBehaviour
{
    public System.Collections.Generic.List<PickUpLinesBuilder> Lines = new System.Collections.Generic.List<PickUpLinesBuilder>();
}
