/*
 * Collects colliding objects tagged "Key Item" into KeyItems and then deactivates them. The first
 * null slot is reused; when none is free, the array grows by one and the object goes at the end.
 */
using UnityEngine;

public class KeyItemsHandler : MonoBehaviour
{

    public GameObject[] KeyItems;

    bool SavedObject;

    void OnCollisionEnter(Collision Picker)
    {

        if (Picker.gameObject.tag == "Key Item")
        {

            for (var v = 0; v < KeyItems.Length; v++)
            {

                // SavedObject limits storage to one slot per collision, and it is cleared once the
                // object is hidden.
                if (KeyItems[v] == null && !SavedObject)
                {

                    KeyItems[v] = Picker.gameObject; SavedObject = true;

                }

            }

            if (!SavedObject)
            {

                System.Array.Resize(ref KeyItems, KeyItems.Length + 1);
                KeyItems[KeyItems.Length - 1] = Picker.gameObject; SavedObject = true;

            }

            if (SavedObject)
            {
                Picker.gameObject.SetActive(false); SavedObject = false;
            }

        }

    }

    // Use this for initialization
    void Start()
    {

        SavedObject = false;

    }

    // Update is called once per frame
    void Update()
    {



    }



}
