/*
 * Swings a hanging object back and forth around RottAnchor. Once it drops below a set height it is
 * recycled through ObjectPool, and a potion instead sticks to the floor it lands on. Update
 * dispatches on CurrState. Hanging rotates about the anchor in the direction given by Lefter,
 * which the coroutines flip after half a Timer and then after every full Timer, so the swing stays
 * centred on the starting pose.
 */
using UnityEngine;
using System.Collections;

public class SalserissimoDropObjtScr : MonoBehaviour {

    [SerializeField] GameObject RottAnchor;
    /// <summary>
    /// False rotates by a negative angle about the z axis, true by a positive one.
    /// </summary>
    bool Lefter = false;
    [SerializeField] float Timer;
    [SerializeField] float RottSpeed;
    [SerializeField] Objects ObjectType;

    public enum DropperStates { Hanging, Falling, Fell }
    public DropperStates CurrState;

    public enum Objects { RedHotChilli, TearChilli, ZeusChilli, GhastlyChilli, CrownChilli, NoseChilli, Bomb, Potion }

    GameObject platObjt;
    /// <summary>
    /// Sets the recycle height in Falling: below -6 when true, below 1 otherwise.
    /// </summary>
    public bool Cauldroner;

    /// <summary>
    /// Only potions react to landing: physics is stopped and frozen, rotation reset and the state
    /// set to Fell. A floor with LavaPlatBeahaviour becomes the platform to ride; any other floor
    /// snaps the potion 0.12 above the remembered platform, if there is one.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.tag == "Floor" && ObjectType == Objects.Potion)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
              transform.rotation = Quaternion.Euler(Vector3.zero);

            if (Detektor.gameObject.GetComponent<LavaPlatBeahaviour>())
            {
                platObjt = Detektor.gameObject;
            }
            else if (platObjt != null)
            {
                transform.position = new Vector3(transform.position.x, platObjt.transform.position.y + 0.120f, transform.position.z);
            }
          
            CurrState = DropperStates.Fell;
        }
    }
	
    void OnEnable()
    {
        // Each enable resets the rotation, tilting 45 degrees about z only for an object named
        // Bomb, and starts a new swing timer.
        if (transform.name == "Bomb")
        {
            transform.rotation = Quaternion.Euler(0f, 0f, 45f);
        }
        else
        {
            transform.rotation = Quaternion.Euler(Vector3.zero);
        }

        StartCoroutine(FirstWaitet());
    }

	void Update () {
	
        UberM();
	}

    void UberM()
    {
        switch (CurrState)
        {
            case DropperStates.Hanging:
                HangingM();
                break;

            case DropperStates.Falling:
                FallingM();
                break;

            case DropperStates.Fell:
                FellM();
                break;
        }
    }

    void FellM()
    {
        // Keeps the potion 0.172 above the stored platform every frame, so it moves with the
        // platform.
        if (platObjt != null)
        {
            transform.position = new Vector3(transform.position.x, platObjt.transform.position.y + 0.172f, transform.position.z);
        }
    }

    void FallingM()
    {
 
        if (Cauldroner == true)
        {
            if (transform.position.y < -6.0f)
            {
                ObjectPool.Recycle(transform);
            }
        }
        else
        {
            if (transform.position.y < 1.0f)
            {
                ObjectPool.Recycle(transform);
            }
        }
        
    }

    void HangingM()
    {
        if (Lefter == false)
        {
            transform.RotateAround(RottAnchor.transform.position, Vector3.forward, -RottSpeed * Time.deltaTime);
        }
        else if (Lefter == true)
        {
            transform.RotateAround(RottAnchor.transform.position, Vector3.forward, RottSpeed * Time.deltaTime);
        }
    }

    IEnumerator FirstWaitet()
    {
        // The first wait is half a period, so the swing is centred on where it started; with a
        // Timer of 2 the direction flips at 1 s and then every 2 s.
        yield return new WaitForSeconds(Timer / 2);
        Lefter = !Lefter;
        StartCoroutine(NormalWaiter());
    }

    IEnumerator NormalWaiter()
    {
        yield return new WaitForSeconds(Timer);
        Lefter = !Lefter;
        StartCoroutine(NormalWaiter());
    }
}
