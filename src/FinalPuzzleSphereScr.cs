/*
 * Grows a sphere from zero scale each frame, quickly until its x scale reaches FastBoomSize and
 * slowly after that, with no upper limit. Its AudioSource min and max distances widen by the same
 * amounts. Meanwhile its material color switches among SphereColors no more often than every 0.05
 * seconds.
 */
using UnityEngine;

public class FinalPuzzleSphereScr : MonoBehaviour
{
	public float FastGrowSpeed;
	public float FastBoomSize;
	public float SlowGrowSpeed;

	public Color[] SphereColors;
	float ColorTimeHolder;
	
	//Constructing Tracking Function Class
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Start()
	{
		transform.localScale=Vector3.zero;
	}
	
	void Update()
	{

		ColorChangingM();
		GrowM();

	}
	
	void GrowM()
	{
		
		Vector3 LocalScalit=transform.localScale;
		
		// Only x is tested; all three axes grow by the same amount, so they stay equal. For
		// example FastGrowSpeed 10 at 60 fps adds about 0.167 per frame.
		if(LocalScalit.x<FastBoomSize)
		{
			float Decalit=(FastGrowSpeed*Time.deltaTime);

			// Audio range grows by the same amount as the scale, so the sound's reach widens along
			// with the sphere.
			GetComponent<AudioSource>().minDistance+=FastGrowSpeed*Time.deltaTime;
			GetComponent<AudioSource>().maxDistance+=FastGrowSpeed*Time.deltaTime;


			LocalScalit=new Vector3(LocalScalit.x+Decalit, LocalScalit.y+Decalit, 
				LocalScalit.z+Decalit);
		}
		else
		{
			float Decalit=(SlowGrowSpeed*Time.deltaTime);

			GetComponent<AudioSource>().minDistance+=SlowGrowSpeed*Time.deltaTime;
			GetComponent<AudioSource>().maxDistance+=SlowGrowSpeed*Time.deltaTime;

			LocalScalit=new Vector3(LocalScalit.x+Decalit, LocalScalit.y+Decalit, 
				LocalScalit.z+Decalit);
		}
		
		transform.localScale=LocalScalit;
		
	}

	void ColorChangingM()
	{

		float Timet=Time.time;

		if(Timet>ColorTimeHolder)
		{

			// The color index comes from RandomizerMethod given the array length.
			int Rannet=Trackingtong.RandomizerMethod(SphereColors.Length, 0, 
				SphereColors.Length*100, 0);

			// If the pick matches the current color, nothing changes and the timer is not reset,
			// so a new pick is tried next frame.
			if(GetComponent<Renderer>().material.color!=SphereColors[Rannet])
			{
				// Reading or writing Renderer.material gives this renderer its own material
				// instance, so other objects sharing the material keep their color.
				GetComponent<Renderer>().material.color=SphereColors[Rannet];
				ColorTimeHolder=Timet+0.05f;
			}

		}

	}

}
