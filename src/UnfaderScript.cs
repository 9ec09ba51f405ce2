/*
 * A one-shot trigger. The first time the player is inside, it turns TargetSprite opaque black and
 * deactivates each object in Disables. Update then raises the red, green and blue channels by
 * FadeSpeed every frame while blue stays below 255, and after that disables this object. Start
 * always sets Active to true, and the trigger flips it to false, so the trigger acts only once.
 */
using UnityEngine;

public class UnfaderScript : MonoBehaviour
{
    public bool Active = false;
    public tk2dSprite TargetSprite;
    public float FadeSpeed;
    public GameObject[] Disables;
    void OnTriggerStay(Collider Detektor)
    {
        if(Active == true)
        {
            if (Detektor.gameObject.tag == "Player")
            {
                TargetSprite.color = new Color(0, 0, 0, 1f);
                if (Disables.Length > 0)
                {
                    for (int i = 0; i < Disables.Length; i++)
                    {
                        Disables[i].SetActive(false);
                    }
                }
                Active = false;
            }
        }
    }
    void Start()
    {
        Active = true;
    }
    void Update()
    {
        if(Active == false)
        {
            if (TargetSprite.color.b < 255)
            {
                // The step is a fixed amount per frame and is not scaled by Time.deltaTime. Alpha
                // stays at 1 throughout.
                TargetSprite.color = new Color(TargetSprite.color.r + FadeSpeed, TargetSprite.color.g + FadeSpeed, TargetSprite.color.b + FadeSpeed, 1f);
            }else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
