using UnityEngine;

/// <summary>
/// Keeps the platform on the knight's blade at local depth OffsetZ. The knight scripts set OffsetZ
/// to 0 to bring the platform into the player's plane and back to its start value to move it out.
/// </summary>
public class GregBladePlatSetter : MonoBehaviour
{
	public float OffsetZ;

	void LateUpdate()
	{
		Vector3 LocalPos = transform.localPosition;
		if (LocalPos.z != OffsetZ)
		{
			transform.localPosition = new Vector3(LocalPos.x, LocalPos.y, OffsetZ);
		}
	}
}
