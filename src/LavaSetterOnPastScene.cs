/*
 * On scene load, reads the "PastScene" string from PlayerPrefs and checks it against three
 * configured names in the order 1, 2, 3. On the first match, it moves the lava and its platforms
 * to that entry's level and offset and marks the platforms grounded when that entry asks for it.
 * The component disables itself at the end of Awake, so this happens once.
 */
using UnityEngine;

public class LavaSetterOnPastScene : MonoBehaviour {

	public string PastSceneName1;
  public int PastSceneLevel1;
  public bool PastScenePlatsGrounded1;

  public string PastSceneName2;
  public int PastSceneLevel2;
  public bool PastScenePlatsGrounded2;

  public string PastSceneName3;
  public int PastSceneLevel3;
  public bool PastScenePlatsGrounded3;

  private string PastSceneName;
	private bool Setted;

	public float OffsetFromSalsa1;
  public float OffsetFromSalsa2;
  public float OffsetFromSalsa3;

  private LocalLavaManager Manager;

	void Awake()
	{
		Manager = GetComponent<LocalLavaManager>();

		PastSceneName = PlayerPrefs.GetString("PastScene");

    if (PastSceneName == PastSceneName1)
    {
      MakeSalsaAtLevel(PastSceneLevel1, PastScenePlatsGrounded1, OffsetFromSalsa1);
    }
    else if (PastSceneName == PastSceneName2)
    {
      MakeSalsaAtLevel(PastSceneLevel2, PastScenePlatsGrounded2, OffsetFromSalsa2);
    }
    else if (PastSceneName == PastSceneName3)
    {
      MakeSalsaAtLevel(PastSceneLevel3, PastScenePlatsGrounded3, OffsetFromSalsa3);
    }
		else
		{
			Setted = true;
		}

		enabled = false;
	}

	void MakeSalsaAtLevel(int Level, bool Groundeds, float ManualOffset)
	{
		bool Go = true;

		// Level must be a valid index into Manager.SalsaLevels; the lava's y becomes that entry's
		// ParamValue.
		Manager.CurrSalsaLevel = Level;
		Manager.LavaObject.transform.position = 
			new Vector3(Manager.LavaObject.transform.position.x, 
		            Manager.SalsaLevels[Level].ParamValue, 
		            Manager.LavaObject.transform.position.z);
        foreach (GameObject Plat in Manager.Platforms)
        {
            LavaPlatBeahaviour BeaviourObj = Plat.GetComponent<LavaPlatBeahaviour>();
            // Floating platforms sit one offset above the lava and grounded ones two offsets
            // above: a level value of 4 with offset 0.5 gives 4.5 and 5.
            if (!Groundeds)
            {
              Plat.transform.position = 
					new Vector3(Plat.transform.position.x, 
					            Manager.SalsaLevels[Level].ParamValue + ManualOffset, 
					            Plat.transform.position.z);
            }
            else if(Groundeds == Go)
            {
                // Marking a platform Grounded hands it to LavaPlatBeahaviour.GroundedM, which
                // keeps it parked until the lava comes within its offset. If
                // LavaPlatBeahaviour.Awake runs afterward, it also skips re-recording the offset.
                BeaviourObj.CurrState = LavaPlatBeahaviour.LavaPlatStates.Grounded;
                Plat.transform.position = 
					new Vector3(Plat.transform.position.x, 
					            Manager.SalsaLevels[Level].ParamValue + ManualOffset*2, 
					            Plat.transform.position.z);
            }
        }

        Setted = true;
	}

	/// <summary>
	/// Variant that uses each platform's own OffsetFromSalsa instead of a shared offset and leaves
	/// Manager.CurrSalsaLevel unchanged.
	/// </summary>
	void MakeSalsaAtLevel(int Level, bool Groundeds)
  	{
    	bool Go = true;
    
    	Manager.LavaObject.transform.position = 
			new Vector3(Manager.LavaObject.transform.position.x, 
		            Manager.SalsaLevels[Level].ParamValue, 
		            Manager.LavaObject.transform.position.z);
			            
    	foreach (GameObject Plat in Manager.Platforms)
    	{
        	LavaPlatBeahaviour BeaviourObj = Plat.GetComponent<LavaPlatBeahaviour>();
        
        	if (!Groundeds)
        	{
            	Plat.transform.position = 
					new Vector3(Plat.transform.position.x, 
					            Manager.SalsaLevels[Level].ParamValue + BeaviourObj.OffsetFromSalsa, 
					            Plat.transform.position.z);

        	}
        	else if(Groundeds == Go)
        	{
            	BeaviourObj.CurrState = LavaPlatBeahaviour.LavaPlatStates.Grounded;
            	Plat.transform.position = 
					new Vector3(Plat.transform.position.x, 
					            Manager.SalsaLevels[Level].ParamValue + BeaviourObj.OffsetFromSalsa*2, 
					            Plat.transform.position.z);
        	}
    	}

    	Setted = true;
  	}
}
