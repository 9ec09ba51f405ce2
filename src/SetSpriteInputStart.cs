/*
 * Shows a tk2d sprite that matches the player's input mode, chosen once. Update keeps asking the
 * tracking helper for the Explore_Movement until it has one, sets KeySpritte for mouse and
 * keyboard or ControllerSprite for a controller, then on the next frame disables the component.
 */
using UnityEngine;

public class SetSpriteInputStart : MonoBehaviour {
    
    public string KeySpritte; 
    public string ControllerSprite;
     private bool  Setted; 
    public Explore_Movement  Explorert; 
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions (); 


    void Start()
    {
        Setted = false;
    }
    void Update()
    {
       if (Setted == false)
        {
          if (Explorert == null)
            {
                Explorert = Trackingtong.ExploreFiller(Explorert); 
            }
            else
            {
                switch (Explorert.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        GetComponent<tk2dSprite>().SetSprite(KeySpritte); 
                        break;
                    case Explore_Movement.InputType.PcController:

                        GetComponent<tk2dSprite>().SetSprite(ControllerSprite); 
                        break; 
                }
                Setted = true; 
            }

        }
       else if (Setted == true)
        {
            this.enabled = false;
        }
    }
}
