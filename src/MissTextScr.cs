/*
 * Shows a short-lived popup beside the enemy the player touched, or beside the player if there is
 * none. The popup grows, drifts upward, then shrinks and is put away. Each enable finds the player
 * once, zeroes the scale and calls BootingM, which positions the popup and starts the first timed
 * phase. Update computes Lerper as progress through the current phase's window, and each phase
 * gives the next one a new random window when its own expires.
 */
using UnityEngine;

[System.Serializable]
public class MissTextScr : MonoBehaviour
{
    [System.Serializable]
    public enum Staters
    {
        Starting,
        Floating,
        Shrinking
    }
    [System.Serializable]
    public enum ObjtTypes
    {
        SingleObjt,
        RecycleObjt
    }

    private Transform PlayFormer;

    public Vector2 MinPosOffset;
    public Vector2 MaxPosOffset;

    public Vector3 MinSizer;
    public Vector3 MaxSizer;
    Vector3 EndSize;
    Vector3 StartSize;

    public float FloatSpeed;

    public float MinStartTime;
    public float MaxStartTime;
    public float MinFloatTime;
    public float MaxFloatTime;
    public float MinShrinkTime;
    public float MaxShrinkTime;
    float StartTimeHolder;
    float MaxTimeHolder;

    float Tir;
    float Lerper;


    public Staters CurrState;
    public ObjtTypes TypeOfObjt;

    GameObject PlayerS;
    Explore_Movement Explorer;
    GameObject Enemy;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnEnable()
    {
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        
        // Scale starts at zero because BootingM takes the current scale as the grow phase's start
        // size.
        transform.localScale = Vector3.zero;
        BootingM();
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        Tir = Time.time;
        // InverseLerp clamps, so Lerper stays between 0 and 1 and resizing holds its end size once
        // the deadline passes.
        Lerper = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
        switch (CurrState)
        {
            case Staters.Starting:
                StartingM();
                break;

            case Staters.Floating:
                FloatingM();
                break;

            case Staters.Shrinking:
                ShrinkingM();
                break;
        }
    }

    /// <summary>
    /// Turns the popup to the player's y rotation while keeping its own x and z; the player
    /// transform is looked up only on the first call.
    /// </summary>
    void RottCheckingM()
    {
        if (PlayFormer == null)
        {
            PlayFormer = Trackingtong.PlayerFindingMethod3().transform;
        }
        else if (transform.rotation.eulerAngles.y != PlayFormer.rotation.eulerAngles.y)
        {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, PlayFormer.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
        }
    }

    void ShrinkingM()
    {
        ResizingM(StartSize, EndSize);
        // Resizing runs before the expiry check, so the last frame uses Lerper 1 and the popup
        // ends at MinSizer before it is put away.
        if (Tir > MaxTimeHolder)
        {
            switch (TypeOfObjt)
            {
                case ObjtTypes.SingleObjt:
                    gameObject.SetActive(false);
                    break;

                case ObjtTypes.RecycleObjt:
                    ObjectPool.Recycle<Transform>(transform);
                    break;
            }
        }
    }

    void FloatingM()
    {
        // Drifts upward at FloatSpeed units per second, with the size left unchanged.
        transform.Translate(transform.up * FloatSpeed * Time.deltaTime);
        if (Tir > MaxTimeHolder)
        {
            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + Random.Range(MinShrinkTime, MaxShrinkTime);
            // Shrinking starts from the grown size, MaxSizer, and ends at MinSizer.
            StartSize = EndSize;
            EndSize = MinSizer;

            CurrState = Staters.Shrinking;
        }
    }

    void StartingM()
    {
        ResizingM(StartSize, EndSize);
        if (Tir > MaxTimeHolder)
        {
            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + Random.Range(MinFloatTime, MaxFloatTime);

            CurrState = Staters.Floating;
        }
    }

    void ResizingM(Vector3 From, Vector3 To)
    {
        Vector3 SizeCalc = Vector3.Lerp(From, To, Lerper);
        transform.localScale = SizeCalc;
    }

    void PoosingM()
    {
        Vector3 PosVect = new Vector3();

        Vector3 VectA = Enemy.transform.position;
        Vector3 VectB = PlayerS.transform.position;

        float FaceNum = 0;
        // FaceNum chooses the side of the anchor that gets the x offset. With a distinct enemy it
        // is +1 when the enemy is at or right of the player, pushing the popup away from the
        // player. Example: enemy at x 5, player at x 2 and an offset range of 1 to 2 place it
        // between x 6 and 7.
        if (PlayerS != Enemy)
        {
            if (VectA.x >= VectB.x)
            {
                FaceNum = 1;
            }
            else
            {
                FaceNum = -1;
            }
        }
        else
        {
            // When the popup is anchored on the player, the side comes from EnemyLeft while
            // fighting and from the left flag otherwise.
            if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                if (Explorer.EnemyLeft)
                {
                    FaceNum = 1;
                }
                else
                {
                    FaceNum = -1;
                }
            }
            else
            {
                if (Explorer.left)
                {
                    FaceNum = 1;
                }
                else
                {
                    FaceNum = -1;
                }
            }
        }

        PosVect = new Vector3(VectA.x + (Random.Range(MinPosOffset.x, MaxPosOffset.x) * FaceNum), 
            VectA.y + (Random.Range(MinPosOffset.y, MaxPosOffset.y)), VectA.z);
        // Also moved back along the popup's own forward axis by a random 0.5 to 1 unit.
        PosVect += (-transform.forward * Random.Range(0.5f, 1f));
        transform.position = PosVect;
    }

    void BootingM()
    {
        if (Explorer.TouchedEnemy != null)
        {
            Enemy = Explorer.TouchedEnemy;
        }
        else
        {
            Enemy = Explorer.gameObject;
        }
        PoosingM();

        StartSize = transform.localScale;
        EndSize = MaxSizer;

        Tir = Time.time;
        StartTimeHolder = Tir;
        // The grow phase lasts a random time between MinStartTime and MaxStartTime.
        MaxTimeHolder = StartTimeHolder + Random.Range(MinStartTime, MaxStartTime);

        CurrState = Staters.Starting;
    }
}
