/*
 * When the ball's collider hits floor, platform or back-plane surfaces and BallSct uses
 * RigidbodyAndBounce, reflects its Rigidbody velocity across the first contact normal; velocity
 * (3, -4) on normal (0, 1) becomes (3, 4). Update pins this object to its parent's origin.
 */
using UnityEngine;

public class MeatBallBouncerScr : MonoBehaviour
{
    void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.collider.tag == "Floor" || Detektor.collider.tag == "Platform" || Detektor.collider.tag == "BackPlane" || Detektor.collider.tag == "BackPlatform")
        {
            switch (BallSct.MoveType)
            {
                case PicaMeatBallScr.MoveTyper.JustRigidbody:
                    break;

                case PicaMeatBallScr.MoveTyper.RigidbodyAndBounce:
                    Rigidbody Biddy = BallSct.GetComponent<Rigidbody>();
                    Biddy.velocity = Vector3.Reflect(Biddy.velocity, Detektor.contacts[0].normal);
                    break;
            }
        }
    }

    [SerializeField]
    private PicaMeatBallScr BallSct;


    void Start()
    {
    
    }

    void Update()
    {
        transform.localPosition = Vector3.zero;
    }
}
