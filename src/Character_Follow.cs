using UnityEngine;

/// <summary>
/// The main camera's follow, on "Main Camera" (tag MainCamera, an orthographic camera). Each frame,
/// after everything has moved, it eases towards its target at spped and eases the camera's
/// orthographic size towards its zoom at ZoomSpeed:
/// - FollowingPlayer: the player (tag "Player") at Explore_Distance, Heigh_for_Explore above it
///   (times ChuteHeighMult while the player glides with the chute). While the player is
///   Interacting the camera holds still, unless FollowInteracting is set; scenes that want the
///   camera on an interacting player follow it as the other object instead.
/// - FollowingOther: OtherToFollow at OtherDistance, HeighForOther above it; with no other object
///   the camera holds still.
/// The target is kept within MinX..MaxX and MinY..MaxY (the room limits) unless IgnoreClampers.
/// MakeHeighHolder1/2 ease the explore/other height to a new value at ZoomSpeed, as the zoom eases;
/// writing the heights directly moves them at once (the height shakes do that).
/// Shakes add an offset on top of the follow for a while: MakeShakeM (ShakeOffset by NormalCurve
/// over ShakeTime, or the given values; MaxTime is when the running shake ends) and DialogShakeM
/// (the same size by BounceCurve), whose offset ReturnDialogShakeX/Y give to the dialog drawing.
/// </summary>
public class Character_Follow : MonoBehaviour {

	public enum CameraStates {
		FollowingPlayer,
		FollowingOther
	}

	/// <summary>
	/// The camera mode of a fight in the per-enemy and per-boss camera settings
	/// (CameraValuesHolder, CameraValuesHolder2); no mode is named anywhere yet.
	/// </summary>
	public enum FightCameraModes {
	}

	public CameraStates CurrentStates = CameraStates.FollowingPlayer;

	public GameObject OtherToFollow;
	public bool FollowInteracting;

	public float Explore_Distance = 5f;
	public float Heigh_for_Explore;
	public float OtherDistance = 5f;
	public float HeighForOther;
	public float ChuteHeighMult = 1f;

	public float spped = 5f;
	public float ZoomSpeed = 2f;

	public bool IgnoreClampers;
	public float MinX = float.NegativeInfinity;
	public float MaxX = float.PositiveInfinity;
	public float MinY = float.NegativeInfinity;
	public float MaxY = float.PositiveInfinity;

	public float ShakeTime = 0.3f;
	public float ShakeOffset = 0.1f;
	public float MaxTime;
	public AnimationCurve NormalCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
	public AnimationCurve BounceCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));

	private Camera Cam;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private float HeighHolder1;
	private bool Holding1;
	private float HeighHolder2;
	private bool Holding2;

	private float ShakeStart;
	private float CurrShakeOffset;
	private AnimationCurve CurrShakeCurve;

	private float DialogShakeStart;
	private float DialogMaxTime;
	private float DialogShakeX;
	private float DialogShakeY;

	private Vector3 LastShake;

	void Awake () {
		Cam = GetComponent<Camera>();
	}

	void LateUpdate () {
		if (PlayerS == null) {
			PlayerS = Trackingtong.PlayerFindingMethod3();
			if (PlayerS != null) {
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}

		HeighHoldersM();

		// The follow works on the position without last frame's shake, so shakes never add up.
		Vector3 Pos = transform.position - LastShake;
		Vector3 Target = Pos;
		float Zoom = Explore_Distance;

		switch (CurrentStates) {
			case CameraStates.FollowingPlayer:
				if (PlayerS != null && (FollowInteracting || Explorer.Over_State != Explore_Movement.Player_States.Interacting)) {
					float Heigh = Heigh_for_Explore;
					if (GlidingM()) {
						Heigh = Heigh * ChuteHeighMult;
					}
					Target = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y + Heigh, Pos.z);
				}
				break;

			case CameraStates.FollowingOther:
				if (OtherToFollow != null) {
					Target = new Vector3(OtherToFollow.transform.position.x, OtherToFollow.transform.position.y + HeighForOther, Pos.z);
				}
				Zoom = OtherDistance;
				break;
		}

		if (!IgnoreClampers) {
			Target.x = Mathf.Clamp(Target.x, MinX, MaxX);
			Target.y = Mathf.Clamp(Target.y, MinY, MaxY);
		}

		Pos = Vector3.Lerp(Pos, Target, spped * Time.deltaTime);

		Cam.orthographicSize = Mathf.Lerp(Cam.orthographicSize, Zoom, Mathf.Clamp01(ZoomSpeed * Time.deltaTime));

		Vector3 Shake = ShakeOffsetM();
		transform.position = Pos + Shake;
		LastShake = Shake;
	}

	/// <summary>
	/// The player glides while falling with the chute open, the way its air movement tells it.
	/// </summary>
	bool GlidingM () {
		return Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling && Explorer.ChuteRelease && !Explorer.IsHero;
	}

	/// <summary>
	/// Eases the explore height towards MakeHeighHolder1's value and the other height towards
	/// MakeHeighHolder2's, at the zoom's pace, and lets go once there.
	/// </summary>
	void HeighHoldersM () {
		if (Holding1) {
			Heigh_for_Explore = Mathf.Lerp(Heigh_for_Explore, HeighHolder1, Mathf.Clamp01(ZoomSpeed * Time.deltaTime));
			float Diff = HeighHolder1 - Heigh_for_Explore;
			if (Diff * Diff < 0.0001f) {
				Heigh_for_Explore = HeighHolder1;
				Holding1 = false;
			}
		}
		if (Holding2) {
			HeighForOther = Mathf.Lerp(HeighForOther, HeighHolder2, Mathf.Clamp01(ZoomSpeed * Time.deltaTime));
			float Diff = HeighHolder2 - HeighForOther;
			if (Diff * Diff < 0.0001f) {
				HeighForOther = HeighHolder2;
				Holding2 = false;
			}
		}
	}

	public void MakeHeighHolder1 (float Heigh) {
		HeighHolder1 = Heigh;
		Holding1 = true;
	}

	public void MakeHeighHolder2 (float Heigh) {
		HeighHolder2 = Heigh;
		Holding2 = true;
	}

	public void MakeShakeM () {
		MakeShakeM(ShakeOffset, ShakeTime, NormalCurve);
	}

	public void MakeShakeM (float Timer) {
		MakeShakeM(ShakeOffset, Timer, NormalCurve);
	}

	/// <summary>
	/// Starts a shake of Offset units for Timer seconds, its size following Curve over the
	/// shake (0 at the start, 1 at the end). A new shake replaces the running one.
	/// </summary>
	public void MakeShakeM (float Offset, float Timer, AnimationCurve Curve) {
		ShakeStart = Time.time;
		MaxTime = Time.time + Timer;
		CurrShakeOffset = Offset;
		CurrShakeCurve = Curve;
	}

	/// <summary>
	/// A dialog's shake: ShakeOffset by BounceCurve over ShakeTime.
	/// </summary>
	public void DialogShakeM () {
		DialogShakeStart = Time.time;
		DialogMaxTime = Time.time + ShakeTime;
	}

	public float ReturnDialogShakeX () {
		return DialogShakeX;
	}

	public float ReturnDialogShakeY () {
		return DialogShakeY;
	}

	/// <summary>
	/// This frame's offset of the running shakes, a random one within their current size.
	/// </summary>
	Vector3 ShakeOffsetM () {
		Vector3 Shake = Vector3.zero;

		if (Time.time < MaxTime) {
			float Size = CurrShakeOffset * CurrShakeCurve.Evaluate(Mathf.InverseLerp(ShakeStart, MaxTime, Time.time));
			Shake += new Vector3(Random.Range(-Size, Size), Random.Range(-Size, Size), 0f);
		}

		if (Time.time < DialogMaxTime) {
			float Size = ShakeOffset * BounceCurve.Evaluate(Mathf.InverseLerp(DialogShakeStart, DialogMaxTime, Time.time));
			DialogShakeX = Random.Range(-Size, Size);
			DialogShakeY = Random.Range(-Size, Size);
			Shake += new Vector3(DialogShakeX, DialogShakeY, 0f);
		} else {
			DialogShakeX = 0f;
			DialogShakeY = 0f;
		}

		return Shake;
	}
}
