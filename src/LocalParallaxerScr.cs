/*
 * Shifts this object opposite to the player's offset from the object's starting position, giving a
 * parallax effect of at most ParallaxingOffset on each axis.
 */
using UnityEngine;

public class LocalParallaxerScr : MonoBehaviour
{
    private Vector3 IniPos;
    public float DetectionVal;
    public float ParallaxingOffset;
    private GameObject PlayerS;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void Start()
    {
        IniPos = this.transform.position;
    }

    void Update()
    {
        ParallaxerM();
    }

    void ParallaxerM()
    {
        if(PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        }
        else
        {
            float XRatio = 0;
            float YRatio = 0;
            // InverseLerp clamps to 0..1, so each ratio lies in -1..1; with DetectionVal 10 and
            // the player 5 to the right, XRatio is 0.5 and the object moves ParallaxingOffset *
            // 0.5 to the left.
            if(PlayerS.transform.position.x >= IniPos.x)
            {
                XRatio = Mathf.InverseLerp(IniPos.x, IniPos.x + DetectionVal, PlayerS.transform.position.x);
            }
            else
            {
                XRatio = -Mathf.InverseLerp(IniPos.x, IniPos.x - DetectionVal, PlayerS.transform.position.x);
            }

            if(PlayerS.transform.position.y >= IniPos.y)
            {
                YRatio = Mathf.InverseLerp(IniPos.y, IniPos.y + DetectionVal, PlayerS.transform.position.y);
            }
            else
            {
                YRatio = -Mathf.InverseLerp(IniPos.y, IniPos.y - DetectionVal, PlayerS.transform.position.y);
            }

            // z is taken from the current position, so only x and y follow the parallax.
            Vector3 NewPos = new Vector3(IniPos.x + ParallaxingOffset * (-XRatio),
                IniPos.y + ParallaxingOffset * (-YRatio), this.transform.position.z);

            this.transform.position = NewPos;
        }
    }
}
