/*
 * Drives a cutscene camera each frame toward a point offset from either the player or another
 * object, then turns it to face a point above that object. Update chooses the target by
 * CameraFollow; while no player is assigned, a frame only searches for one and reparents the music
 * box under it, and following starts on later frames. Movement is SmoothDamped with the shared
 * RefSpeeder velocity, and rotation is instant or lerped depending on LookMode. Tuning numbers are
 * read from fixed indexes of Values, up to index 8, so the list needs at least nine entries.
 */
using UnityEngine;

using System.Collections.Generic;

public class GlitchCutsceneCameraScr : MonoBehaviour {
	public GameObject PlayerObjt;
	public GameObject OtherObjt;
	public Vector3 CustomLookAtVect;
	/// <summary>
	/// Velocity carried between frames by every SmoothDamp call; both follow modes share it, so
	/// switching targets keeps the current speed instead of starting from rest.
	/// </summary>
	Vector3 RefSpeeder=Vector3.zero;

	public enum CameraStaters{
		Idle,
		FollowingPlayer,
		FollowingOther
	}
	
	public enum LookingAtStates{
		Controlled,
		FollowedForward
	}
	
	public enum LookArDirs{
		Free,
		Forward,
		Backward,
		Right,
		Left,
		Custom
	}
	
	public enum LookAtModes{
		Inmediate,
		Slow
	}
	
	public CameraStaters CameraFollow;
	public LookingAtStates LookAtState;
	public LookArDirs LookingDir;
	public LookAtModes LookMode;

	public bool WorkLookAt;

	/// <summary>
	/// Index map: 0 SmoothDamp time, 1 slow-look lerp fraction, 3/4/5 player look height, height
	/// offset and distance, 6/7/8 other object's distance, look height and height offset.
	/// </summary>
	public List<FloatsBuilder> Values=new List<FloatsBuilder>();
	
	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();
	Vector3 LookAtForward;
	float LookAtVect=0.5f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		switch (CameraFollow){
		case CameraStaters.Idle:
			break;

		case CameraStaters.FollowingPlayer:
			// Once a player is found, the music box is parented to it with zeroed local position
			// and rotation so it travels with the player.
			if (PlayerObjt==null){
				PlayerObjt=Trackingtong.PlayerFindingMethod3();
				if (PlayerObjt!=null){
					Trackingtong.MusicBoxFinder().gameObject.transform.parent=PlayerObjt.transform;
					Trackingtong.MusicBoxFinder().gameObject.transform.localPosition=Vector3.zero;
					Trackingtong.MusicBoxFinder().gameObject.transform.localRotation=Quaternion.Euler(Vector3.zero);
				}
			}else{
				PlayerFollowingM();
			}
			break;
			
		case CameraStaters.FollowingOther:
			// With no other object set, the camera holds its position and rotation.
			if (OtherObjt!=null){
				OtherFollowingM();
			}
			break;
		}
		
	}


	void OtherFollowingM(){
		Vector3 TargetPos;
		switch (LookAtState){
		case LookingAtStates.FollowedForward:

			// The target sits behind the object along its own forward axis and is raised along its
			// own up axis, so the camera trails its facing as it turns.
			TargetPos=PosFinderForForwardM(OtherObjt,Values[8].ParamValue,Values[6].ParamValue);
			if (CheckIfNotInBounds(TargetPos)){
			}else{
				this.transform.position=Vector3.SmoothDamp(this.transform.position,TargetPos,ref RefSpeeder,Values[0].ParamValue);
			}
			ForwardLookAtM(OtherObjt,Values[7].ParamValue);
			break;

		case LookingAtStates.Controlled:
			// Starting from the current position makes Free keep the camera's place while it still
			// keeps aiming at the object.
			TargetPos=this.transform.position;
			// These offsets use world axes, not the object's: Forward puts the camera on the
			// object's world -z side so it faces +z, and Right uses -x so it faces +x. For Custom,
			// the length of CustomLookAtVect multiplies the distance.
			switch (LookingDir){
				case LookArDirs.Free:
					break;

				case LookArDirs.Forward:
					TargetPos=PosFinderForSpecifiedM(OtherObjt,Values[8].ParamValue,Values[6].ParamValue,Vector3.back);
					break;

				case LookArDirs.Right:
					TargetPos=PosFinderForSpecifiedM(OtherObjt,Values[8].ParamValue,Values[6].ParamValue,Vector3.left);
					break;

				case LookArDirs.Left:
					TargetPos=PosFinderForSpecifiedM(OtherObjt,Values[8].ParamValue,Values[6].ParamValue,Vector3.right);
					break;

				case LookArDirs.Backward:
					TargetPos=PosFinderForSpecifiedM(OtherObjt,Values[8].ParamValue,Values[6].ParamValue,Vector3.forward);
					break;

				case LookArDirs.Custom:
					TargetPos=PosFinderForSpecifiedM(OtherObjt,Values[8].ParamValue,Values[6].ParamValue,CustomLookAtVect);
					break;				
			}
			
			if (CheckIfNotInBounds(TargetPos)){
			}else{
				this.transform.position=Vector3.SmoothDamp(this.transform.position,TargetPos,ref RefSpeeder,Values[0].ParamValue);
			}
			ForwardLookAtM(OtherObjt,Values[7].ParamValue);
			break;
		}
	}
	
	/// <summary>
	/// Same steps as OtherFollowingM, but reading the player's indexes 3 to 5 of Values.
	/// </summary>
	void PlayerFollowingM(){
		Vector3 TargetPos;
		switch (LookAtState){
		case LookingAtStates.FollowedForward:
	
			TargetPos=PosFinderForForwardM(PlayerObjt,Values[4].ParamValue,Values[5].ParamValue);
			if (CheckIfNotInBounds(TargetPos)){
			}else{
				this.transform.position=Vector3.SmoothDamp(this.transform.position,TargetPos,ref RefSpeeder,Values[0].ParamValue);
			}
			ForwardLookAtM(PlayerObjt,Values[3].ParamValue);
			break;

		case LookingAtStates.Controlled:
			TargetPos=this.transform.position;
			switch (LookingDir){
			case LookArDirs.Free:
				break;

			case LookArDirs.Forward:
				TargetPos=PosFinderForSpecifiedM(PlayerObjt,Values[4].ParamValue,Values[5].ParamValue,Vector3.back);
				break;

			case LookArDirs.Right:
				TargetPos=PosFinderForSpecifiedM(PlayerObjt,Values[4].ParamValue,Values[5].ParamValue,Vector3.left);
				break;

			case LookArDirs.Left:
				TargetPos=PosFinderForSpecifiedM(PlayerObjt,Values[4].ParamValue,Values[5].ParamValue,Vector3.right);
				break;

			case LookArDirs.Backward:
				TargetPos=PosFinderForSpecifiedM(PlayerObjt,Values[4].ParamValue,Values[5].ParamValue,Vector3.forward);
				break;

			case LookArDirs.Custom:
				TargetPos=PosFinderForSpecifiedM(PlayerObjt,Values[4].ParamValue,Values[5].ParamValue,CustomLookAtVect);
				break;				
			}

			if (CheckIfNotInBounds(TargetPos)){
			}else{
				this.transform.position=Vector3.SmoothDamp(this.transform.position,TargetPos,ref RefSpeeder,Values[0].ParamValue);
			}
			ForwardLookAtM(PlayerObjt,Values[3].ParamValue);
			break;
		}
	}
	
	/// <summary>
	/// Aims at a point LookAtOffsetY along the object's up axis above its pivot. Slow mode closes a
	/// fixed fraction Values[1] of the remaining rotation each frame; for example, 0.1 turns about
	/// a tenth of the gap per frame, so the turn eases out.
	/// </summary>
	void ForwardLookAtM(GameObject BaseObjt, float LookAtOffsetY){


		Vector3 TargetPos=BaseObjt.transform.position;
		TargetPos+=BaseObjt.transform.up*LookAtOffsetY;
		switch (LookMode){
		case LookAtModes.Inmediate:
			this.transform.LookAt(TargetPos);
			break;
			
		case LookAtModes.Slow:
			this.transform.rotation=Quaternion.Lerp(this.transform.rotation,Quaternion.LookRotation((TargetPos-this.transform.position).normalized),Values[1].ParamValue);
			break;
		}
	}
	
	/// <summary>
	/// Example: an object at (0,0,0) with up (0,1,0), offset 2, distance 5 and direction back gives
	/// (0,2,-5).
	/// </summary>
	Vector3 PosFinderForSpecifiedM(GameObject BaseObjt,float LookAtOffsetY,float LookAtDistance, Vector3 LookingDir){
		Vector3 TargetPos=BaseObjt.transform.position;
		TargetPos+=BaseObjt.transform.up*LookAtOffsetY;
		TargetPos+=LookingDir*LookAtDistance;

		return TargetPos;
	}
	
	bool CheckIfNotInBounds(Vector3 TargetPos){
		
		bool AreYouOut=false;
		
		return AreYouOut;
	}
	
	/// <summary>
	/// Uses the object's local axes: at (0,0,0) facing +z with offset 2 and distance 5 the result
	/// is (0,2,-5); if the object turns to face +x, it becomes (-5,2,0).
	/// </summary>
	Vector3 PosFinderForForwardM(GameObject BaseObjt,float LookAtOffsetY,float LookAtDistance){
		Vector3 TargetPos=BaseObjt.transform.position;
		TargetPos+=BaseObjt.transform.up*LookAtOffsetY;
		TargetPos+=(-BaseObjt.transform.forward)*LookAtDistance;
		return TargetPos;
	}
}
