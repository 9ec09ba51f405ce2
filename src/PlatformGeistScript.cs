/*
 * A platform that turns on the player. While the player stands on it and is exploring, it waits,
 * plays an angry animation with a sound, fades and drops its collider, then returns after a pause.
 * Update reads PlatformScript.PlayerOnThis each frame. Off the platform and calm, it resets
 * through RestoreMeM; on the platform, it starts WaitToDisp once. LightsSetterM tints both lights
 * orange during the angry animation and blue otherwise. PitfallScript calls RestoreMeM on all of
 * these platforms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatformGeistScript : MonoBehaviour {

    tk2dSprite Spritter;
    tk2dSpriteAnimator Aminator;
    BoxCollider Boxer;
    PlatformScript PlatScript;
    /// <summary>
    /// True from the start of WaitToDisp until it finishes or RestoreMeM runs, so the countdown
    /// starts only once per visit.
    /// </summary>
    bool Angry;
    //0 --> Normal -- 1 --> Pissed
    public string[] Anims;
    public float WaitToAngry;
    public float AngryTime;
    public float WaitToCalm;
    /// <summary>
    /// Sprite alpha while vanished; in the blue state the lights scale by it too, so 0.3 gives 30%
    /// intensity.
    /// </summary>
    public float OpacityAtDisp;

    public Light FrontLight;
    /// <summary>
    /// Baseline intensities captured in Start, scaled later by the sprite's alpha.
    /// </summary>
    float FrontIntent;

    public Light BackLight;
    float BackIntent;

    public Color BlueColor;
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    public Color OrangeColor;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void Start () {
        FrontIntent = FrontLight.intensity;
        BackIntent = BackLight.intensity;
        Spritter = GetComponent<tk2dSprite>();
        Aminator = GetComponent<tk2dSpriteAnimator>();
        Boxer = GetComponent<BoxCollider>();
        PlatScript = GetComponent<PlatformScript>();
        Angry = false;
	}
	
	void Update () {
        bool haswalker = true;


        LightsSetterM();

        bool bored = PlatScript.PlayerOnThis;
        if(!bored) {
            if(!Angry){
                RestoreMeM();
            }
        }
        else if(bored == haswalker) {
            // The countdown needs a live Checker in the Exploring state, so standing on the
            // platform in other states does not trigger it.
            if(!Angry && PlatScript.Checker != null && PlatScript.Checker.Over_State == Explore_Movement.Player_States.Exploring){
                StartCoroutine(WaitToDisp());
                Angry = true;
            }
        }

	}

    public void RestoreMeM() {
        // Stopping all coroutines cancels a pending WaitToDisp, so a reset platform cannot vanish
        // afterwards.
        StopAllCoroutines();
        PlatScript.PlayerOnThis = false;
        PlatScript.enabled = true;
        Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, 1);
        Aminator.Play(Anims[0]);
        Angry = false;
    }


    /// <summary>
    /// Timeline: wait WaitToAngry, play the angry animation for AngryTime, then fade and disable
    /// the script and collider for WaitToCalm before restoring. Example: 1, 0.5 and 2 vanish it at
    /// 1.5 s and bring it back at 3.5 s. Re-enabling PlatformScript lets its Update switch the box
    /// collider on again.
    /// </summary>
    IEnumerator WaitToDisp() {
        yield return new WaitForSeconds(WaitToAngry);

        // The sound plays only if the angry animation is not already running.
        if(!Aminator.IsPlaying(Anims[1])){
            // This is a buffer to not rsound the anim too
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
        }
        
        Aminator.Play(Anims[1]);
        yield return new WaitForSeconds(AngryTime);

        Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, OpacityAtDisp);
        PlatScript.enabled = false;
        Boxer.enabled = false;

        yield return new WaitForSeconds(WaitToCalm);

        PlatScript.PlayerOnThis = false;
        PlatScript.enabled = true;
        Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, 1);
        Aminator.Play(Anims[0]);
        Angry = false;
    }

    void LightsSetterM() {
        if (Aminator.IsPlaying(Anims[1])){
            if (BackLight.color != OrangeColor){
                FrontLight.color = OrangeColor;
                BackLight.color = OrangeColor;
            }
        }
        else{
            if (BackLight.color != BlueColor){
                FrontLight.color = BlueColor;
                BackLight.color = BlueColor;
            }

            // Intensity is rescaled only in the blue state; while orange it keeps its last value.
            FrontLight.intensity = FrontIntent * Spritter.color.a;
            BackLight.intensity = BackIntent * Spritter.color.a;
        }

    }

}
