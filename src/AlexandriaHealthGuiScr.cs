/*
 * Draws a boss health bar with IMGUI that slides in, fills up to the boss's current health and
 * then tracks it. It slides away when health reaches zero or MakeLeaveM is called. Update advances
 * the state on BaseRect and Values, OnGUI draws from the same state, and the fill width is held in
 * Icons[1]. Ending has no branch in either method, so nothing moves or draws in it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlexandriaHealthGuiScr : MonoBehaviour {
    private BossHealthPointsScript BossLife;

	public enum Staters {Rising, Starting, Active, Ending, Falling};
	public Staters CurrState;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<IconAndRectBuild> Icons = new List<IconAndRectBuild>();

    public Rect BaseRect;
    public Matrix4x4 Matrixt;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

	void Start () {
        BossLife = GetComponent<BossHealthPointsScript>();
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
        // The starting y is kept in Values[3] as the point Falling returns to.
        Values[3].ParamValue = BaseRect.y;
		CurrState = Staters.Rising;
	}

    void OnEnable () {
        CurrState = Staters.Rising;
    }

    void Update () {
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
		switch (CurrState) {
		case Staters.Rising :
			RisingM ();
			break;
        case Staters.Starting :
            StartingM ();
            break;
		case Staters.Active :
			ActiveM ();
			break;
		case Staters.Falling :
			FallingM ();
			break;
		}
    }

    /// <summary>
    /// The bar texture is drawn before the frame icon, so the frame appears on top.
    /// </summary>
    void OnGUI() {
        GUI.matrix = Matrixt;
        switch (CurrState) {
        case Staters.Rising :
            DrawMeM (Icons [0]);
            break;
        case Staters.Starting:
            DrawMeM2(Icons[1]);
            DrawMeM (Icons [0]);
            break;
        case Staters.Active:
            DrawMeM2(Icons[1]);
            DrawMeM (Icons [0]);
            break;
        case Staters.Falling :
            DrawMeM (Icons [0]);
            break;
        }
    }

	public void MakeLeaveM(){
		if (CurrState != Staters.Falling) {
			CurrState = Staters.Falling;
		}
	}

    private void DrawMeM2(IconAndRectBuild ToDraw) {
        Rect HolderR = new Rect (BaseRect.x + ToDraw.Recter.x, BaseRect.y + ToDraw.Recter.y, BaseRect.width + ToDraw.Recter.width, BaseRect.height + ToDraw.Recter.height);
        // The bar shifts right by Values[10] times the missing fraction. It uses the live fraction
        // when Active and the growing one while Starting; with 400 and 0.25 health, it shifts 300.
        GUI.DrawTexture (new Rect (HolderR.x + (Values [10].ParamValue * (1 - (CurrState == Staters.Active ? Values [7].ParamValue : Values [6].ParamValue))), (HolderR.y/2f) - (HolderR.height/2f), HolderR.width, HolderR.height), ToDraw.Texturer);
    }

	private void DrawMeM(IconAndRectBuild ToDraw){
		Rect HolderR = new Rect (BaseRect.x + ToDraw.Recter.x, BaseRect.y + ToDraw.Recter.y, BaseRect.width + ToDraw.Recter.width, BaseRect.height + ToDraw.Recter.height);
		// Halving x and y and then subtracting half the size centres the rect on half the summed
		// position: x 1920 with width 800 gives a left edge of 560.
		GUI.DrawTexture(new Rect (((HolderR.x)/2f) - (HolderR.width/2f), ((HolderR.y)/2f) - (HolderR.height/2f), HolderR.width, HolderR.height), ToDraw.Texturer);
	}

	private void FallingM(){
        if (BaseRect.y >= Values[3].ParamValue) {
			enabled = false;
		} else {
            BaseRect.y += Values[4].ParamValue;
		}
	}

	private void ActiveM(){
        // InverseLerp gives the health fraction clamped to 0..1, so 30 of 120 hp is 0.25.
        Values[7].ParamValue = Mathf.InverseLerp(0f, (float)BossLife.MaxHp, (float)BossLife.CurrentHp);
        if (BossLife.CurrentHp <= 0) {
			CurrState = Staters.Falling;
		}
        Icons[1].Recter.width = (Icons[0].Recter.width * Values[7].ParamValue) * Values[9].ParamValue;
	}

    private void StartingM() {
        Values[7].ParamValue = Mathf.InverseLerp(0f, (float)BossLife.MaxHp, (float)BossLife.CurrentHp);
        // Values[6] grows by Values[8] each frame until it reaches the health fraction. It is then
        // set to that fraction exactly, so Active starts at the same width.
        if (Values[6].ParamValue >= Values[7].ParamValue) {
            Values[6].ParamValue = Values[7].ParamValue;
            CurrState = Staters.Active;
        } else {
            Values[6].ParamValue += Values[8].ParamValue;
        }
        Icons[1].Recter.width = (Icons[0].Recter.width * Values[6].ParamValue) * Values[9].ParamValue;
    }

	private void RisingM(){
        if (BaseRect.y <= Values[5].ParamValue) {
            Values[6].ParamValue = 0f;
            CurrState = Staters.Starting;
		} else {
            BaseRect.y -= Values[4].ParamValue;
		}
	}





}
