/*
 * Runs a four-button lock puzzle. Start draws a random four-digit code with values 1 to 4, hides
 * each digit in a clue sentence by capitalizing the letters that spell it, and publishes the
 * joined clues as GameControl's ButtonLetter. Each button press plays its animation and sound and
 * appends its digit to a running entry. The chest opens once the entry contains the code anywhere
 * in it. It also opens after twenty presses while the puzzle is unsolved, and then the shared
 * cheat flag is set as well.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HouseWithButtons : MonoBehaviour {

    /// <summary>
    /// Only the count of four matters here. MakeRandomCode overwrites each entry, and Start builds
    /// exactly four clues from it.
    /// </summary>
    public ArrayList UnlockCombo = new ArrayList { 1, 2, 3, 4 };

    //clues regarding the passcode. First letter capitalized.
    string FirstClue = "we both wish to run away from here...";
    string SecondClue = "we are even forced to hide our valuables!";
    string ThirdClue = "where did all the fun go?";
    string FourthClue = "if only we had understood.";
    string ButtonClue = "hello";

    //current entered code
    string EnteredCode = string.Empty;

    //numbers as a string
    string UnlockComboString;

    //animator for chest opening
    private Animator anim;

    //number of times a player has tried to enter the code.
    private int attempts;

    //number of times to try before allowing a cheat
    private int cheat = 20;

    [SerializeField]
    public AudioSource ChestOpen, ButtonSound;

    //set of sounds made by the object.
    [SerializeField]
    public AudioSource[] Sounds;

    void Start () {
        // The code must exist before the clues are built from it.
        MakeRandomCode();
        FirstClue = ArrangeCapitalLetters((int)UnlockCombo[0], FirstClue);
        SecondClue = ArrangeCapitalLetters((int)UnlockCombo[1], SecondClue);
        ThirdClue = ArrangeCapitalLetters((int)UnlockCombo[2], ThirdClue);
        FourthClue = ArrangeCapitalLetters((int)UnlockCombo[3], FourthClue);

        ButtonClue = FirstClue + "\n\n" + SecondClue + "\n\n" + ThirdClue + "\n\n" + FourthClue;

        //assigns the button hint as a global string
        GameControl.control.ButtonLetter = ButtonClue;

        //animator for opening chest
        anim = GetComponent<Animator>();

        //finds the sounds
        Sounds = GetComponents<AudioSource>();
        // Assumes at least two AudioSources on this object, taken in component order: the first
        // for buttons, the second for the chest.
        ChestOpen = Sounds[1];
        ButtonSound = Sounds[0];
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Add the corresponding number to the code.
    /// </summary>
    public void ButtonPress(string CurrentCollider)
    {
        //calls the animator on the button to press
        GameObject.Find(CurrentCollider).GetComponent<Animator>().SetTrigger("Press");

        //plays the sound for a button
        ButtonSound.Play();

        //associates each button with the correct code
        if (CurrentCollider.Contains("One") == true)
            EnterCode(1);
        else if (CurrentCollider.Contains("Two") == true)
            EnterCode(2);
        else if (CurrentCollider.Contains("Three") == true)
            EnterCode(3);
        else if (CurrentCollider.Contains("Four") == true)
            EnterCode(4);
    }

    private void MakeRandomCode()
    {
        // Random.Range with ints excludes the upper bound, so each digit is 1 to 4.
        // UnlockComboString collects the digits in order, so 3,1,4,2 gives "3142". It starts null,
        // and concatenating null yields just the first digit.
        for (int x = 0; x < UnlockCombo.Count; x++)
        {
            UnlockCombo[x] = Random.Range(1, 5);
            UnlockComboString = UnlockComboString + UnlockCombo[x];
        }
    }

    /// <summary>
    /// Capitalizes the letters spelling the given number in the clue.
    /// </summary>
    public string ArrangeCapitalLetters(int i, string clue)
    {
        // Capitalizes the first remaining lowercase occurrence of each letter, in turn. Example:
        // digit 1 applied to "we both wish to run away from here..." gives "wE bOth wish to ruN
        // away from here...". For digit 3, the second search for 'e' finds the next lowercase e,
        // because the first one is already upper case.
        if (i == 1)
        {
            int replaceStartPoint = clue.IndexOf('o');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "O");
            replaceStartPoint = clue.IndexOf('n');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "N");
            replaceStartPoint = clue.IndexOf('e');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "E");
        }
        if (i == 2)
        {
            int replaceStartPoint = clue.IndexOf('t');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "T");
            replaceStartPoint = clue.IndexOf('w');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "W");
            replaceStartPoint = clue.IndexOf('o');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "O");

        }
        if (i == 3)
        {
            int replaceStartPoint = clue.IndexOf('t');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "T");
            replaceStartPoint = clue.IndexOf('h');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "H");
            replaceStartPoint = clue.IndexOf('r');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "R");
            replaceStartPoint = clue.IndexOf('e');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "E");
            replaceStartPoint = clue.IndexOf('e');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "E");
        }
        if (i == 4)
        {
            int replaceStartPoint = clue.IndexOf('f');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "F");
            replaceStartPoint = clue.IndexOf('o');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "O");
            replaceStartPoint = clue.IndexOf('u');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "U");
            replaceStartPoint = clue.IndexOf('r');
            clue = clue.Remove(replaceStartPoint, 1);
            clue = clue.Insert(replaceStartPoint, "R");
        }     
        return clue;
    }

    //checks entered code against unlock combo.
    private void EnterCode(int code)
    {
        // EnteredCode keeps every digit ever pressed, so the check is a substring match over the
        // whole history. With code "1314", the presses 1,1,3,1,4 give "11314" and open the chest,
        // with no reset needed between tries.
        EnteredCode = EnteredCode + code;
        attempts++;
        // The twenty-press fallback applies only while the puzzle is unsolved. Once solved,
        // presses reopen the chest only through a real code match.
        if (EnteredCode.Contains(UnlockComboString) == true || (attempts >= cheat && GameControl.control.PassCodeTwoCorrect == false))
        {
            // Reached through the fallback alone: records the cheat and shows the player's remark.
            if (EnteredCode.Contains(UnlockComboString) == false)
            {
                GameControl.control.PassCodeTwoCheat = true;
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().HeinrickMsg("It appears that I may have broken the lock mechanism.");
            }
            anim.SetBool("Open", true);
            ChestOpen.Play();
            GameControl.control.PassCodeTwoCorrect = true;
        }
    }
}
