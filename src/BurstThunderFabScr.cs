/*
 * Shows one pooled lightning sprite near the player. Each enable picks a random position around
 * the player, a tilt range based on which side of the player the sprite lands, a random flip and
 * alpha, one random animation from Anims and one random sound. The object blanks itself and
 * returns to the pool when that animation completes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BurstThunderFabScr : MonoBehaviour 
{
    //Values
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>(); 
    /// <summary>
    /// 0 = Horizontal range from player's x;
    /// 1 = Minimum vertical range from player's y;
    /// 2 = Maximum vertical range from player's y;
    /// 3 = Layer distance from player's z;
    /// 4 = Minimum starting alfaness;
    /// 5 = Maximum starting alfaness;
    /// </summary>

    //Arrays
    public string BlankSpriteName;
    public AudioClip[] SoundEffects;
    
    private GameObject PlayerS;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;

    void OnEnable()
    {
        // Components and the player are looked up only on the first enable; pooled reuses keep
        // them.
        if(PlayerS == null)
        {
            Spritter = GetComponent<tk2dSprite>();
            Minator = GetComponent<tk2dSpriteAnimator>();
            PlayerS = Trackingtong.PlayerFindingMethod3();
        }
        
        // Each spawn starts from the blank sprite, the same one set when the animation completes.
        Spritter.SetSprite(BlankSpriteName);
        transform.position = PlayerS.transform.position;
        // The offset puts x within plus or minus slot 0, y between slots 1 and 2, and z slot 3
        // units toward negative z; e.g. slot 0 at 3 gives x from the player's x minus 3 to plus 3.
        transform.position += new Vector3(UnityEngine.Random.Range(- Values[0].ParamValue, Values[0].ParamValue), UnityEngine.Random.Range(Values[1].ParamValue, Values[2].ParamValue), - Values[3].ParamValue);
        // Sprites at or left of the player tilt between -75 and 75 degrees. Those on the right
        // tilt between 105 and 255, the same range turned by 180 degrees.
        if(transform.position.x <= PlayerS.transform.position.x)
        {
            transform.rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-75.0f, 75.0f));
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(105.0f, 255.0f));
        }
        // Integer Random.Range(0, 10000) returns 0 to 9999, so 5001 of the 10000 outcomes leave
        // FlipX false.
        if(UnityEngine.Random.Range(0,10000) <= 5000)
        {
            Spritter.FlipX = false;
        }
        else
        {
            Spritter.FlipX = true;
        }
        Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue));
        Minator.Play(Anims[UnityEngine.Random.Range(0,Anims.Count)].Text);
        Trackingtong.PlayOneShotOnSecondary(SoundEffects[UnityEngine.Random.Range(0, SoundEffects.Length)]);
	}

	void Update () 
    {
        // The completion callback is reassigned every frame and replaces any other handler on this
        // animator. When it fires, it blanks the sprite and recycles the object.
        Minator.AnimationCompleted = PlayerDelgator;
    }

    void PlayerDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Spritter.SetSprite(BlankSpriteName);
        ObjectPool.Recycle(transform);
    }
}
