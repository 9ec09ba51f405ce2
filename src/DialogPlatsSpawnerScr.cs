/*
 * Spawns pooled dialog platforms, lets the player pick them up into a stored count and place them
 * back beside themselves. Once the player is found, Update calls SpawnerM on a WaitTime timer.
 * SpawnerM places two fixed platforms, then one random one, then random ones for as long as fewer
 * than MaxPlats objects tagged "Platform" exist. PlatGrabberM, SpawnGrabbedPlatM and ClearPlatsM
 * move platforms between the scene and StoredPlats by changing MaxPlats and StoredPlats together.
 * After the first grab, PLatsIntegrityCheckerM writes the next new platform into a duplicated slot
 * of the manager's Platters array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogPlatsSpawnerScr : MonoBehaviour
{
    //Guides
    public DialogPlatsManagerScr PlatsManager;
    /// <summary>
    /// Supplies the X/Z bounds and middle lines used for placement, and the state that can block
    /// SpawnGrabbedPlatM.
    /// </summary>
    public PlayerTriPosHandler PosHandler;

    //Vars 
    public bool SpawnedFirst;
    /// <summary>
    /// The three Spawned flags track the opening sequence: first and second at these fixed
    /// positions, then one random platform, then random ones only.
    /// </summary>
    public Vector3 FirstSpawnPos;
    public bool SpawnedSecond;
    public Vector3 SecondSpawnPos;
    public bool SpawnedThird;
    [SerializeField]
    private Component PlatFab;
    /// <summary>
    /// MaxPlats caps how many tagged platforms SpawnerM keeps in the scene, and StoredPlats counts
    /// the platforms the player holds; grabbing moves one unit from MaxPlats to StoredPlats, and
    /// placing moves it back.
    /// </summary>
    public int MaxPlats,StoredPlats;
    private int MaxPlatters;
    public float WaitTime;
    /// <summary>
    /// Time.time after which SpawnerM may spawn again.
    /// </summary>
    private float MaxTime;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    public string UnknownSpriteName;
    public Modes Mode;
    [SerializeField]
    private float PlayerOffsetX,PlayerOffsetY;
    private bool IntregityChecked, FirstGrabbed;
    /// <summary>
    /// OtherSpriteNames and PerSPriteText are read at the same random index, so PerSPriteText needs
    /// at least as many entries as OtherSpriteNames.
    /// </summary>
    public List<StringsBuilder> OtherSpriteNames = new List<StringsBuilder>();
    public  List<string> PerSPriteText = new List<string>();
    /// <summary>
    /// Sounds[0] is played on every grab and on every platform cleared.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    //Support Stuff
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Y height given to randomly placed platforms.
    /// </summary>
    float PlatsHeighter=0.35f;


    private void Start()
    {
        SpawnedFirst = false;
        SpawnedSecond = false;
        SpawnedThird = false;
        IntregityChecked = false;
        // Copy of MaxPlats as set in the Inspector, taken before grabs change it.
        MaxPlatters = MaxPlats;
        ObjectPool.CreatePool(PlatFab);
    }

    private void Update()
    {
        if (PlayerS == null)
        {
            // Spawning waits until the player is found; until then nothing else in Update runs.
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        }
        else
        {
            if (Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            // Runs every frame once the player exists; SpawnerM itself limits how often spawning
            // happens.
            SpawnerM();
        }
    }
    void SpawnerM()
    {
        // At most one platform is spawned per WaitTime seconds.
        if (Time.time > MaxTime)
        {
            float Heighter = 0;
            GameObject[] Platters = GameObject.FindGameObjectsWithTag("Platform");
            // Counts every tagged object, not only this spawner's clones, against MaxPlats.
            if (Platters.Length < MaxPlats)
            {
                // This branch always uses PlatsHeighter, so the random spawns below are placed at
                // that height.
                Heighter = PlatsHeighter;
                // Index into OtherSpriteNames and PerSPriteText for this platform's animation and
                // text.
                int Randingo = Trackingtong.RandomizerMethod(OtherSpriteNames.Count, 0, OtherSpriteNames.Count * 200, 0);
                // The animation, materials and texts are written onto PlatFab before the
                // ObjectPool.Spawn calls below, which are all passed PlatFab.
                DialogPlatformScr DialogScr = PlatFab.GetComponent<DialogPlatformScr>();
                DialogScr.CanPickup = false;
                if (PlatFab.GetComponent<DialogPlatformScr>().DialogObjt2 != null)
                {
                    DialogScr.DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[Randingo].Text;
                    DialogScr.DialogBoxObjt2.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[Randingo].Text;
                    // Material number is the active clone count plus one; for example, with two
                    // active clones this loads "Dialog Plat Core Mat 3" and "Dialog Plat Exo Mat
                    // 3".
                    SetFirstMatM(PlatFab.GetComponent<DialogPlatformScr>().CoreRend, Resources.Load<Material>("Materials/End Mats/Plats Mats/Dialog Plat Core Mat " + (ActivePlatsCheckerM()+1).ToString()));
                    SetFirstMatM(PlatFab.GetComponent<DialogPlatformScr>().OutterRend, Resources.Load<Material>("Materials/End Mats/Plats Mats/Dialog Plat Exo Mat " + (ActivePlatsCheckerM()+1).ToString()));

                    MakeTextsM(ref PlatFab.GetComponent<DialogPlatformScr>().TextObjts, PerSPriteText[Randingo]);

                }
                // The else-if chain fixes the order: first, then second, then third, then random
                // spawns for as long as the count allows.
                if (SpawnedFirst && SpawnedSecond && SpawnedThird)
                {
                    //Final Spawning
                    NormalPlatsSpawningM(Heighter);
                }
                else if (!SpawnedFirst)
                {
                    //Spawned First
                    SpawnFirstPlatM();
                }
                else if (!SpawnedSecond)
                {
                    //Spawn Second
                    SpawnSecondPlatM();
                }
                else if (!SpawnedThird)
                {
                    //Spawn Third 
                    SpawnThirdPlatM();
                }
            }
            // The timer restarts even when the count was already at MaxPlats, so the next check
            // waits a full WaitTime.
            MaxTime = Time.time + WaitTime;
        }
    }

    /// <summary>
    /// Third platform uses the random placement rather than a fixed position.
    /// </summary>
    private void SpawnThirdPlatM()
    {
        NormalPlatsSpawningM(PlatsHeighter);
        SpawnedThird = true;
    }

    private void SpawnSecondPlatM()
    {
        // In Limited mode both fixed platforms face 270 degrees, matching the Right270 side
        // written here; in Free mode they are not rotated.
        PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Right270;
        switch (Mode)
        {
            case Modes.Limited:
                ObjectPool.Spawn(PlatFab, SecondSpawnPos, Quaternion.Euler(0, 270, 0));
                break;
            case Modes.Free:
                ObjectPool.Spawn(PlatFab, SecondSpawnPos, Quaternion.Euler(0, 0, 0));
                break;
        }

        SpawnedSecond = true;
    }

    private void SpawnFirstPlatM()
    {
        PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Right270;
        switch (Mode)
        {
            case Modes.Limited:
                ObjectPool.Spawn(PlatFab, FirstSpawnPos, Quaternion.Euler(0, 270, 0));
                break;
            case Modes.Free:
                ObjectPool.Spawn(PlatFab, FirstSpawnPos, Quaternion.Euler(0, 0, 0));
                break;
        }

        SpawnedFirst = true;
    }

    /// <summary>
    /// Picks one of four sides at random and sets PlatformSide to match. In Limited mode, sides 0
    /// and 1 lie along MiddleZ with random X, and sides 2 and 3 lie along MiddleX with random Z,
    /// each rotated to its side. In Free mode X and Z are both random within bounds and there is no
    /// rotation. A value outside 0–3 spawns nothing.
    /// </summary>
    private void NormalPlatsSpawningM(float Heighter)
    {
        int RandomPicker = Trackingtong.RandomizerMethod(4, 0, 4000, 0);
        switch (RandomPicker)
        {
            case 0:
                PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Normal0;
                switch (Mode)
                {
                    case Modes.Limited:
                        ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, PosHandler.MiddleZ), Quaternion.Euler(0, 0, 0));
                        break;
                    case Modes.Free:
                        ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 0, 0));
                        break;
                }
                break;
            case 1:
                PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Back180;
                switch (Mode)
                {
                    case Modes.Limited:
                        ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, PosHandler.MiddleZ), Quaternion.Euler(0, 180, 0));
                        break;
                    case Modes.Free:
                        ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 0, 0));
                        break;
                }
                break;
            case 2:
                PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Left90;
                switch (Mode)
                {
                    case Modes.Limited:
                        ObjectPool.Spawn(PlatFab, new Vector3(PosHandler.MiddleX, Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 90, 0));
                        break;
                    case Modes.Free:
                        ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 0, 0));
                        break;
                }
                break;
            case 3:
                PlatFab.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Right270;
                switch (Mode)
                {
                    case Modes.Limited:
                        ObjectPool.Spawn(PlatFab, new Vector3(PosHandler.MiddleX, Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 270, 0));
                        break;
                    case Modes.Free:
                        ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), Heighter, Random.Range(PosHandler.MinZ, PosHandler.MaxZ)), Quaternion.Euler(0, 0, 0));
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Writes the same string into every Text in the array; null entries are skipped and an empty
    /// array does nothing.
    /// </summary>
    void MakeTextsM(ref Text[] Tixts, string Texter)
    {
        if (Tixts.Length > 0)
        {
            for (int i = 0; i < Tixts.Length; i++)
            {
                if (Tixts[i] != null)
                {
                    Tixts[i].text = Texter;
                }
            }
        }
    }

    /// <summary>
    /// Counts active objects named as PlatFab clones.
    /// </summary>
    int ActivePlatsCheckerM()
    {
        int RoundsActive = 0;

        List<GameObject> Poppers = new List<GameObject>();
        AddObjtsToListM(ref Poppers, FindObjectsOfType(typeof(GameObject)) as GameObject[]);

        if (Poppers.Count > 0)
        {
            for (int i = 0; i < Poppers.Count; i++)
            {
                if (Poppers[i].transform.name == PlatFab.name + "(Clone)")
                {
                    if (Poppers[i].activeInHierarchy)
                    {
                        RoundsActive++;
                    }
                }
            }
        }

        return RoundsActive;
    }
    /// <summary>
    /// Replaces only element 0 of the renderer's shared materials; the array is read, changed and
    /// assigned back because the change applies only once the property is set.
    /// </summary>
    private void SetFirstMatM(Renderer Rend, Material Mat)
    {
        Material[] Mats = Rend.sharedMaterials;
        Mats[0] = Mat;
        Rend.sharedMaterials = Mats;
    }
    void AddObjtsToListM(ref List<GameObject> Objts, GameObject[] Arrs)
    {
        if (Arrs.Length > 0)
        {
            for (int i = 0; i < Arrs.Length; i++)
            {
                Objts.Add(Arrs[i]);
            }
        }
    }

    /// <summary>
    /// Restyles each given platform, then spawns one beside the player and returns one unit from
    /// StoredPlats to MaxPlats. Does nothing when no platforms are stored or while PosHandler is
    /// Shifting.
    /// </summary>
    public void SpawnGrabbedPlatM(List<GameObject> DisPlatters)
    {
        if (StoredPlats > 0 && PosHandler.CurrState != PlayerTriPosHandler.Staters.Shifting)
        {
            for (int i = 0; i < DisPlatters.Count; i++)
            {
                // Each listed platform takes the side the player currently faces.
                DisPlatters[i].GetComponent<DialogPlatformScr>().PlatformSide = Explorer.CurrRott;
                int Randingo = Trackingtong.RandomizerMethod(OtherSpriteNames.Count, 0, OtherSpriteNames.Count * 200, 0);
                DialogPlatformScr DialogScr = DisPlatters[i].GetComponent<DialogPlatformScr>();
                DialogScr.CanPickup = false;
                if (DisPlatters[i].GetComponent<DialogPlatformScr>().DialogObjt2 != null)
                {
                    DialogScr.DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[Randingo].Text;
                    DialogScr.DialogBoxObjt2.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[Randingo].Text;
                    // Material number here follows the list position; for example, the third entry
                    // gets "Mat 3".
                    SetFirstMatM(DisPlatters[i].GetComponent<DialogPlatformScr>().CoreRend, Resources.Load<Material>("Materials/End Mats/Plats Mats/Dialog Plat Core Mat " + (i+1).ToString()));
                    SetFirstMatM(DisPlatters[i].GetComponent<DialogPlatformScr>().OutterRend, Resources.Load<Material>("Materials/End Mats/Plats Mats/Dialog Plat Exo Mat " + (i + 1).ToString()));

                    MakeTextsM(ref DisPlatters[i].GetComponent<DialogPlatformScr>().TextObjts, PerSPriteText[Randingo]);
                }
            }
            // The offset follows the player's facing; for example, with PlayerOffsetX 2 and
            // PlayerOffsetY 1, Left90 gives (0, 1, -2), which becomes (0, 1, 2) when Explorer.left
            // is set.
            switch (Explorer.CurrRott)
            {
                case Explore_Movement.PlayerRotts.Normal0:
                    BasePlayerSpawningM(PlayerOffsetX, PlayerOffsetY, 0, true);
                    break;
                case Explore_Movement.PlayerRotts.Left90:
                    BasePlayerSpawningM(0, PlayerOffsetY, -PlayerOffsetX, true);
                    break;
                case Explore_Movement.PlayerRotts.Back180:
                    BasePlayerSpawningM(-PlayerOffsetX, PlayerOffsetY, 0, true);
                    break;
                case Explore_Movement.PlayerRotts.Right270:
                    BasePlayerSpawningM(0, PlayerOffsetY, PlayerOffsetX, true);
                    break;
            }
            // Keeps the total of MaxPlats and StoredPlats unchanged when a stored platform is
            // placed.
            MaxPlats++;
            StoredPlats--;
        }
    }
    /// <summary>
    /// Three-argument form that always adds 180 degrees to the player's yaw.
    /// </summary>
    void BasePlayerSpawningM(float OffsetterX, float OffsetterY, float OffsetterZ)
    {
        Vector3 Poser = PlayerS.transform.position;
        if (Explorer.left)
        {
            OffsetterX *= -1;
            OffsetterZ *= -1;
        }
        Vector3 SpawnOffset = new Vector3(OffsetterX, OffsetterY, OffsetterZ);
        Vector3 FullLocation = Poser + SpawnOffset;
        Vector3 FirrRott = PlayerS.transform.rotation.eulerAngles;

        // A position on or past any X/Z bound falls back to the player's own X and Z, keeping the
        // offset height.
        if (FullLocation.x <= PosHandler.MinX || FullLocation.x >= PosHandler.MaxX || FullLocation.z <= PosHandler.MinZ || FullLocation.z >= PosHandler.MaxZ)
        {
            FullLocation = new Vector3(Poser.x, FullLocation.y, Poser.z);
        }
        ObjectPool.Spawn(PlatFab, FullLocation, Quaternion.Euler(FirrRott.x, FirrRott.y + 180, FirrRott.z));
        PLatsIntegrityCheckerM();
    }

    /// <summary>
    /// Runs at most once, after the first grab. It finds the first tagged platform that the
    /// manager's Platters array does not hold. It then finds the first slot whose object also
    /// appears at another index and writes the new platform and its DialogPlatformScr there. For
    /// example, with [A, A, B] slot 0 is replaced. If no slot is duplicated, IntregityChecked stays
    /// false and the check runs again on the next placement.
    /// </summary>
    void PLatsIntegrityCheckerM()
    {
        if (FirstGrabbed && !IntregityChecked)
        {
            bool Breaker = false;
            GameObject[] Platters = GameObject.FindGameObjectsWithTag("Platform");
            int NewAdd = 0;
            for (int i = 0; i < Platters.Length; i++)
            {
                bool Newer = true;
                for (int b = 0; b < PlatsManager.Platters.Length; b++)
                {
                    if (Platters[i] == PlatsManager.Platters[b])
                    {
                        Newer = false;
                        break;
                    }
                }
                if (Newer)
                {
                    NewAdd = i;
                    Breaker = true;
                    break;
                }
            }
            if (Breaker)
            {
                bool Bisota = false;
                for (int i = 0; i < PlatsManager.Platters.Length; i++)
                {
                    for (int o = PlatsManager.Platters.Length - 1; o >= 0; o--)
                    {
                        // Two empty slots compare equal here, so they also count as a duplicate.
                        if (PlatsManager.Platters[o] == PlatsManager.Platters[i])
                        {
                            if (o != i)
                            {
                                PlatsManager.Platters[i] = Platters[NewAdd];
                                PlatsManager.PlatScripters[i] = Platters[NewAdd].GetComponent<DialogPlatformScr>();
                                Bisota = true;
                                break;
                            }
                        }
                    }
                    if (Bisota)
                    {
                        IntregityChecked = true;
                        // The platform placed into the slot is turned to the player's rotation and
                        // takes the player's current side.
                        Platters[NewAdd].transform.rotation = PlayerS.transform.rotation;
                        Platters[NewAdd].GetComponent<DialogPlatformScr>().PlatformSide = Explorer.CurrRott;
                        break;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Same placement as above, with the extra 180 degrees on the yaw only when Use180 is true.
    /// </summary>
    void BasePlayerSpawningM(float OffsetterX, float OffsetterY, float OffsetterZ,bool Use180)
    {
        Vector3 Poser = PlayerS.transform.position;
        if (Explorer.left)
        {
            OffsetterX *= -1;
            OffsetterZ *= -1;
        }
        Vector3 SpawnOffset = new Vector3(OffsetterX, OffsetterY, OffsetterZ);
        Vector3 FullLocation = Poser + SpawnOffset;
        Vector3 FirrRott = PlayerS.transform.rotation.eulerAngles;

        if (FullLocation.x <= PosHandler.MinX || FullLocation.x >= PosHandler.MaxX || FullLocation.z <= PosHandler.MinZ || FullLocation.z >= PosHandler.MaxZ)
        {
            FullLocation = new Vector3(Poser.x, FullLocation.y, Poser.z);
        }
        ObjectPool.Spawn(PlatFab, FullLocation, Quaternion.Euler(FirrRott.x, FirrRott.y + (Use180 ? 180 : 0), FirrRott.z));
        PLatsIntegrityCheckerM();
    }
    /// <summary>
    /// Same as the overload above, except that Use180 subtracts 180 degrees instead of adding it.
    /// </summary>
    void BasePlayerSpawning2M(float OffsetterX, float OffsetterY, float OffsetterZ, bool Use180)
    {
        Vector3 Poser = PlayerS.transform.position;
        if (Explorer.left)
        {
            OffsetterX *= -1;
            OffsetterZ *= -1;
        }
        Vector3 SpawnOffset = new Vector3(OffsetterX, OffsetterY, OffsetterZ);
        Vector3 FullLocation = Poser + SpawnOffset;
        Vector3 FirrRott = PlayerS.transform.rotation.eulerAngles;

        if (FullLocation.x <= PosHandler.MinX || FullLocation.x >= PosHandler.MaxX || FullLocation.z <= PosHandler.MinZ || FullLocation.z >= PosHandler.MaxZ)
        {
            FullLocation = new Vector3(Poser.x, FullLocation.y, Poser.z);
        }
        ObjectPool.Spawn(PlatFab, FullLocation, Quaternion.Euler(FirrRott.x, FirrRott.y + (Use180 ? -180 : 0), FirrRott.z));
        PLatsIntegrityCheckerM();
    }

    /// <summary>
    /// Nothing happens when no tagged platforms exist. The first-grab path is taken only if this
    /// spawner has not had its first grab, the manager reports GrabbedFirst, and the grabbed object
    /// is the manager's InitialPlat; all other cases use normal grabbing.
    /// </summary>
    public void PlatGrabberM(GameObject GrabPlat)
    {
        GameObject[] Platters = GameObject.FindGameObjectsWithTag("Platform");
        if (Platters.Length > 0)
        {
            if (!FirstGrabbed)
            {
                if (PlatsManager.GrabbedFirst)
                {
                    if (GrabPlat == PlatsManager.OverManager.InitialPlat)
                    {
                        FirstPlatGrabbingM(GrabPlat);
                    }
                    else
                    {
                        NormalPlatGrabbingM(GrabPlat);
                    }
                }
                else
                {
                    NormalPlatGrabbingM(GrabPlat);
                }
            }
            else
            {
                NormalPlatGrabbingM(GrabPlat);
            }
        }
    }

    /// <summary>
    /// Handles the grab of the manager's initial platform. It moves one unit from MaxPlats to
    /// StoredPlats and destroys that object rather than recycling it. It spawns a fresh platform,
    /// recycles it at once and stores it in Platters[0] of the manager. Setting FirstGrabbed turns
    /// on PLatsIntegrityCheckerM.
    /// </summary>
    private void FirstPlatGrabbingM( GameObject GrabPlat)
    {
        GameObject[] Platters = GameObject.FindGameObjectsWithTag("Platform");
        for (int i = 0; i < Platters.Length; i++)
        {
            if (Platters[i] == GrabPlat)
            {
                MaxPlats--;
                StoredPlats++;
                Destroy(GrabPlat);
                GameObject TrueSpawn = ObjectPool.Spawn(PlatFab, new Vector3(Random.Range(PosHandler.MinX, PosHandler.MaxX), 0, PosHandler.MiddleZ), Quaternion.Euler(0, 0, 0)).gameObject;
                ObjectPool.Recycle(TrueSpawn.transform);
                PlatsManager.Platters[0] = TrueSpawn;
                Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                FirstGrabbed = true;
                break;
            }
        }
    }
    /// <summary>
    /// After half a second, takes the last tagged platform missing from the manager's list, or
    /// index 0 if every one is listed. It puts that platform into the first null slot of the
    /// manager's list, then recycles it.
    /// </summary>
    private IEnumerator FirstPlaterFillingM()
    {
        yield return new WaitForSeconds(0.5f);

        GameObject[] Platters = GameObject.FindGameObjectsWithTag("Platform");
        Debug.Log(Platters.Length);
        int NewPlatter = 0;
        for (int i = 0; i < Platters.Length; i++)
        {
            bool Skipper = true;
            for (int a = 0; a < PlatsManager.Platters.Length; a++)
            {
                if (Platters[i] == PlatsManager.Platters[a])
                {
                    Skipper = false;
                    break;
                }
            }
            if (Skipper)
            {
                NewPlatter = i;
            }
        }
        for (int a = 0; a < PlatsManager.Platters.Length; a++)
        {
            if (PlatsManager.Platters[a] == null)
            {
                PlatsManager.Platters[a] = Platters[NewPlatter];
                PlatsManager.PlatScripters[a] = Platters[NewPlatter].GetComponent<DialogPlatformScr>();
                break;
            }
        }
        ObjectPool.Recycle(Platters[NewPlatter].transform);
    }

    /// <summary>
    /// Moves one unit from MaxPlats to StoredPlats. The grabbed platform is restyled before being
    /// recycled, so a later spawn that reuses it starts with fresh text and materials. Objects not
    /// tagged "Platform" are ignored.
    /// </summary>
    private void NormalPlatGrabbingM(GameObject GrabPlat)
    {
        GameObject[] Platters = GameObject.FindGameObjectsWithTag("Platform");
        for (int i = 0; i < Platters.Length; i++)
        {
            if (Platters[i] == GrabPlat)
            {
                int Randingo = Trackingtong.RandomizerMethod(OtherSpriteNames.Count, 0, OtherSpriteNames.Count * 200, 0);
                MaxPlats--;
                StoredPlats++;
                DialogPlatformScr DialogScr = GrabPlat.GetComponent<DialogPlatformScr>();
                DialogScr.CanPickup = false;
                if (GrabPlat.GetComponent<DialogPlatformScr>().DialogObjt2 != null)
                {
                    DialogScr.DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[Randingo].Text;
                    DialogScr.DialogBoxObjt2.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[Randingo].Text;
                    // The count is taken before Recycle, so it still includes the grabbed platform
                    // if that clone is active.
                    SetFirstMatM(GrabPlat.GetComponent<DialogPlatformScr>().CoreRend, Resources.Load<Material>("Materials/End Mats/Plats Mats/Dialog Plat Core Mat " + (ActivePlatsCheckerM()+1).ToString()));
                    SetFirstMatM(GrabPlat.GetComponent<DialogPlatformScr>().OutterRend, Resources.Load<Material>("Materials/End Mats/Plats Mats/Dialog Plat Exo Mat " + (ActivePlatsCheckerM()+1).ToString()));

                    MakeTextsM(ref GrabPlat.GetComponent<DialogPlatformScr>().TextObjts, PerSPriteText[Randingo]);
                }
                ObjectPool.Recycle(GrabPlat.transform);
                Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                break;
            }
        }
    }
    /// <summary>
    /// Recycles every active tagged platform, restyling each one and playing the grab sound for
    /// each. MaxPlats then equals the number recycled; for example, three platforms give MaxPlats
    /// 3. With no tagged objects, MaxPlats is left unchanged.
    /// </summary>
    public void ClearPlatsM()
    {
        GameObject[] Platters = GameObject.FindGameObjectsWithTag("Platform");
        if (Platters.Length>0)
        {
            int NewMax = 0;
            for (int i = 0; i < Platters.Length; i++)
            {
                if (Platters[i].activeInHierarchy)
                {
                    int Randingo = Trackingtong.RandomizerMethod(OtherSpriteNames.Count, 0, OtherSpriteNames.Count * 200, 0);
                    DialogPlatformScr DialogScr = Platters[i].GetComponent<DialogPlatformScr>();
                    DialogScr.CanPickup = false;
                    if (Platters[i].GetComponent<DialogPlatformScr>().DialogObjt2 != null)
                    {
                        DialogScr.DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[Randingo].Text;
                        DialogScr.DialogBoxObjt2.GetComponent<PlayAnimOnEnableScr>().AnimToPlay = OtherSpriteNames[Randingo].Text;
                        // Material number follows the position in the found array, not the active
                        // count.
                        SetFirstMatM(Platters[i].GetComponent<DialogPlatformScr>().CoreRend, Resources.Load<Material>("Materials/End Mats/Plats Mats/Dialog Plat Core Mat " + (i+1).ToString()));
                        SetFirstMatM(Platters[i].GetComponent<DialogPlatformScr>().OutterRend, Resources.Load<Material>("Materials/End Mats/Plats Mats/Dialog Plat Exo Mat " + (i+1).ToString()));

                        MakeTextsM(ref Platters[i].GetComponent<DialogPlatformScr>().TextObjts, PerSPriteText[Randingo]);
                    }
                    ObjectPool.Recycle(Platters[i].transform);
                    Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                    NewMax++;
                }
            }
            MaxPlats = NewMax;
        }
    }


    //Enums
    public enum Modes
    {
        /// <summary>
        /// Limited pins spawns to the middle lines and rotates them to their side; Free places them
        /// anywhere within bounds without rotation.
        /// </summary>
        Limited,
        Free
    }
}
