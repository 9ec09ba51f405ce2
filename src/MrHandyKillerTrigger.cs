/*
 * Snuffs the candle: any collider named "Mr Handy" that enters or stays in this trigger has its
 * CandleLifeTime set to zero. The stay check repeats this, so fuel added while inside is cleared
 * again.
 */
using UnityEngine;

public class MrHandyKillerTrigger : MonoBehaviour {

    private void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.name == "Mr Handy")
        {
            MrHandyCharacterScript TempScr = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();
            if(TempScr.CandleLifeTime != 0)
            {
                TempScr.CandleLifeTime = 0;
            }
        }
    }
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.name == "Mr Handy")
        {
            MrHandyCharacterScript TempScr = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();
            if (TempScr.CandleLifeTime != 0)
            {
                TempScr.CandleLifeTime = 0;
            }
        }
    }
}
