using UnityEngine;

/// <summary>
/// A pooled cloud from CloudsSpawnerScript: drifts left or right at Speed units per second and is
/// recycled to its pool once past TargetX.
/// </summary>
public class CloudMoveScript : MonoBehaviour
{
	public enum Directions { Left, Right }
	public Directions Direction;
	public float Speed;
	public float TargetX;

	void Update()
	{
		switch (Direction)
		{
			case Directions.Left:
				transform.Translate(Vector3.left * Speed * Time.deltaTime);
				if (transform.position.x <= TargetX)
				{
					this.Recycle();
				}
				break;
			case Directions.Right:
				transform.Translate(Vector3.right * Speed * Time.deltaTime);
				if (transform.position.x >= TargetX)
				{
					this.Recycle();
				}
				break;
		}
	}
}
