/*
 * Activates every object in ToEnable when a collider tagged Player enters or stays in this
 * trigger. SingleUse then deactivates this GameObject, so it fires once; MultiUse keeps
 * reactivating the objects on each physics step while the player remains inside.
 */
using UnityEngine;

public class OnTriggerEnabler : MonoBehaviour
{
    public GameObject[] ToEnable;
    public enum UseType
    {
        SingleUse = 0,
        MultiUse = 1
    }
    public UseType Use;

    void OnTriggerEnter(Collider Detektor)
    {
        // The tag comparison is exact and case-sensitive.
        if (Detektor.gameObject.tag == "Player")
        {
            for (int Numero = 0; Numero < ToEnable.Length; Numero++)
            {
                ToEnable[Numero].SetActive(true);
            }
            CheckUseTypeM();
        } 
    }
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            for (int Numero = 0; Numero < ToEnable.Length; Numero++)
            {
                ToEnable[Numero].SetActive(true);
            }
            CheckUseTypeM();
        }
    }

    void CheckUseTypeM()
    {
        switch (Use)
        {
            case UseType.SingleUse:
                gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }
}
