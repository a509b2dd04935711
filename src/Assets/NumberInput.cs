/*
 * Runs a three-digit slider lock on a chest. Start shuffles five candidate digits, takes the first
 * three as the code, and builds a letter for GameControl.RichLetter with one scrambled, spaced
 * hint per digit. The slider previews the next digit appended to the digits already committed, and
 * Enter commits it. On the third digit the attempt is checked. A match, or the fifth attempt,
 * opens the chest, grants fuel, hides the controls and reports the result, setting the cheat flag
 * when the code did not match.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class NumberInput : MonoBehaviour {

    private GameObject Chest;
    private Slider NumberInputSlider;
    private Text text, Playertext;
    private Button NumberInputButton;

    //current and entered numbers of the passcode.
    private string currentnumber = "0";
    /// <summary>
    /// currentnumber is the preview shown on screen. totalnumber holds the committed digits, at
    /// most three between checks.
    /// </summary>
    private string totalnumber = string.Empty;

    /// <summary>
    /// Candidate digits, shuffled in Start so the code is three distinct digits from this set.
    /// </summary>
    private string possibleCombos = "01479";

    //hints for the unlock combo.
    private string Intro = "Hello son, There is no having something without earning it... so Ive made it a bit harder for you to carelessly use up all of our fuel.";
    private string CodeLineOne;
    private string CodeLineTwo;
    private string CodeLineThree;
    private string Outro = "Just step back and view your hard work to reap your reward.";

    /// <summary>
    /// Replaced in Start by the first three shuffled candidates.
    /// </summary>
    private string UnlockCombo = "014";
    /// <summary>
    /// Hint characters for each candidate digit. GetHint shuffles the set for each code digit and
    /// spaces it out.
    /// </summary>
    private string zero = "12346789";
    private string one = "789";
    private string four = "125789";
    private string seven = "14789";
    private string nine = "45789";

    private int ComboTrys = 0;
    /// <summary>
    /// The number of checked attempts after which the lock opens without the right code.
    /// </summary>
    private int cheat = 5;

    Animator anim;

    [SerializeField]
    public AudioSource ChestOpen,BoxFlip, Wrong;

    [SerializeField]
    public AudioSource[] Sounds;

    void Start()
    {
        text = GameObject.Find("InputText").GetComponent<Text>();
        Playertext = GameObject.Find("PlayerText").GetComponent<Text>();
        text.text = "0";
        Chest = GameObject.Find("PassCodeOneChest");
        anim = Chest.GetComponent<Animator>();
        NumberInputSlider = GameObject.Find("NumberInputSlider").GetComponent<Slider>();
        NumberInputButton = GameObject.Find("NumberInputButton").GetComponent<Button>();
        possibleCombos = ScrambleWord(possibleCombos);
        // Example: a shuffle to "74019" makes the code "740".
        UnlockCombo = possibleCombos.Substring(0, 3);
        CodeLineOne = GetHint(UnlockCombo[0]);
        CodeLineTwo = GetHint(UnlockCombo[1]);
        CodeLineThree = GetHint(UnlockCombo[2]);

        GameControl.control.RichLetter = Intro + "\n\n" + CodeLineOne + "\n\n" + CodeLineTwo + "\n\n" + CodeLineThree + "\n\n" + Outro;

        Sounds = GetComponents<AudioSource>();
        // Needs at least three AudioSources on this object, used in component order.
        ChestOpen = Sounds[0];
        BoxFlip = Sounds[1];
        Wrong = Sounds[2];
    }

    // Update is called once per frame
    void Update()
    {
            
    }

    /// <summary>
    /// function that is called from events in the number input slider.
    /// </summary>
    /// <param name="Value">value of the slider</param> 
    public void AddNumber(float Value)
    {
        // Builds the preview from the committed digits plus the slider value. For example,
        // committed "7" and a value of 4 show "74". The float prints as plain digits only when it
        // has no fraction.
        currentnumber = totalnumber + Value;
        text.text = currentnumber;
    }

    /// <summary>
    /// Called when the player enters a new puzzle to complete.
    /// </summary>
    public void OnPuzzleEnter()
    {
        // If already solved, the controls stay hidden and the player is told the chest is empty.
        if (GameControl.control.PassCodeOneCorrect == false)
        {
            NumberInputSlider.transform.localScale = Vector3.one;
            NumberInputButton.transform.localScale = Vector3.one;
        }
        else {
            Playertext.text = "This chest is empty.";
            Playertext.enabled = true;
        }
    }

    /// <summary>
    /// call when the player exits the passcode area.
    /// </summary>
    public void OnPuzzleExit()
    {
        // Zero scale hides the controls. OnPuzzleEnter restores them with scale one.
        NumberInputSlider.transform.localScale = Vector3.zero;
        NumberInputButton.transform.localScale = Vector3.zero;
        Playertext.text = string.Empty;
    }
    /// <summary>
    /// Called when unlocked.
    /// </summary>
    public void PuzzleEnd()
    {
        NumberInputSlider.transform.localScale = Vector3.zero;
        NumberInputButton.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Called to enter a new number for completing the puzzle.
    /// </summary>
    public void Enter()
    {
        // After a wrong attempt currentnumber is empty, so Enter does nothing until the slider
        // moves again.
        if (currentnumber != string.Empty)
        {
            totalnumber = currentnumber;
            // The underscore shows that another digit is expected.
            if (currentnumber.Length < 3)
                text.text = currentnumber + "_";

            if (totalnumber.Length == 3)
            {
                ComboTrys++;
                // Order matters: ComboTrys is raised first, so the fifth three-digit attempt opens
                // the chest even when it is wrong.
                if (UnlockCombo == totalnumber || ComboTrys >= cheat)
                {
                    if (UnlockCombo != totalnumber)
                    {
                        GameControl.control.PassCodeOneCheat = true;
                    }
                    ChestOpen.Play();
                    anim.SetBool("Open", true);
                    GameControl.control.PassCodeOneCorrect = true;
                    // Opening grants fuel. Lantern() then decides whether the message says the
                    // lantern is complete.
                    GameControl.control.Fuel = true;
                    GameControl.control.PersistText = false;
                    NumberInputSlider.transform.localScale = Vector3.zero;
                    NumberInputButton.transform.localScale = Vector3.zero;

                    if (GameControl.control.Lantern() == true) {
                        if (GameControl.control.PassCodeOneCheat == false)
                        {
                            Playertext.text = "I found some fuel. With the addition of this I have a fully functioning lantern... I will wait until i'm outside to use it.";
                        }
                        else
                        {
                            Playertext.text = "It appears that I may have broken the lock mechanism.\n\nI found some fuel! With the addition of this I have a fully functioning lantern... I will wait until i'm outside to use it.";
                        }                       
                    }
                    else
                    {
                        if (GameControl.control.PassCodeOneCheat == false)
                        {
                            Playertext.text = "I found some lantern fuel.";
                        }
                        else
                        {
                            Playertext.text = "It appears that I may have broken the lock mechanism, but I found some lantern fuel.";
                        }                        
                    }
                    Playertext.enabled = true;
                }
                else
                {
                    Wrong.Play();
                    // Clears all digits so the next attempt starts from nothing.
                    totalnumber = string.Empty;
                    currentnumber = string.Empty;
                    text.text = string.Empty;
                }
            }
        }
    }

    //returns word string based on text.
    public string GetHint(char text)
    {
        // Each hint is the digit's character set in random order with spaces between. For '1',
        // "789" may become "9 7 8".
        if (text == '0')
        {
           return InsertSpaces(ScrambleWord(zero));
        }
        if (text == '1')
        {
            return InsertSpaces(ScrambleWord(one));
        }
        if (text == '4')
        {
            return InsertSpaces(ScrambleWord(four));
        }
        if (text == '7')
        {
            return InsertSpaces(ScrambleWord(seven));
        }
        if (text == '9')
        {
            return InsertSpaces(ScrambleWord(nine));
        }

        // Reached only for a character outside the five candidates, which Start never passes. It
        // returns the set unshuffled and unspaced.
        return zero;
    }

    public string StringShuffle(string texts)
    {
        for (int i = 0; i < texts.Length - 1; i++)
        {
            char temp = texts[i];
            int loc = Random.Range(i, texts.Length);
            texts = texts.Replace(texts[i], texts[loc]);
            texts = texts.Replace(texts[loc], temp);            
        }
        return texts;
    }

    /// <summary>
    /// shuffles a string of characters
    /// </summary>
    private string ScrambleWord(string sWord)
    {
        // Sorting by a fresh Guid per character gives a random order while keeping every
        // character.
        return new string(sWord.OrderBy(x => System.Guid.NewGuid()).ToArray());
    }

    public string InsertSpaces(string Info)
    {
        // Inserts one space after each character except the last. count steps by two because each
        // insert shifts the rest right, so "978" becomes "9 78", then "9 7 8".
        string workString = Info;
        int count = 1;
        for (int i = 0; i < Info.Length - 1; i++)
        {
            workString = workString.Insert(count, " ");
            count++;
            count++;
        }
        return workString;
    }
}
