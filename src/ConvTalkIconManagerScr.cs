/*
 * Moves one shared talk icon to a given object plus a small, medium or large offset and shows it,
 * or hides it on start or request.
 */
using UnityEngine;

public class ConvTalkIconManagerScr : MonoBehaviour {
	
	public GameObject TalkIcon;
	public Vector3 SmallOffset;
	public Vector3 MediumOffset;
	public Vector3 LargeOffset;
	
	void Start () {
		TalkIconDisablerM();
	}
	
	public void ActivateIconAtM(GameObject BaseObjt, DialogScript.TalkIconOffsets Offset){
		switch(Offset){
		case DialogScript.TalkIconOffsets.Small:
			TalkIcon.transform.position = BaseObjt.transform.position + SmallOffset;
			break;
		case DialogScript.TalkIconOffsets.Medium:
			TalkIcon.transform.position = BaseObjt.transform.position + MediumOffset;
			break;
		case DialogScript.TalkIconOffsets.Large:
			TalkIcon.transform.position = BaseObjt.transform.position + LargeOffset;
			break;
		}
		
		// Activates only when inactive, so calling this every frame just moves the icon; an offset
		// outside the three cases leaves its position unchanged.
		if(TalkIcon.activeInHierarchy == false){
			TalkIcon.SetActive(true);
		}
	}
	
	public void TalkIconDisablerM(){
		if(TalkIcon.activeInHierarchy == true){
			TalkIcon.SetActive(false);
		}
	}
}
