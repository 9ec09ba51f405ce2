/*
 * Plays this object's particle system while the player is within a horizontal band, a vertical
 * band or a box around this object, and stops and clears it otherwise. Update looks up the player
 * until one is found, then each frame runs the chosen test and passes its result to the handler.
 */
using UnityEngine;

public class ParticlesAblerOnDist : MonoBehaviour
{
    public enum DetectionTypes
    {
        Vertical,
        Horizontal,
        InsideBox
    }
    public DetectionTypes DetectType;
    /// <summary>
    /// Half-widths, OffsetX for x and OffsetY for y, with inclusive bounds. Example: this x=10 and
    /// OffsetX=3 play for player x from 7 to 13.
    /// </summary>
    public float OffsetX, OffsetY;
    GameObject PlayerS;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start ()
    {
    }
	
	void Update ()
    {
		if (PlayerS == null)
        {
            // The lookup repeats each frame while the result is null, and no test runs on those
            // frames.
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            switch (DetectType)
            {
                case DetectionTypes.Horizontal:
                    ParticlesHandlerM(HorizontalDetekM());
                    break;
                case DetectionTypes.Vertical:
                    ParticlesHandlerM(VerticalDetekM());
                    break;
                case DetectionTypes.InsideBox:
                    ParticlesHandlerM(BoxDetekM());
                    break;
                default:
                    break;
            }
        }
    }

    private void ParticlesHandlerM(bool InBounds)
    {
        bool ActivateOnTrue = true;
        if (!InBounds)
        {
            if (GetComponent<ParticleSystem>().isPlaying)
            {
                GetComponent<ParticleSystem>().Stop();
                // Clear removes particles already emitted, so they vanish at once instead of
                // fading.
                GetComponent<ParticleSystem>().Clear();
            }
        } else if (InBounds == ActivateOnTrue) {
            // Play is called only when the system is stopped, so it is not restarted every frame.
            if (!GetComponent<ParticleSystem>().isPlaying)
            {
                GetComponent<ParticleSystem>().Play();
            }
        }
    }

    private bool BoxDetekM()
    {
        if (PlayerS.transform.position.x >= transform.position.x-OffsetX)
        {
            if (PlayerS.transform.position.x <= transform.position.x + OffsetX)
            {
                if (PlayerS.transform.position.y >= transform.position.y - OffsetY)
                {
                    if (PlayerS.transform.position.y <= transform.position.y + OffsetY)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    private bool VerticalDetekM()
    {
        if (PlayerS.transform.position.y >= transform.position.y - OffsetY)
        {
            if (PlayerS.transform.position.y <= transform.position.y + OffsetY)
            {
                return true;
            }
        }
        return false;
    }
    private bool HorizontalDetekM()
    {
        if (PlayerS.transform.position.x >= transform.position.x - OffsetX)
        {
            if (PlayerS.transform.position.x <= transform.position.x + OffsetX)
            {
                return true;
            }
        }
        return false;
    }
}
