/*
 * Bobs the object up and down around its position at enable time, between CenterDiff above and
 * below it, at MoveSpeed units per second. If neither UP nor DOWN is preset, OnEnable picks one at
 * even odds. Update flips direction at either limit before moving.
 */
using UnityEngine;

public class ShieldFloatScript : MonoBehaviour {

    public Vector3 InitialPos;
    private float MaxHeigh;
    private float MinimHeigh;
    public float CenterDiff;
    public bool UP;
    public bool DOWN;
    public float MoveSpeed; 

	void OnEnable()
    {
        InitialPos = transform.position;
        MaxHeigh = InitialPos.y + CenterDiff;
        MinimHeigh = InitialPos.y - CenterDiff;
        if (UP == false && DOWN == false)
        {
            // Range(0, 50) with integers yields 0 to 49, so values under 25 are exactly half.
            int RandomoNu = Random.Range (0, 50); 
            if (RandomoNu < 25)
            {
                UP = true;
            }
            else
            {
                DOWN = true;
            }
        }

    }

    void Update()
    {
        if (transform.position.y >= MaxHeigh)
        {
            UP = false;
            DOWN = true; 
        }
        if (transform.position.y <= MinimHeigh)
        {
            UP = true;
            DOWN = false;
        }
        if (UP == true)
        {
            transform.Translate(Vector3.up * MoveSpeed * Time.deltaTime);
        }
        if (DOWN == true)
        {
            transform.Translate(Vector3.down * MoveSpeed * Time.deltaTime);
        }
    }

}
