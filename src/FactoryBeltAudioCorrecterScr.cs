/*
 * Silences every AudioSource in the children once on Awake, muting it, turning off looping and
 * stopping it, while leaving the one returned by GetComponent on this object untouched.
 */
using UnityEngine;

public class FactoryBeltAudioCorrecterScr : MonoBehaviour
{
    void Awake()
    {
        AudioSource[] Taem = GetComponentsInChildren<AudioSource>();
        if (Taem.Length > 0)
        {
            for (int a = 0; a < Taem.Length; a++)
            {
                if (Taem[a] != null && Taem[a] != GetComponent<AudioSource>())
                {
                    Taem[a].mute = true;
                    Taem[a].loop = false;
                    Taem[a].Stop();
                }
            }
        }
    }
}
