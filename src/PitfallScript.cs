/*
 * A trigger pit that punishes the player on entry. It plays a damage sound, resets every
 * PlatformGeistScript on Platform-tagged objects, takes a share of max health and teleports the
 * player back through the Activator coroutine. OneSided always returns to LastPos, while TwoSided
 * picks LastPos or SecondaryPos by the player's side of the pit. PrePooser keeps re-recording
 * LastPos from safe standing spots and nudges it sideways toward ground on landing. A player
 * entering while Interacting is relocated without damage. Update first finds the player, then
 * caches its components, and only then starts recording positions.
 */
using UnityEngine;
using System.Collections;

public class PitfallScript : MonoBehaviour {
    public Vector3 LastPos;
    public Vector3 SecondaryPos;
    /// <summary>
    /// Time after which LastPos may be recorded again, so samples are spaced at least TimeOffset
    /// apart.
    /// </summary>
    float TimerTorter;
    /// <summary>
    /// Set in Start to a random value between 0.08 and 0.1 seconds.
    /// </summary>
    public float TimeOffset;
    /// <summary>
    /// Sideways distance for the ground probes and for the landing nudge; Start sets it to 0.1.
    /// </summary>
    public float PooserOffset;

    GameObject PlayerOne;
    Explore_Movement PlayerExp;
    PlayerHeatlhScript PlayerHeal;

    /// <summary>
    /// The non-moving platform the player last stood on, set through MakePlatterM. Activator
    /// switches its PlatformScript off while probing for ground.
    /// </summary>
    public GameObject Platter;
    /// <summary>
    /// Divisor for damage, set in Start to 14 when a MachacabolaScr is present and 11 otherwise.
    /// Example: MaxHealth 110 with Fraction 11 removes 10 health.
    /// </summary>
    public int Fraction;
    public enum TypesOfPitfalls {
        OneSided,
        TwoSided,
        PrePooser
    }
    public TypesOfPitfalls Type;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Takes the player out of water state by clearing drag and water flags and marking it
    /// Airborne. It then disables the collider, waits 0.25 s, sets FacePlanting and moves the
    /// player. Finally it turns the collider and jumping back on. State changes go through
    /// PlayerStater while position and collider go through PlayerOne.
    /// </summary>
    IEnumerator Activator(Vector3 TargetPos, Explore_Movement PlayerStater)
    {
        PlayerStater.Over_State = Explore_Movement.Player_States.Tossed;
        if (PlayerStater.InWater){
            PlayerStater.gameObject.GetComponent<Rigidbody>().drag = 0;
            PlayerStater.WaterBottom = false;
            PlayerStater.WaterRestrict = false;
            PlayerStater.DoGroundChecks = true;
            PlayerStater.PreExpState = Explore_Movement.Exploring_States.Airborne;
            PlayerStater.Exp_State = Explore_Movement.Exploring_States.Airborne;
            PlayerStater.InWater = false;
        }

        // With the collider off during the wait, the player cannot hit anything, including this
        // trigger, while being tossed.
        PlayerOne.GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(0.25f);
        PlayerStater.Over_State = Explore_Movement.Player_States.FacePlanting;

        switch (Type)
        {
            case TypesOfPitfalls.OneSided:
                PlayerOne.transform.position = TargetPos;
                break;
            case TypesOfPitfalls.TwoSided:
                PlayerOne.transform.position = TargetPos;
                break;
            case TypesOfPitfalls.PrePooser:

                bool turner = false;
                bool otherturner = false;

                // PlatformScript normally switches the platform collider on and off by player
                // state. Disabling the script and forcing the collider on lets the ground raycasts
                // below hit it.
                if (Platter != null && Platter.GetComponent<PlatformScript>()){
                    Platter.GetComponent<PlatformScript>().enabled = false;
                    Platter.GetComponent<Collider>().enabled = true;
                }

                // otherturner tests for ground PooserOffset to the right of TargetPos, turner to
                // the left. The bool passed in is ignored by CheckForGround.
                otherturner = CheckForGround(TargetPos, PooserOffset, otherturner);
                turner = CheckForGround(TargetPos, -PooserOffset, otherturner);

                // With ground only on the right the target moves right by the offset, and with
                // ground only on the left it moves left. Ground on both sides or neither leaves it
                // unchanged. Example: x 5.0, offset 0.1, ground only on the right gives 5.1.
                if (!turner && otherturner){
                    TargetPos = new Vector3(TargetPos.x + PooserOffset, TargetPos.y, TargetPos.z);
                } else if (turner && !otherturner){
                    TargetPos = new Vector3(TargetPos.x - PooserOffset, TargetPos.y, TargetPos.z);
                } else if (turner && otherturner){
                    TargetPos = new Vector3(TargetPos.x, TargetPos.y, TargetPos.z);
                }

                // The platform comes back with PlayerOnThis already true. PlatformGeistScript
                // reads that flag to start its countdown.
                if (Platter != null && Platter.GetComponent<PlatformScript>()){
                    Platter.GetComponent<PlatformScript>().PlayerOnThis = true;
                    Platter.GetComponent<PlatformScript>().enabled = true;
                }
                
                PlayerOne.transform.position = TargetPos;         
                break;
        }

        PlayerOne.GetComponent<Collider>().enabled = true;
        PlayerOne.GetComponent<Explore_Movement>().Jump_Enabler = true;
    }

    void OnTriggerEnter(Collider HeIsHere) { 
        // Reacts only to a "Player"-tagged object that has an Explore_Movement.
        if(HeIsHere.gameObject.tag == "Player" && HeIsHere.gameObject.GetComponent<Explore_Movement>()){
            Explore_Movement PlayerCheck = HeIsHere.gameObject.GetComponent<Explore_Movement> ();
            // Any state other than Interacting or Other takes the damaging path. Interacting only
            // relocates, and Other does nothing.
            if (PlayerCheck.Over_State != Explore_Movement.Player_States.Interacting && PlayerCheck.Over_State != Explore_Movement.Player_States.Other)
            {
                ProccessM();
            }
            else if (PlayerCheck.Over_State == Explore_Movement.Player_States.Interacting && PlayerCheck.Over_State != Explore_Movement.Player_States.Other)
            {
                RelocatingM();
            }
        }
    }

    /// <summary>
    /// While the player stays inside in the Interacting state, each stay callback starts another
    /// relocation.
    /// </summary>
    void OnTriggerStay(Collider HeIsHere) {
        if (HeIsHere.gameObject.tag == "Player" && HeIsHere.gameObject.GetComponent<Explore_Movement>())
        {
            Explore_Movement PlayerCheck = HeIsHere.gameObject.GetComponent<Explore_Movement>();
            if (PlayerCheck.Over_State == Explore_Movement.Player_States.Interacting && PlayerCheck.Over_State != Explore_Movement.Player_States.Other)
            {
                RelocatingM();
            }
        }
    }

    /// <summary>
    /// Same steps as ProccessM without the health loss.
    /// </summary>
    void RelocatingM() {
        Trackingtong.SoundPlayerDamageM();

        // Every PlatformGeistScript platform is reset through RestoreMeM. This cancels pending
        // vanish countdowns and restores full opacity before the player is moved.
        GameObject[] Platforms = GameObject.FindGameObjectsWithTag("Platform");
        if(Platforms.Length > 0){
            for(int i = 0; i < Platforms.Length; i++){
                if(Platforms[i].GetComponent<PlatformGeistScript>()){
                    Platforms[i].GetComponent<PlatformGeistScript>().RestoreMeM();
                }
            }
        }

        switch (Type){
            case TypesOfPitfalls.OneSided:
                // Only x and y come from LastPos; z keeps the player's current depth. PrePooser
                // instead uses LastPos in full.
                StartCoroutine(Activator(new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                break;
            case TypesOfPitfalls.TwoSided:
                // A player at or left of the pit's x goes to LastPos, otherwise to SecondaryPos.
                // Example: pit at x 10, player at 9.8, goes to LastPos.
                if (PlayerOne.transform.position.x <= transform.position.x){
                    StartCoroutine(Activator(new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                }
                else {
                    StartCoroutine(Activator(new Vector3(SecondaryPos.x, SecondaryPos.y, PlayerOne.transform.position.z), PlayerExp));
                }
                break;
            case TypesOfPitfalls.PrePooser:
                StartCoroutine(Activator(LastPos, PlayerExp));
                break;
        }
    }
    void ProccessM() {
        Trackingtong.SoundPlayerDamageM();

        GameObject[] Platforms = GameObject.FindGameObjectsWithTag("Platform");
        if (Platforms.Length > 0)
        {
            for (int i = 0; i < Platforms.Length; i++)
            {
                if (Platforms[i].GetComponent<PlatformGeistScript>())
                {
                    Platforms[i].GetComponent<PlatformGeistScript>().RestoreMeM();
                }
            }
        }

        switch (Type){
            case TypesOfPitfalls.OneSided:
                StartCoroutine(Activator(new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                // Health drops by MaxHealth / Fraction on every path of this method.
                PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/Fraction;
                break;
            case TypesOfPitfalls.TwoSided:
                if (PlayerOne.transform.position.x <= transform.position.x){
                    StartCoroutine(Activator(new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/Fraction;
                }
                else {
                    StartCoroutine(Activator(new Vector3(SecondaryPos.x, SecondaryPos.y, PlayerOne.transform.position.z), PlayerExp));
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/Fraction;
                }
                break;
            case TypesOfPitfalls.PrePooser:
                StartCoroutine(Activator(LastPos, PlayerExp));
                PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/Fraction;
                break;
        }
    }

	void Start () {
        if (GetComponent<MachacabolaScr>())
        {
            Fraction = 14;
        }
        else
        {
            Fraction = 11;
        }

        PooserOffset = 0.1f;
        TimeOffset = Random.Range(0.08f, 0.1f);
	}
	
	/// <summary>
	/// Spreads setup over frames: first find the player, then cache its health and movement
	/// components, and only after both exist run ManagerOfTypes.
	/// </summary>
	void Update () {
        if (PlayerOne == null)
        {
            PlayerOne = Trackingtong.PlayerFindingMethod(PlayerOne);
        }
        else if (PlayerExp == null)
        {
            PlayerHeal = PlayerOne.GetComponent<PlayerHeatlhScript>();
            PlayerExp = PlayerOne.GetComponent<Explore_Movement>();
        }
        else {
            ManagerOfTypes();
        }
	}  
   
    void MakePlatterM(GameObject ToM) {
        if (Platter != ToM){
            Platter = ToM;
        }
    }

    /// <summary>
    /// Only PrePooser records anything. LastPos is stored at most once per TimeOffset, and only
    /// while the player is grounded with ground below and not FacePlanting.
    /// </summary>
    void ManagerOfTypes() {
        switch (Type){
            case TypesOfPitfalls.OneSided:
                break;
            case TypesOfPitfalls.TwoSided:
                break;
            case TypesOfPitfalls.PrePooser:

                // On a moving platform nothing is recorded and Platter is cleared. On any other
                // platform Platter is set to it after the sampling step.
                if (PlayerExp.TouchedPlatform != null){

                    if (PlayerExp.TouchedPlatform.GetComponent<MovingPlatformScript>()){
                        MakePlatterM(null);
                    } 
                    else {
                        if (Time.time > TimerTorter) {
                                
                            if (PlayerExp.Exp_State == Explore_Movement.Exploring_States.Grounded && PlayerExp.GroundBelow && PlayerExp.Over_State != Explore_Movement.Player_States.FacePlanting)
                            {
                                LastPos = PlayerOne.transform.position;
                                TimerTorter = Time.time + TimeOffset;
                            }
                        }

                        MakePlatterM(PlayerExp.TouchedPlatform);
                    }
                        
                }
                else {

                    // Off platforms, standing on the water bottom while in water also counts as a
                    // safe spot.
                    MakePlatterM(null);

                    if (Time.time > TimerTorter) {

                        if ((PlayerExp.Exp_State == Explore_Movement.Exploring_States.Grounded && PlayerExp.GroundBelow) || (PlayerExp.WaterBottom && PlayerExp.InWater)) {
                            
                            if (PlayerExp.Over_State != Explore_Movement.Player_States.FacePlanting){
                                LastPos = PlayerOne.transform.position;
                                TimerTorter = Time.time + TimeOffset;
                            }
                        }
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Casts 0.3 units straight down from Pos shifted by Offset on x. It returns true only when the
    /// hit object is tagged Floor or Platform.
    /// </summary>
    bool CheckForGround(Vector3 Pos, float Offset, bool turner) {
        RaycastHit Hitter;
        if (Physics.Raycast(new Vector3(Pos.x + Offset, Pos.y, Pos.z), Vector3.down, out Hitter, 0.3f)){
            if(Hitter.collider.gameObject.tag == "Floor" || Hitter.collider.gameObject.tag == "Platform"){
                turner = true;
            }
            else {
                turner = false;
            }
        }
        else {
            turner = false;
        }

        return turner;
    }

    /// <summary>
    /// Same probe, but x is taken from IniX + Offset and the result is written through the ref
    /// parameter instead of returned.
    /// </summary>
    void CheckForGround(Vector3 Pos, float IniX, float Offset, ref bool turner) {
        RaycastHit Hitter;
        if (Physics.Raycast(new Vector3(IniX + Offset, Pos.y, Pos.z), Vector3.down, out Hitter, 0.3f)){
            if (Hitter.collider.gameObject.tag == "Floor" || Hitter.collider.gameObject.tag == "Platform")
            {
                turner = true;
            }
            else{
                turner = false;
            }
        }
        else {
            turner = false;
        }
    }

    //you'll only have one set location or you'll have two end spot to use
    public void UsePitfallScr() {
        // Public entry that applies the same outcome as ProccessM without the sound or platform
        // reset. If Fraction is still 0, for example before Start runs, damage uses 11 so no
        // division by zero occurs.
        switch(Type){
            case TypesOfPitfalls.OneSided:
                StartCoroutine(Activator(new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                if(Fraction == 0){
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/11; 
                }
                else {
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/Fraction; 
                }

                break;
            case TypesOfPitfalls.TwoSided:
                if (PlayerOne.transform.position.x <= transform.position.x){
                    StartCoroutine(Activator(new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                    if(Fraction == 0){
                        PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/11; 
                    }
                    else {
                        PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/Fraction; 
                    }
                }
                else {
                    StartCoroutine(Activator(new Vector3(SecondaryPos.x, SecondaryPos.y, PlayerOne.transform.position.z), PlayerExp));
                    if(Fraction == 0){
                        PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/11; 
                    }
                    else {
                        PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/Fraction; 
                    }
                }
                break;
            case TypesOfPitfalls.PrePooser:
                StartCoroutine(Activator(LastPos, PlayerExp));
                if(Fraction == 0){
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/11; 
                }
                else {
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth/Fraction; 
                }
                break;
        }
    }
}
