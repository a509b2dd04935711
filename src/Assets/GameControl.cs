/*
 * Holds the game's shared state in one object that survives scene loads: inventory flags, puzzle
 * results, and the note texts that other scripts read or overwrite. Awake keeps the first instance
 * in the static control field and destroys any later copies, so every script reaches this state
 * through GameControl.control. GetDataString packs thirteen flags into a digit string, which the
 * menu stores in PlayerPrefs and reads back by position. Inventory and Lantern build the
 * player-facing text and the lantern check from the four lantern-part flags.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to run Awake. Other scripts read it in their Start, so that
    /// instance must already exist in the loaded scene or those reads fail.
    /// </summary>
    public static GameControl control;

    /// <summary>
    /// NonSerialized keeps these strings out of the inspector and scene data, so the values written
    /// here in code are the ones used. RichLetter and ButtonLetter are replaced at runtime by the
    /// puzzle scripts that build their clues.
    /// </summary>
    [System.NonSerialized]
    public string RichLetter = "Hello";
    [System.NonSerialized]
    public string ButtonLetter = "Hello";

    [System.NonSerialized]
    public string LakeHouseLetter = "I fear that I may be stuck with this confounded piano for the rest of my days. It never holds a tune but it wont be paid off for quite some time so here it sits.\n\nMaybe I can find some other creative utility for it.\n\nBaldavin";
    [System.NonSerialized]
    public string HeinRichLetter = "Heinrich,\n\nI hope you had a good day at the trading post darling. I know how ill you have been feeling so I stepped out to consult with a physician and will be home soon.\n\nYou are getting too old to be risky with your health.\n\nYour loving wife,\nGretchen";
    [System.NonSerialized]
    public string TradingPostLetter = "I dont know if I am crazy or just the unluckiest man alive but a terrible creature has imprisoned me in here!\n\nI never got a good look at the wretched thing but it appeared to violently avoid my lantern... until I foolishly dropped it. I thought the late Heinrich would have had a spare in this shop, but I guess I was wrong.\n\nTommorrow morning I will attempt to take refuge in the church.\n\nBaldavin";
    [System.NonSerialized]
    public string HouseByChurchLetter = "These people all look to me in guidance, yet I am no better than they. We struggle day in and day out with our material neccessities to the point that our debts weigh heavily on our spirits.\n\nOne day soon I will have to admit that I have squandered the churches mission funds...\n\nI fear I will lose my position.\n\nFather Massey";
    [System.NonSerialized]
    public string SecretLetter = "I met a man today that may rid me of my debt to the church. He smelled of rancid meat and reminded me of every character in the good book one should avoid...\n\nUnfortunatly I am desperate so I will go and see what he has to say on tommorrow's eve.\n\nFather Massey";
    [System.NonSerialized]
    public string WifeLetter = "Dear Heinrich,\n\nI almost did not make it through your funeral today. Its been so hard without you. I met a man on the way home that gave me a little hope. He said that if I am willing to give up anything there might be a way to bring you back.\n\nI am meeting him tommorrow to sign some kind of contract. Hopefully I can trust a man with a name like Mephistopheles. I guess I will soon find out.\n\nYour woefully loving wife,\nGretchen";

    // Use this for initialization
    void Awake ()
    {
        // A scene that loads with its own copy finds control already set, and that copy destroys
        // itself, so state from earlier scenes is kept.
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// called to exit the application.
    /// </summary>
    public void ExitSave() {
        // Quitting raises OnApplicationQuit below, which flushes PlayerPrefs to disk. In the
        // editor, Application.Quit does nothing.
        Application.Quit();
    }

    //a string representing the inventory items.
    public string Inventory() {
        string Items = "Inventory: ";
        // StartString stays true until something has been written to the current list, so a comma
        // goes before every item except the first. Example: with EmptyLantern and Fuel true and
        // the rest false, the result is "Inventory: EmptyLantern, Fuel" followed by the missing
        // list "Wick, Flint".
        bool StartString = true;
        if (EmptyLantern || Wick || Fuel || Flint) {
            if (EmptyLantern) {
                Items += "EmptyLantern";
                StartString = false;
            }
            if (Wick) {
                if (!StartString) {
                    Items += ", ";
                }
                StartString = false;
                Items += "Wick";
            }
            if (Fuel) {
                if (!StartString) {
                    Items += ", ";
                }
                StartString = false;
                Items += "Fuel";
            }
            if (Flint) {
                if (!StartString) {
                    Items += ", ";
                }
                StartString = false;
                Items += "Flint";
            }
            // Key is listed here only when at least one lantern part is held. With no parts, the
            // key is handled by the else-if branch further down.
            if (Key) {
                if (!StartString) {
                    Items += ", ";
                }
                StartString = false;
                Items += "Key";
            }
            if (!EmptyLantern || !Wick || !Fuel || !Flint) {
                Items += "\n\nFor a functioning lantern I still need: \n";
                // Reset so the missing-parts list starts without a leading comma.
                StartString = true;
                if (!EmptyLantern) {
                    Items += "EmptyLantern";
                    StartString = false;
                }
                if (!Wick) {
                    if (!StartString) {
                        Items += ", ";
                    }
                    StartString = false;
                    Items += "Wick";
                }
                if (!Fuel) {
                    if (!StartString) {
                        Items += ", ";
                    }
                    StartString = false;
                    Items += "Fuel";
                }
                if (!Flint) {
                    if (!StartString) {
                        Items += ", ";
                    }
                    StartString = false;
                    Items += "Flint";
                }
            }
            else {
                Items += "\n\nI have everything for a functioning lantern";
            }
        }
        else if (Key) {
            // Reached only when no lantern part is held, so only the key is shown.
            Items += " Key";
        }
        else {
            // Nothing held at all gives "Inventory: Empty".
            Items += "Empty";
        }

        return Items;
    }

    private void OnApplicationQuit() {
        // Writes pending PlayerPrefs changes to disk, including the "Game" string that the menu's
        // Save stores.
        PlayerPrefs.Save();
    }

    public bool Lantern() {
        // True only when all four parts are held. The Key flag plays no part in this check.
        if (Wick && Fuel && Flint && EmptyLantern) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// converts the save data data points to a string.
    /// </summary>
    /// <returns>string of game points true or false flagged</returns>
    public string GetDataString() {
        // Writes one character per flag in a fixed order, 1 for true and 0 for false. MainMenu
        // reads the same positions back, so adding or reordering a flag means changing both
        // places. A fresh state with only NewGame true yields "0000001000000".
        string SaveData = (EmptyLantern ? 1: 0).ToString() +
                          (Wick ? 1 : 0).ToString() +
                          (Fuel ? 1 : 0).ToString() + 
                          (Flint ? 1 : 0).ToString() +
                          (Key ? 1 : 0).ToString() +
                          (Explorer ? 1 : 0).ToString() +
                          (NewGame ? 1 : 0).ToString() +
                          (PassCodeOneCorrect ? 1 : 0).ToString() +
                          (PassCodeOneCheat ? 1 : 0).ToString() +
                          (PassCodeTwoCorrect ? 1 : 0).ToString() +
                          (PassCodeTwoCheat ? 1 : 0).ToString() +
                          (PassCodeThreeCorrect ? 1 : 0).ToString() +
                          (PassCodeThreeCheat ? 1 : 0).ToString();
        return SaveData;
    }

    /// <summary>
    /// Counts how many of the passcode chests were opened by cheating.
    /// </summary>
    /// <returns>number of passcodes opened by cheating</returns>
    public int Cheat() {
        // Counts 0 to 3, one for each puzzle whose cheat flag is set.
        int CheatVal = 0;
        if (PassCodeOneCheat) {
            CheatVal++;
        }
        if (PassCodeTwoCheat) {
            CheatVal++;
        }
        if (PassCodeThreeCheat) {
            CheatVal++;
        }
        return CheatVal;
    }


    public bool WifePresent = false;

    public bool EmptyLantern = false;
    public bool Wick = false;
    public bool Fuel = false;
    public bool Flint = false;

    public bool Key = false;
    public bool Explorer = false;
    /// <summary>
    /// Starts true. A loaded save can clear it, and ContinueGame then blanks the menu's player
    /// text.
    /// </summary>
    public bool NewGame = true;

    public bool PersistText;

    /// <summary>
    /// Reset to the origin by the menu's NewGame.
    /// </summary>
    public Vector3 RespawnLocation = Vector3.zero;

    //save status
    public bool PassCodeOneCorrect;
    /// <summary>
    /// Set when a chest opened through the attempt limit rather than the right code. The matching
    /// Correct flag is set either way.
    /// </summary>
    public bool PassCodeOneCheat;

    public string PasscodeOne = "718";

    public bool PassCodeTwoCorrect;
    public bool PassCodeTwoCheat;

    public bool PassCodeThreeCorrect;
    public bool PassCodeThreeCheat;

    public int comboTrys;

    public bool WifeLetterRead;

    public string LastScene;
}
