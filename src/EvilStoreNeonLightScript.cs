 /*
  * Flickers a neon sign: a coroutine started in Start switches the sprite and light object on,
  * waits a random time, switches them off, waits again, then restarts itself to repeat.
  */
 using UnityEngine;
 using System.Collections;
 

public class EvilStoreNeonLightScript: MonoBehaviour
{
    private tk2dSprite Spritter;
    public string OffSprite;
    public string OnSprite;
    public float MinOnTime;
    public float MaxOnTime;
    public float MinOffTime;
    public float MaxOffTime;
    public GameObject NeonLight;
    public AudioClip[] ClickSounds;

    private IEnumerator LightWaiter()
    {
        // Only a real sprite change plays a click, so an already-lit sign stays silent.
        if(Spritter.CurrentSprite.name != this.OnSprite)
        {
            Spritter.SetSprite(this.OnSprite);
            // The integer Random.Range excludes its maximum, so this picks any clip from 0 to
            // Length-1; ClickSounds needs at least one clip.
            this.GetComponent<AudioSource>().PlayOneShot(ClickSounds[Random.Range(0,ClickSounds.Length)]);
        }

        if(!this.NeonLight.activeInHierarchy) //If Not On
        {
            this.NeonLight.SetActive(true);
        }

        // The float Random.Range includes both ends, so MinOnTime 0.5 and MaxOnTime 2 give a wait
        // of 0.5 to 2 seconds.
        yield return new WaitForSeconds(Random.Range(this.MinOnTime, this.MaxOnTime));

        if(Spritter.CurrentSprite.name != this.OffSprite)
        {
            Spritter.SetSprite(this.OffSprite);
            this.GetComponent<AudioSource>().PlayOneShot(ClickSounds[Random.Range(0,ClickSounds.Length)]);
        }

        if(this.NeonLight.activeInHierarchy) //If On
        {
            this.NeonLight.SetActive(false);
        }
        yield return new WaitForSeconds(Random.Range(this.MinOffTime, this.MaxOffTime));

        // Each cycle starts a new coroutine and the current one then ends.
        StartCoroutine(this.LightWaiter());
    }
    
	private void Start ()
    {
        Spritter = this.GetComponent<tk2dSprite>();
        StartCoroutine(this.LightWaiter());
	}

    // Update is called once per frame
    private void Update()
    {
	}
}
