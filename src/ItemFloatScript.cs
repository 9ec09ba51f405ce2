/*
 * Bobs its object vertically between its starting height minus DiffY and plus DiffY, at Speed
 * units per second. Start fixes both bounds and picks the first direction with even odds: values 0
 * to 99 out of 0 to 199 go down. Update then moves the object one step per frame and reverses once
 * a bound is crossed.
 */
using UnityEngine;

public class ItemFloatScript : MonoBehaviour
{
    public float DiffY;
    private float MaxY,MinY;

    public float Speed;

    public enum GoingWhere { Downing,Upping}

    public GoingWhere Going;

    void Start ()
    {
        MinY = transform.position.y - DiffY;
        MaxY = transform.position.y + DiffY;

        int randomTemp = Random.Range(0, 200);

        if(randomTemp < 100)
        {
            Going = GoingWhere.Downing;
        }
        else
        {
            Going = GoingWhere.Upping;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        switch (Going)
        {
            case GoingWhere.Downing:
                {
                    // The bound is tested before the move, so the object passes each limit by up
                    // to one frame's step.
                    if(transform.position.y < MinY)
                    {
                        Going = GoingWhere.Upping;
                    }
                    transform.Translate(Vector3.down * Speed * Time.deltaTime);
                    break;
                }
            case GoingWhere.Upping:
                {
                    if (transform.position.y > MaxY)
                    {
                        Going = GoingWhere.Downing;
                    }
                    transform.Translate(Vector3.up * Speed * Time.deltaTime);
                    break;
                }
        }
	}
}
