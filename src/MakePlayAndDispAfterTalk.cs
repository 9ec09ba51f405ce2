/*
 * Plays AnimToPlay on TargetObject and then removes that object, either right away (PlayOnWake) or
 * once its dialogue has opened and closed (PlayAfterTalk). While the clip runs, lights under the
 * target fade from their starting intensities to zero over the clip's length. A disappearing sound
 * also plays once on the target's AudioSource. When the clip completes, PlayedAnimDip deactivates
 * the target and this object if that sound has finished. If not, it only hides the target's
 * renderer, and Update replays the clip until a completion finds the audio done. EnablesObjects or
 * Both toggle objects when the clip starts; SpawnItem or Both spawn an item at the end.
 */
using UnityEngine;

public class MakePlayAndDispAfterTalk : MonoBehaviour
{
    public GameObject TargetObject;
    public string AnimToPlay;

    private tk2dSpriteAnimator TargetAnimator;
    private DialogScript Talker;
    /// <summary>
    /// Becomes true once the DialogScript is enabled; PlayAfterTalk then waits for it to be
    /// disabled again.
    /// </summary>
    private bool StartedTalking;

    public TypeOfMakePlay TypeOfPlay;
    public AdditionalActions ExtraAction;
    public SpawnForms SpawnForm;
    public Component SpawnItem;
    public GameObject[] EnableObjects;
    public GameObject[] DisableObjects;


    public AudioClip DisappearingAu;
    public Light[] Lightst;
    /// <summary>
    /// Starting intensities, index-matched to Lightst, used as the fade's starting values.
    /// </summary>
    public float[] Intents;
    /// <summary>
    /// FadePoint is the time the clip was last started; FadeEndPoint is when the lights reach zero.
    /// </summary>
    public float FadePoint;
    public float FadeEndPoint;
    bool FadedIt;
    private bool PlayedIt;

    /// <summary>
    /// Set once the lights are at zero, which stops the fade loop.
    /// </summary>
    private bool DidIt;

    public enum AdditionalActions
    {
        None,
        SpawnItem,
        EnablesObjects,
        Both
    }

    public enum SpawnForms
    {
        Old,
        AtPlayer
    }

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum TypeOfMakePlay
    {
        PlayAfterTalk,
        PlayOnWake
    }

    void Start()
    {
        StartedTalking = false;
        TargetAnimator = TargetObject.GetComponent<tk2dSpriteAnimator>();

        // Lightst is replaced only when the target has lights in its children; otherwise the
        // serialized array stays.
        if (TargetObject.GetComponentInChildren<Light>())
        {
            Lightst = TargetObject.GetComponentsInChildren<Light>();

            if (Lightst.Length > 0)
            {
                Intents = new float[Lightst.Length];
                for (int Arg1 = 0; Arg1 < Lightst.Length; Arg1++)
                {
                    Intents[Arg1] = Lightst[Arg1].intensity;
                }
            }
        }


        if (TargetObject.GetComponent<DialogScript>())
        {
            Talker = TargetObject.GetComponent<DialogScript>();
            // The conversation script is disabled and its icon hidden.
            if (Talker.GetComponent<NpcConversationScript>())
            {
                Talker.GetComponent<NpcConversationScript>().enabled = false;
                Talker.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            }

        }

        if (ExtraAction == AdditionalActions.SpawnItem)
        {
            ObjectPool.CreatePool(SpawnItem);
        }
    }
    //-----------------------
    private void PlayedAnimDip(tk2dSpriteAnimator Pritter, tk2dSpriteAnimationClip Clipper)
    {
        // Fires each time the clip completes. The target is only deactivated once its AudioSource
        // has stopped, so the disappearing sound is not cut off by deactivation.
        if (!TargetObject.GetComponent<AudioSource>().isPlaying)
        {
            TargetObject.SetActive(false);
            if (ExtraAction == AdditionalActions.Both || ExtraAction == AdditionalActions.SpawnItem)
            {
                // With SpawnItem or Both, the item spawns when the target is removed.
                ExtraActionMethod(false);
            }

            gameObject.SetActive(false);
        }
        else
        {
            TargetObject.GetComponent<Renderer>().enabled = false;
        }
    }
    //-----------------------
    void Update()
    {
        TypesMethod();
    }
    //-----------------------
    void TypesMethod()
    {
        switch (TypeOfPlay)
        {
            case TypeOfMakePlay.PlayAfterTalk:
                // PlayAfterTalk needs a DialogScript on TargetObject, since Talker is read here
                // every frame.
                if (!StartedTalking && Talker.enabled)
                {
                    StartedTalking = true;
                }
                else if (StartedTalking && !Talker.enabled)
                {
                    // Entered whenever the clip is not playing, which includes the first frame
                    // after the talk and any replay after PlayedAnimDip hid the renderer.
                    if (!TargetAnimator.IsPlaying(AnimToPlay))
                    {

                        if (ExtraAction == AdditionalActions.Both || ExtraAction == AdditionalActions.EnablesObjects)
                        {
                            ExtraActionMethod(true);
                        }


                        // The sound plays only once. The source is stopped first and loop is
                        // cleared after starting, so the clip runs through once.
                        if(!PlayedIt)
                        {
                            Trackingtong.AuSourceStopper(TargetObject.GetComponent<AudioSource>());
                            Trackingtong.PlayLoopedOnSpecific(TargetObject.GetComponent<AudioSource>(), DisappearingAu);
                            TargetObject.GetComponent<AudioSource>().loop = false;
                            PlayedIt = true;
                        }



                        FadePoint = Time.time;

                        TargetAnimator.Play(AnimToPlay);
                    }
                    else
                    {

                        if(!FadedIt)
                        {
                            // Computed once, on the first frame the clip is playing: 12 frames at
                            // 8 fps end the fade 1.5 s after FadePoint.
                            FadeEndPoint = Time.time + TargetAnimator.CurrentClip.frames.Length / TargetAnimator.CurrentClip.fps;
                            FadedIt = true;
                        }
                        if(Lightst.Length > 0 && !DidIt)
                        {
                            for (int Arg1 = 0; Arg1 < Lightst.Length; Arg1++)
                            {
                                // InverseLerp maps the elapsed time to 0..1; halfway through a 1.5
                                // s fade, each light is at half its starting intensity.
                                Lightst[Arg1].intensity = Mathf.Lerp(Intents[Arg1], 0, Mathf.InverseLerp(FadePoint, FadeEndPoint, Time.time));
                            }

                            if(FadeEndPoint < Time.time)
                            {
                                // Forces exact zero after the end, since the last Lerp frame may
                                // fall short.
                                for (int Arg1 = 0; Arg1 < Lightst.Length; Arg1++)
                                {
                                    Lightst[Arg1].intensity = 0;
                                }
                                DidIt = true;
                            }
                        }

                    }
                    // The completion callback is reassigned every frame so that PlayedAnimDip runs
                    // when the clip ends.
                    TargetAnimator.AnimationCompleted = PlayedAnimDip;
                }
                break;

            case TypeOfMakePlay.PlayOnWake:
                // PlayOnWake starts the clip on the first Update with no talk check; the rest
                // matches PlayAfterTalk.
                if (!TargetAnimator.IsPlaying(AnimToPlay))
                {
                    if (ExtraAction == AdditionalActions.Both || ExtraAction == AdditionalActions.EnablesObjects)
                    {
                        ExtraActionMethod(true);
                    }

                    if (!PlayedIt)
                    {
                        Trackingtong.AuSourceStopper(TargetObject.GetComponent<AudioSource>());
                        Trackingtong.PlayLoopedOnSpecific(TargetObject.GetComponent<AudioSource>(), DisappearingAu);
                        TargetObject.GetComponent<AudioSource>().loop = false;
                        PlayedIt = true;
                    }


                    FadePoint = Time.time;

                    TargetAnimator.Play(AnimToPlay);
                }
                else
                {


                    if (!FadedIt)
                    {
                        FadeEndPoint = Time.time + TargetAnimator.CurrentClip.frames.Length / TargetAnimator.CurrentClip.fps;
                        FadedIt = true;
                    }

                    if (Lightst.Length > 0 && !DidIt)
                    {
                        for (int Arg1 = 0; Arg1 < Lightst.Length; Arg1++)
                        {
                            Lightst[Arg1].intensity = Mathf.Lerp(Intents[Arg1], 0, Mathf.InverseLerp(FadePoint, FadeEndPoint, Time.time));
                        }

                        if (FadeEndPoint < Time.time)
                        {
                            for (int Arg1 = 0; Arg1 < Lightst.Length; Arg1++)
                            {
                                Lightst[Arg1].intensity = 0;
                            }
                            DidIt = true;
                        }
                    }

                }
                TargetAnimator.AnimationCompleted = PlayedAnimDip;
                break;

        }
    }
    private void FabSpawningM()
    {
        // With no SpawnItem nothing spawns.
        if (SpawnItem != null)
        {
            switch (SpawnForm)
            {
                case SpawnForms.Old:
                    ObjectPool.Spawn(SpawnItem, new Vector3(TargetObject.transform.position.x, TargetObject.transform.position.y, -0.091f));
                    break;

                case SpawnForms.AtPlayer:
                    // AtPlayer spawns on the player's current position; Old spawns at the target's
                    // x and y with a fixed z.
                    Vector3 PlayPoz = Trackingtong.PlayerFindingMethod3().transform.position;
                    ObjectPool.Spawn(SpawnItem, PlayPoz);
                    break;
            }
        }
    }
    //-----------------------
    private void ExtraActionMethod(bool Enabling)
    {
        switch (ExtraAction)
        {
            case AdditionalActions.None:
                break;

            case AdditionalActions.SpawnItem:
                FabSpawningM();
                break;

            case AdditionalActions.EnablesObjects:
                if (DisableObjects.Length > 0)
                {
                    foreach (GameObject Go in DisableObjects)
                    {
                        Go.SetActive(false);
                    }
                }

                if (EnableObjects.Length > 0)
                {
                    for (int Arg1 = 0; Arg1 < EnableObjects.Length; Arg1++)
                    {

                        EnableObjects[Arg1].SetActive(true);
                    }
                }
                break;

            case AdditionalActions.Both:
                // Both splits its work: the true call toggles objects at clip start, and the false
                // call spawns the item at removal.
                if (Enabling)
                {
                    if (DisableObjects.Length > 0)
                    {
                        foreach (GameObject Go in DisableObjects)
                        {
                            Go.SetActive(false);
                        }
                    }

                    if (EnableObjects.Length > 0)
                    {
                        for (int Arg1 = 0; Arg1 < EnableObjects.Length; Arg1++)
                        {

                            EnableObjects[Arg1].SetActive(true);
                        }
                    }
                }
                else if (!Enabling)
                {
                    FabSpawningM();
                }
                break;
        }
    }
}
