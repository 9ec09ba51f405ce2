/*
 * Holds one Rect editable in the Inspector for other scripts to read.
 */
using UnityEngine;

public class RectHolderUI : MonoBehaviour
{
	public Rect Holder;
}
