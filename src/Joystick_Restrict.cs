/*
 * Drags an on-screen stick knob with the mouse, keeping it within MovementRadius of the object
 * named "Joystick Back". Each frame, Update turns the knob's position into the Right, Left and
 * Interacting flags. Releasing the mouse, or pulling the cursor far away, snaps the knob back to
 * the centre.
 */
using UnityEngine;

public class Joystick_Restrict : MonoBehaviour {
    private Vector3 InitialScreenPos;
    private Vector3 InitialPos;

    public bool Right;
    public bool Left;
    public bool Interacting;
    public bool CanDrag = true;
    private float speedtest = 0.15f;

    public float MovementRadius = 0.5f;


    void OnMouseDown() {
        // The knob's screen depth is stored so that the mouse position converts back to a world
        // point at the same distance from the camera.
        InitialScreenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        InitialPos = transform.position;

    }

    void OnMouseDrag() {
        if (CanDrag == true)
        {

            Vector3 oldPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, InitialScreenPos.z);
            Vector3 vVelocity = Camera.main.ScreenToWorldPoint(oldPos);
            gameObject.transform.position = vVelocity;

            Vector3 displacementFromCenter = vVelocity - GameObject.Find("Joystick Back").transform.position;
            var diameter = displacementFromCenter.magnitude;

            // Beyond the radius, the knob sits on the circle's edge along the drag direction.
            // Radius 0.5 and an offset of (0.8, 0.6), length 1, place it at (0.4, 0.3) from the
            // centre.
            if (diameter > MovementRadius)
            {
                transform.position = GameObject.Find("Joystick Back").transform.position + displacementFromCenter / diameter * MovementRadius;
            }
            else {
                transform.position = vVelocity;
            }

            // Once the cursor is more than seven radii away, dragging stops and the knob is held
            // at the centre until OnMouseUp re-enables it.
            if (diameter > (MovementRadius * 7))
            {
                CanDrag = false;
            }
            
        }
        if (CanDrag == false)
        {
            transform.position = GameObject.Find("Joystick Back").transform.position;
    
        }
    }


    void OnMouseUp()
    {
        Cursor.visible = true;
        CanDrag = true;

        transform.position = GameObject.Find("Joystick Back").transform.position;
    }


    // Use this for initialization
    void Start()
    {
        InitialPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Right or Left needs the knob more than half the radius sideways, for example 0.25 for
        // radius 0.5.
        if (transform.position.x > (GameObject.Find("Joystick Back").transform.position.x + MovementRadius/2))
        {
            Right = true;
            Left = false;
         
        }
        else
        {
            Right = false;
        }
        if (transform.position.x < (GameObject.Find("Joystick Back").transform.position.x - MovementRadius / 2))
        {
            Right = false;
            Left = true;

        }
        else
        {
            Left = false;
        }
        // Interacting changes only while the knob's x matches the centre exactly, and turns on
        // above two thirds of the radius upward.
        if (transform.position.x == (GameObject.Find("Joystick Back").transform.position.x))
        {
            if(transform.position.y > (GameObject.Find("Joystick Back").transform.position.y + MovementRadius / 3 * 2)){
                Interacting = true;
            }
        }
        if (transform.position.x == (GameObject.Find("Joystick Back").transform.position.x))
        {
            if (transform.position.y < (GameObject.Find("Joystick Back").transform.position.y + MovementRadius / 3 *2))
            {
                Interacting = false;
            }
        }
        if (transform.position == GameObject.Find("Joystick Back").transform.position)
        {
            Right = false;
            Left = false;
            Interacting = false;
        }
    }
}
