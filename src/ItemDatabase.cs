/*
 * Builds an in-memory item catalogue, keeps its pick-up lines in step with the
 * PickUpLinersHolderScr on the same GameObject, and shows four text lines through a single clone
 * of LinersFab. Awake keeps the first instance as LivingDatabase and destroys later copies. Update
 * builds the catalogue once, from frame 23 onward. SpawnPickIfCan loads Liner1 to Liner4 and then
 * either spawns the prefab or queues the lines in StandByLines. Lines are queued when a clone
 * showing different text is already active. Update releases queued sets one at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDatabase : MonoBehaviour
{
    /// <summary>
    /// Static handle to the instance that passed the check in Awake. Later instances never replace
    /// it, because Awake destroys them. It stays null until some Awake has run.
    /// </summary>
    public static ItemDatabase LivingDatabase;

    /// <summary>
    /// Liner1 to Liner4 hold the four lines from the most recent SpawnPickIfCan call. They are
    /// never null, because both overloads concatenate an empty string. CheckLinerSpawnerM compares
    /// them with an active clone and queues them when they differ.
    /// </summary>
    public string Liner1;
    public string Liner2;
    public string Liner3;
    public string Liner4;

    /// <summary>
    /// First-in, first-out queue of line sets that arrived while a clone with other text was
    /// active. CheckLinerSpawnerM appends to its end. Update removes index 0 only on a frame when
    /// no clone is found, so sets are shown in arrival order, at most one per frame.
    /// </summary>
    public List<PickUpLinesHolderBuilder> StandByLines = new List<PickUpLinesHolderBuilder>();
    /// <summary>
    /// Prefab spawned through ObjectPool to show the lines. Its active clone is found by the name
    /// LinersFab.name plus "(Clone)", so the spawned object must carry that name for the queue and
    /// the comparison to see it. With this field unassigned, nothing is pooled, spawned or
    /// dequeued.
    /// </summary>
    public Component LinersFab;

    /// <summary>
    /// Catalogue addressed by list position. SpawnPickIfCan(int) indexes it directly, and
    /// CreateDatabaseM pairs entry i with the holder's Lines[i]. Because it is a public list it may
    /// also arrive serialized, and Update builds it only while it holds fewer than two entries.
    /// </summary>
    public List<ItemAspects> ItemsCompendium = new List<ItemAspects>();

    /// <summary>
    /// Keeps one database alive across scene loads. The first instance to wake claims
    /// LivingDatabase and makes its parent GameObject persistent, while any later instance destroys
    /// its own parent. The component must sit under a parent transform, because both branches read
    /// transform.parent.gameObject and a root object would throw there.
    /// </summary>
    private void Awake()
    {
        if (LivingDatabase == null)
        {            
            LivingDatabase = this;
            // Persistence is set on the parent, so the parent and all of its children, this object
            // included, survive scene changes.
            DontDestroyOnLoad(this.transform.parent.gameObject);
        }
        else
        {
            // This runs when a loaded scene brings its own copy. The duplicate removes its whole
            // parent hierarchy, so the persistent instance and its catalogue remain the only ones.
            Destroy(this.transform.parent.gameObject);
        }
    }

    /// <summary>
    /// Fills ItemsCompendium, then reconciles it with the holder component. Entries are appended
    /// without clearing, so a second call would add another 94 after the first; Update's count
    /// check keeps the build to one. After filling, the holder list is padded to at least the
    /// catalogue length. StringsMakerM then merges each of the four pick-up lines of every pair, so
    /// holder and catalogue agree line by line afterwards.
    /// </summary>
    public void CreateDatabaseM()
    {
        // The pool is set up only when a prefab is assigned. CheckLinerSpawnerM later spawns
        // LinersFab through ObjectPool.Spawn and does nothing when the prefab is null.
        if(LinersFab != null)
        {
            ObjectPool.CreatePool(LinersFab);
        }

        DontDestroyOnLoad(this.gameObject);

        #region Compendium

        // Position 0, the first of entries 0 to 2, whose names are never written into the holder's
        // Item because the merge loop does that only from i = 3. In every entry the second
        // argument equals the entry's index in the list. SpawnPickIfCan(int) and the pairing with
        // the holder's Lines both rely on that, and inserting or removing an entry shifts every
        // later index.
        ItemsCompendium.Add(new ItemAspects("Potion",
                                            0,
                                            "Replenishes 50% health and cures" +
                                            "any status effects.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Consumable,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 1, an ImportantItem. Like every entry outside the Cocktail block it passes 0 as
        // the fourth argument, and every entry in the catalogue passes 0 as the fifth.
        ItemsCompendium.Add(new ItemAspects("Silver Key",
                                            1,
                                            "Opens non-special looking locks.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 2, the last entry skipped by the i >= 3 test in the merge loop. Its description
        // is three literals concatenated at compile time, so the leading spaces of each part stay
        // inside the text.
        ItemsCompendium.Add(new ItemAspects("Run Away",
                                            2,
                                            "Use it to go back to your last " +
                                            " save point and to escape from " +
                                            "  battles. And also break the game beyond repair",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Consumable,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 3, the first entry whose ItemName the merge loop copies into the holder's Item
        // field.
        ItemsCompendium.Add(new ItemAspects("Gold & Red Key",
                                            3,
                                            "Opens the Moth Queen's big red" +
                                            "  door.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 4, whose description is also joined from three literals, spaces included.
        ItemsCompendium.Add(new ItemAspects("Employee Card",
                                            4,
                                            "Required for saving at save" +
                                            "     stations. You can check player" +
                                            "  stats here!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 5, an ImportantItem, like most entries outside the Cocktail, Chilli, Salsa and
        // QuestItem runs.
        ItemsCompendium.Add(new ItemAspects("Mr Handy",
                                            5,
                                            "Bella's light can light the way" +
                                            " and let you fight ghost enemies!" +
                                            "Also friends of yours.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Positions 6 to 10 are a run of five QuestItem entries with two-part descriptions of the
        // same shape. Position 64 is the only other QuestItem.
        ItemsCompendium.Add(new ItemAspects("Balloons",
                                            6,
                                            "For Brodos, he is in the" +
                                            "        2nd Floor Rooms.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.QuestItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Cup",
                                            7,
                                            "For Breis, he is in the" +
                                            "         Dining room.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.QuestItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Perfume",
                                            8,
                                            "For Brinco, he is in the" +
                                            "        Lavatory.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.QuestItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Party Hat",
                                            9,
                                            "For Brato, he is in the" +
                                            "         Ballroom.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.QuestItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 10 is the last entry of the consecutive QuestItem run.
        ItemsCompendium.Add(new ItemAspects("Camera",
                                            10,
                                            "For Bres, he is in the" +
                                            "          Storage Room B3",
                                            0,
                                            0,
                                            ItemAspects.ItemType.QuestItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 11 is the last ImportantItem before the Cocktail block.
        ItemsCompendium.Add(new ItemAspects("Purple Key",
                                            11,
                                            "Opens a creepy door to" +
                                            " the dark maze.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 12 opens the Cocktail block, which runs through position 36 with 25 entries.
        // These are the only entries with a nonzero fourth argument. Ten pass 1, ten pass 2 and
        // five pass 3; this one passes 3, as do positions 17, 23, 26 and 30. This file never reads
        // the value back.
        ItemsCompendium.Add(new ItemAspects("The Madman",
                                            12,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            3,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 13 passes 1. Every cocktail from 12 to 35 uses the same two-literal
        // description, so only the name, the index and the fourth argument tell them apart.
        ItemsCompendium.Add(new ItemAspects("Soft Rum And Cola",
                                            13,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            1,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 14 passes 2.
        ItemsCompendium.Add(new ItemAspects("Strong Rum And Cola",
                                            14,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            2,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 15 passes 1. Values 1, 2 and 3 are mixed through the block in no sorted order,
        // so the fourth argument cannot be inferred from the position.
        ItemsCompendium.Add(new ItemAspects("Perfect Rum And Cola",
                                            15,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            1,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Party Toll",
                                            16,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            2,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 17 passes 3.
        ItemsCompendium.Add(new ItemAspects("The Rumbler",
                                            17,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            3,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Special Beer",
                                            18,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            2,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Positions 19 and 20 both pass 1.
        ItemsCompendium.Add(new ItemAspects("Perfect Border Crosser",
                                            19,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            1,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Soft Border Crosser",
                                            20,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            1,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Strong Border Crosser",
                                            21,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            2,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Incomplete Tequila Shot",
                                            22,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            2,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 23 passes 3.
        ItemsCompendium.Add(new ItemAspects("The Blanker",
                                            23,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            3,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Perfect Tequila Shot",
                                            24,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            2,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Vodka Shot",
                                            25,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            2,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 26 passes 3.
        ItemsCompendium.Add(new ItemAspects("Yvan The Terrible",
                                            26,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            3,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Soft Screwdriver",
                                            27,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            1,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Strong Screwdriver",
                                            28,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            2,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Tropical Screwdriver",
                                            29,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            1,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 30 passes 3, the last 3 in the block.
        ItemsCompendium.Add(new ItemAspects("Vodquila",
                                            30,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            3,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Soft Gimlet",
                                            31,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            1,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Strong Gimlet",
                                            32,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            2,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Acid Gimlet",
                                            33,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            1,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 34 passes 1.
        ItemsCompendium.Add(new ItemAspects("Beer",
                                            34,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            1,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Pint",
                                            35,
                                            "An adult drink. Not for kids!" +
                                            "   Press again to toss it away!",
                                            2,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 36 closes the Cocktail block. It is the only cocktail whose description has a
        // third literal, and the next entry returns to ImportantItem.
        ItemsCompendium.Add(new ItemAspects("Abomination",
                                            36,
                                            "An adult drink. Not for kids!" +
                                            "   Or anyone for that matter..." +
                                            "    Press again to toss it away!",
                                            1,
                                            0,
                                            ItemAspects.ItemType.Cocktail,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Positions 37 to 40 are four ImportantItem entries with the same description, word for
        // word. Only the name and index tell them apart.
        ItemsCompendium.Add(new ItemAspects("The One Ring",
                                            37,
                                            "A relic, belongs to the Baron." +
                                            "  Take it to the manor's basement.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Amulet Of Souls",
                                            38,
                                            "A relic, belongs to the Baron." +
                                            "  Take it to the manor's basement.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Helmet Of Fate",
                                            39,
                                            "A relic, belongs to the Baron." +
                                            "  Take it to the manor's basement.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("The Now Hilt",
                                            40,
                                            "A relic, belongs to the Baron." +
                                            "  Take it to the manor's basement.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment Key",
                                            41,
                                            "Key to your room." +
                                            "               First floor, apartment A.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Elizabeth IV",
                                            42,
                                            "A magical hilt that can change" +
                                            "  between different weapons." +
                                            "      Also your adventure companion.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 43, the only Equipment entry in the catalogue. Its description is empty, as are
        // the descriptions at positions 54, 58 and 59.
        ItemsCompendium.Add(new ItemAspects("Shield",
                                            43,
                                            "",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Equipment,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 44 is a Consumable. The Consumable entries are at positions 0, 2, 44, 60 and
        // 63.
        ItemsCompendium.Add(new ItemAspects("Magic Anvil",
                                            44,
                                            "Fixes a shield to full health," +
                                            "  even if your shield is broken!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Consumable,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Positions 45 to 47 form a run of three ImportantItem entries with parallel two-part
        // descriptions.
        ItemsCompendium.Add(new ItemAspects("Forest Stone",
                                            45,
                                            "First triviality stone," +
                                            "         belongs to the Moth Queen.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Ice Stone",
                                            46,
                                            "Second Triviality stone," +
                                            "        belongs to The Baron.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));
        ItemsCompendium.Add(new ItemAspects("Lava Stone",
                                            47,
                                            "Third Triviality stone," +
                                            "         belongs to El Salserissimo.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));
        // Positions 48 to 53 are the six Chilli entries. They are contiguous, and all of them pass
        // 0 as the fourth argument.
        ItemsCompendium.Add(new ItemAspects("Red Pepper",
                                            48,
                                            "A classic red hot pepper" +
                                            "        Press here to toss it away.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Chilli,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Tear Pepper",
                                            49,
                                            "It will bring you to tears."+
                                            "     Press here to toss it away.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Chilli,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Thunder Pepper",
                                            50,
                                            "Green and mean." +
                                            "                 Press here to toss it away.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Chilli,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Nocturne Pepper",
                                            51,
                                            "From the great beyond." +
                                            "          Press here to toss it away.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Chilli,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Crown Pepper",
                                            52,
                                            "Fancy and yellow!" +
                                            "               No royalty though" +
                                            "               Press here to toss it away.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Chilli,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 53, the last Chilli, whose description is joined from three literals.
        ItemsCompendium.Add(new ItemAspects("King Pepper",
                                            53,
                                            "The REAL king of peppers!" +
                                            "       One sniff and you're dead." +
                                            "      Don't toss it away!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Chilli,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 54 sits between the Chilli and Salsa runs as an ImportantItem with an empty
        // description.
        ItemsCompendium.Add(new ItemAspects("Salsero Bomb",
                                            54,
                                            "",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Positions 55 to 57 are the three Salsa entries, the only uses of that type.
        ItemsCompendium.Add(new ItemAspects("Normal Salsa",
                                            55,
                                            "Mediocre at best!" +
                                            "               Press here to toss it away.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Salsa,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Good Salsa",
                                            56,
                                            "Good, but not great." +
                                            "            Press here to toss it away.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Salsa,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Terrible Salsa",
                                            57,
                                            "Hotter than the sun!" +
                                            "            Not for the faint of heart." +
                                            "     Press here to toss it away.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Salsa,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Positions 58 and 59 are consecutive ImportantItem entries with empty descriptions.
        ItemsCompendium.Add(new ItemAspects("Check Phone",
                                            58,
                                            "",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Check Phone Battery",
                                            59,
                                            "",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Panacea",
                                            60,
                                            "It cures poison!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Consumable,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 61. The apartment keys at 61 and at 65 to 70 each reappear at 87 to 93 with " -
        // Used" appended to the name and the same description. A key and its used form are
        // therefore separate entries with separate indices.
        ItemsCompendium.Add(new ItemAspects("Apartment 3-C Key",
                                            61,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Journal",
                                            62,
                                            "Read about your adventures thus far! Useful if you get stuck.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Cold Water",
                                            63,
                                            "It cures burn!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.Consumable,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 64, the only QuestItem outside the run at 6 to 10.
        ItemsCompendium.Add(new ItemAspects("Cassette",
                                            64,
                                            "Play them on a radio at" +
                                            "         Save Stations!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.QuestItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment 4-D Key",
                                            65,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment 2-H Key",
                                            66,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment 1-F Key",
                                            67,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment 5-B Key",
                                            68,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment 5-E Key",
                                            69,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment 1-B Key",
                                            70,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Health Upgrade",
                                            71,
                                            "Every upgrade is worth 5+ of HP." +
                                            "Find them all!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Stamina Regen Upgrade",
                                            72,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Positions 73 to 85 hold four upgrade runs in index order: sword at 73 to 75, slingshot
        // at 76 to 79, hammer at 80 to 82 and stamina regeneration at 83 to 85. Each level is its
        // own entry.
        ItemsCompendium.Add(new ItemAspects("Sword Upgrade +1",
                                            73,
                                            "First sword upgrade!" +
                                            "            You can now charge your sword." +
                                            "  Hold down the button to use it!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Sword Upgrade +2",
                                            74,
                                            "Second sword upgrade!" +
                                            "           Stronger charge attack!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Sword Upgrade +3",
                                            75,
                                            "Final sword upgrade!" +
                                            "            -1 Stamina cost!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Sling Upgrade +1",
                                            76,
                                            "First slingshot upgrade!" +
                                            "        Bigger pellet size!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Sling Upgrade +2",
                                            77,
                                            "Second slingshot upgrade!" +
                                            "       Even bigger pellet size!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Sling Upgrade +3",
                                            78,
                                            "Third slingshot upgrade!" +
                                            "        Improved Aim!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Sling Upgrade +4",
                                            79,
                                            "If you found this you're my hero",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Hammer Upgrade +1",
                                            80,
                                            "First hammer upgrade!" +
                                            "           -1 Stamina cost!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Hammer Upgrade +2",
                                            81,
                                            "Second hammer upgrade!" +
                                            "          -2 Stamina cost!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Hammer Upgrade +3",
                                            82,
                                            "Final hammer upgrade!" +
                                            "           -2 Stamina cost!" +
                                            "                Hammer can stun enemies now!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Stamina Regen Upgrade +1",
                                            83,
                                            "First stamina upgrade!" +
                                            "          Faster stamina regeneration!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Stamina Regen Upgrade +2",
                                            84,
                                            "Second stamina upgrade!" +
                                            "         Even faster stamina regeneration!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Stamina Regen Upgrade +3",
                                            85,
                                            "Final stamina upgrade!" +
                                            "          Ultra Fast stamina regeneration!",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 86, the last entry before the block of used keys.
        ItemsCompendium.Add(new ItemAspects("Green Key",
                                            86,
                                            "Opens a gate in the Pica Pica" +
                                            "   Jungle.",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 87 mirrors position 61. Across the block the pairs are 87 and 61, 88 and 65, 89
        // and 66, 90 and 67, 91 and 68, 92 and 69, and 93 and 70. The offset is therefore 26 for
        // the first pair and 23 for the rest.
        ItemsCompendium.Add(new ItemAspects("Apartment 3-C Key - Used",
                                            87,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment 4-D Key - Used",
                                            88,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment 2-H Key - Used",
                                            89,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment 1-F Key - Used",
                                            90,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment 5-B Key - Used",
                                            91,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        ItemsCompendium.Add(new ItemAspects("Apartment 5-E Key - Used",
                                            92,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        // Position 93 is the last entry, so one call on an empty list leaves 94 entries. That
        // count is the minimum size the holder list is padded to below.
        ItemsCompendium.Add(new ItemAspects("Apartment 1-B Key - Used",
                                            93,
                                            "An apartment key." +
                                            "               Where does this lead?",
                                            0,
                                            0,
                                            ItemAspects.ItemType.ImportantItem,
                                            "",
                                            "",
                                            "",
                                            ""));

        #endregion Compendium

        // The holder must be on this same GameObject. If GetComponent finds none, the first access
        // to Liners.Lines throws, but only after the catalogue above has already been filled.
        PickUpLinersHolderScr Liners = this.GetComponent<PickUpLinersHolderScr>();

        // Pads the holder so that each catalogue entry has a partner at the same index. For
        // example, a holder with 60 lines and a catalogue of 94 gains 34 new PickUpLinesBuilder
        // objects and reaches 94. A holder already at 94 or more is left as it is and never
        // shrunk.
        if (Liners.Lines.Count < ItemsCompendium.Count)
        {
            // The number to add is computed once in the initializer, because Lines.Count rises
            // with every Add. A condition that read the live count would shift while the list
            // grows.
            for (int adding = ItemsCompendium.Count - Liners.Lines.Count, i = 0;
                 i < adding; i++)
            {
                // Each new builder starts with whatever its constructor sets. The merge below then
                // copies the catalogue's line into any holder line that is empty.
                Liners.Lines.Add(new PickUpLinesBuilder());
            }
        }

        // This runs over the shorter of Liners.Lines.Count and ItemsCompendium.Count. Holder
        // entries past the end of the catalogue are left as they are.
        for (int i = 0; i < Liners.Lines.Count && i < ItemsCompendium.Count; i++)
        {
            // Entries 0, 1 and 2 keep the Item value already stored in the holder. From index 3
            // on, the holder's Item is overwritten with the catalogue name on every build.
            if (i >= 3)
            {
                Liners.Lines[i].Item = ItemsCompendium[i].ItemName;
            }

            // Each of the four line pairs is merged in place. Passing a field of a list element by
            // ref compiles only because PickUpLinesBuilder and ItemAspects are reference types.
            // The writes therefore land on the objects stored in both lists, not on copies.
            StringsMakerM(ref Liners.Lines[i].Liner1, ref ItemsCompendium[i].PickUpLine1);
            StringsMakerM(ref Liners.Lines[i].Liner2, ref ItemsCompendium[i].PickUpLine2);
            StringsMakerM(ref Liners.Lines[i].Liner3, ref ItemsCompendium[i].PickUpLine3);
            StringsMakerM(ref Liners.Lines[i].Liner4, ref ItemsCompendium[i].PickUpLine4);
        }
    }

    /// <summary>
    /// Reconciles one holder line with one catalogue line so that both hold the same string after
    /// every branch. The holder's line wins whenever it is not "", and otherwise the catalogue's
    /// value is copied into the holder. For example, holder "Nice find" with catalogue "" gives
    /// both "Nice find", and holder "" with catalogue "Got it" gives both "Got it". Holder "A" with
    /// catalogue "B" gives both "A".
    /// </summary>
    private void StringsMakerM(ref string LinerLine, ref string CompendiumLiner)
    {
        // A null on either side counts as non-empty here, because null != "" is true. A null
        // holder line paired with an empty catalogue line therefore writes null into the
        // catalogue.
        if (LinerLine != "" && CompendiumLiner == "")
        {
            CompendiumLiner = LinerLine;
        }
        else if (LinerLine == "" && CompendiumLiner != "")
        {
            LinerLine = CompendiumLiner;
        }
        else if (LinerLine != "" && CompendiumLiner != "")
        {
            // When both lines have text, the holder's text replaces the catalogue's. Text set on
            // the holder therefore takes precedence over the values built in CreateDatabaseM.
            CompendiumLiner = LinerLine;
        }
        else
        {
            // This branch is reached only when both strings are exactly "", so the assignment
            // leaves their value unchanged.
            LinerLine = CompendiumLiner;
        }
    }

    private void Update()
    {
        // Builds the catalogue from frame 23 onward, and only while it holds fewer than two
        // entries. After a build it holds 94, so the test fails on every later frame. A list
        // serialized with two or more entries is never built here at all.
        if (ItemsCompendium.Count < 2 && Time.frameCount > 22)
        {
            CreateDatabaseM();
        }

        // Drains the standby queue by one set per frame, and only while no active clone exists.
        // GameObject.Find ignores inactive objects, and a missing result converts to false. For
        // example, with three sets queued and no clone, one set is handled this frame. The next
        // set waits for a later frame on which no clone is found again.
        if (StandByLines.Count > 0 && LinersFab != null
            && !GameObject.Find(LinersFab.name + "(Clone)"))
        {
            // The first queued set is copied into a four-element list in Liner1 to Liner4 order,
            // the layout that SpawnPickIfCan(List<string>) reads by index.
            List<string> StandbyLinerTemp = new List<string>();

            StandbyLinerTemp.Add(StandByLines[0].Liner1);
            StandbyLinerTemp.Add(StandByLines[0].Liner2);
            StandbyLinerTemp.Add(StandByLines[0].Liner3);
            StandbyLinerTemp.Add(StandByLines[0].Liner4);

            // With no clone present, this call spawns the prefab if any of the four lines has at
            // least two characters.
            SpawnPickIfCan(StandbyLinerTemp);

            // The set is removed even when SpawnPickIfCan spawned nothing. A set whose lines are
            // all shorter than two characters is therefore dropped, not retried.
            StandByLines.RemoveAt(0);
        }
    }

    /// <summary>
    /// Shows an explicit set of four lines. Only indices 0 to 3 are read: extra elements are
    /// ignored, and a list with fewer than four makes the indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void SpawnPickIfCan(List<string> Liners)
    {
        // Appending "" turns a null element into an empty string, so Liner1 to Liner4 are never
        // null and LineCheckerM can read Length.
        Liner1 = Liners[0] + "";
        Liner2 = Liners[1] + "";
        Liner3 = Liners[2] + "";
        Liner4 = Liners[3] + "";

        // Nothing is spawned or queued unless at least one line passes LineCheckerM. For example,
        // the lines "", " ", "x", "" all fail, and the call ends here.
        if (LineCheckerM(Liner1) || LineCheckerM(Liner2)
            || LineCheckerM(Liner3) || LineCheckerM(Liner4))
        {
            CheckLinerSpawnerM();
        }
    }

    /// <summary>
    /// Shows the four pick-up lines stored on the catalogue entry at index IDded. IDded is a list
    /// position, valid from 0 to Count - 1, which is 0 to 93 after one build, and any other value
    /// throws. A call before CreateDatabaseM has run finds an empty or short list.
    /// </summary>
    public void SpawnPickIfCan(int IDded)
    {
        // The "" prefix maps a null PickUpLine to an empty string, the same result the list
        // overload gets from its suffix.
        string assigner = "" + ItemsCompendium[IDded].PickUpLine1;
        Liner1 = assigner;
        assigner = "" + ItemsCompendium[IDded].PickUpLine2;
        Liner2 = assigner;
        assigner = "" + ItemsCompendium[IDded].PickUpLine3;
        Liner3 = assigner;
        assigner = "" + ItemsCompendium[IDded].PickUpLine4;
        Liner4 = assigner;

        // The gate is the same as in the list overload: at least one line must have two or more
        // characters.
        if (LineCheckerM(Liner1) || LineCheckerM(Liner2)
            || LineCheckerM(Liner3) || LineCheckerM(Liner4))
        {
            CheckLinerSpawnerM();
        }
    }

    /// <summary>
    /// Returns true only for strings of two or more characters. The "" and " " tests are already
    /// covered by Length &lt;= 1, so a single space or any single character fails, while two spaces
    /// pass. A null argument would throw at Length, which is why both callers convert null lines to
    /// "" first.
    /// </summary>
    bool LineCheckerM(string Checky)
    {
        bool CheckingCheck = true;

        if (Checky == "" || Checky == " " || Checky.Length <= 1)
        {
            CheckingCheck = false;
        }
        return (CheckingCheck);
    }

    /// <summary>
    /// Chooses between spawning and queuing. With no prefab it does nothing, and with no active
    /// clone it spawns one through the pool. With a clone present it compares the clone's Stringers
    /// with Liner1 to Liner4 and queues the current lines only when they differ. A repeat of the
    /// text already shown is therefore dropped, not queued.
    /// </summary>
    private void CheckLinerSpawnerM()
    {
        if (LinersFab != null)
        {
            if (GameObject.Find(LinersFab.name + "(Clone)"))
            {
                // The clone is looked up again by the same name. It must carry PickUpLinersFabScr,
                // and its Stringers must hold at least four entries, or the component access or
                // the indexed comparison below throws.
                PickUpLinersFabScr LinerObjCheck = GameObject.Find(LinersFab.name + "(Clone)").
                    GetComponent<PickUpLinersFabScr>();
                List<string> NewLiners = new List<string>();
                NewLiners.Add(Liner1);
                NewLiners.Add(Liner2);
                NewLiners.Add(Liner3);
                NewLiners.Add(Liner4);

                // The flag starts true and turns false at the first index whose strings differ by
                // content. For example, if the clone shows "A", "B", "", "" and the new set is
                // "A", "C", "", "", index 1 differs, the loop breaks and the set is queued.
                bool checkLine = true;
                // Only four indices are compared, one per line, so any Stringers entries past
                // index 3 are not checked.
                for (int i = 0; i < NewLiners.Count; i++)
                {
                    if (LinerObjCheck.Stringers[i] != NewLiners[i])
                    {
                        checkLine = false;
                        break;
                    }
                }

                // Identical text means the clone already shows these lines, so nothing is spawned
                // or queued.
                if (!checkLine)
                {
                    // Update releases this set once the current clone can no longer be found.
                    StandByLines.Add(new PickUpLinesHolderBuilder(NewLiners));
                }
            }
            else
            {
                // Liner1 to Liner4 already hold the new lines when the prefab is spawned here
                // through the pool set up in CreateDatabaseM.
                ObjectPool.Spawn(LinersFab);
            }
        }
    }
}
