/*
 * Moves a parallax layer against the object named "Main Camera": it slides horizontally opposite
 * to the camera's travel at a fixed speed, and shifts vertically in proportion to the camera's
 * height around FixedY. Update runs the horizontal step and then the vertical one, and both read
 * the camera position fresh each frame.
 */
using UnityEngine;

public class BackGroundMovement : MonoBehaviour 
{
				
				//Chasing Focus Settings//

				public GameObject Playerote;
				public float Offsetter;
				float CurrPosX;
				float PrePos;
				bool lefter;
				bool righter;
				public float MoveSpeed;

				//Vertical Movement Settings//

				public float CurrPosYs;
				public float FixedY;
				float StartingY;
				public float CameraOffsetY;
				public float ObjectOffsetY;
				public TypeOfMovementY MoverY;
				public enum TypeOfMovementY{Fixed, Front, Back};
				private float TemperY;
				private float DifferY = 0.002f;

				void Start () 
				{
								StartingY = transform.position.y;
				CurrPosX = 0.0f;
				PrePos = 0.0f;
								// The lookup in Start replaces any Playerote set in the inspector.
								Playerote = GameObject.Find ("Main Camera");
				CurrPosX = Playerote.transform.position.x;
				PrePos = CurrPosX;
				}
	
				// Update is called once per frame
				void Update () 
				{
					ParallaxingMethodX ();
					ParallaxingMethodY ();
				}

				void ParallaxingMethodX()
				{
								CurrPosX = Playerote.transform.position.x;
								// Offsetter is a dead zone around the last position at which the
								// layer moved. For example, with Offsetter 0.1 and the camera
								// moving 0.03 per frame, on the fourth frame it is 0.12 past
								// PrePos, so the layer steps once by MoveSpeed * deltaTime and
								// PrePos resets; the layer thus moves once per 0.1 of camera
								// travel. A position exactly on the boundary matches no branch and
								// keeps last frame's flags.
								if (CurrPosX < (PrePos - Offsetter))
								{
												lefter = true;
												righter = false;
								}
								else if (CurrPosX > (PrePos + Offsetter))
								{
												lefter = false;
												righter = true;
								}
				else if (((CurrPosX > (PrePos - Offsetter)) && (CurrPosX < (PrePos + Offsetter))))
								{
												lefter = false;
												righter = false;
								}
				if (righter == true)
								{
												transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed, Space.World);                   
												PrePos = CurrPosX;
								}
								if (lefter == true)
								{
												transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed, Space.World);                   
												PrePos = CurrPosX;
								}
				}

				void ParallaxingMethodY()
				{
								CurrPosYs = Playerote.transform.position.y;

								switch (MoverY)
								{
												// Fixed leaves y untouched.
												case TypeOfMovementY.Fixed:
																
																break;

												case TypeOfMovementY.Back:
																// InverseLerp clamps to 0..1, so the layer moves at
																// most ObjectOffsetY from StartingY once the camera
																// is CameraOffsetY past FixedY. For example, FixedY
																// 0, CameraOffsetY 10, ObjectOffsetY 2 and the
																// camera at 5 give 0.5, so Back sits at StartingY +
																// 1 and Front at StartingY - 1.
																if (CurrPosYs >= FixedY)
																{
																				TemperY = StartingY + (ObjectOffsetY * Mathf.InverseLerp (FixedY, (FixedY + CameraOffsetY), CurrPosYs));
								}
								else if (CurrPosYs < FixedY) 
								{
								TemperY = StartingY - (ObjectOffsetY * Mathf.InverseLerp (FixedY, (FixedY - CameraOffsetY), CurrPosYs));
								}

								transform.position =new Vector3(transform.position.x, TemperY, transform.position.z);
																break;

												case TypeOfMovementY.Front:
								if (CurrPosYs >= FixedY)
								{
								TemperY = StartingY - (ObjectOffsetY * Mathf.InverseLerp (FixedY, (FixedY + CameraOffsetY), CurrPosYs));
								}
								else if (CurrPosYs < FixedY)  
								{
								TemperY = StartingY + (ObjectOffsetY * Mathf.InverseLerp (FixedY, (FixedY - CameraOffsetY), CurrPosYs));
								}
								transform.position = new Vector3(transform.position.x, TemperY, transform.position.z);
																break;
								}
				}
}
