/*
 * On every enable, reads a saved PlayerPrefs flag. When the flag equals 1, the save booth's dialog
 * manager and collider are disabled and BrbAnim plays. Otherwise the booth plays NormalAnim and
 * this object deactivates itself, so the check runs again only on its next enable.
 */
using UnityEngine;

public class VolcanoSaveDisabler : MonoBehaviour 
{
    public GameObject SaveBooth;
    public string BrbAnim;
    public string NormalAnim;

	// Use this for initialization
	void OnEnable () 
    {
        if (PlayerPrefs.GetInt("SalserissimoDefeatedSequence") == 1)
        {
            BoothDisablerM();
        }
        else if (PlayerPrefs.GetInt("SalserissimoDefeatedSequence") == 1)
        {
            BoothDisablerM();
        }
        else
        {
            SaveBooth.GetComponent<tk2dSpriteAnimator>().Play(NormalAnim);
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    private void BoothDisablerM()
    {
        SaveBooth.GetComponent<SaveBoothDialogManager>().enabled = false;
        SaveBooth.GetComponent<Collider>().enabled = false;
        SaveBooth.GetComponent<tk2dSpriteAnimator>().Play(BrbAnim);
    }
}
