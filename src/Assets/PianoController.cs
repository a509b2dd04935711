using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PianoController : MonoBehaviour {

    //set of notes for the puzzle game
    public AudioSource[] Notes;

    //set of numbers to play
    public ArrayList NoteCombo = new ArrayList { 1,2,3,4,1 };

    //animator for chest opening
    private Animator ChestAnim;

    //animator for music Box
    private Animator MusicBoxAnim;

    //Started play coroutine?
    private bool Playing;

    //note keys
    private Button Keys;

    //string of numbers to enter
    public string NoteUnlockstring = string.Empty;
    //string of what the player has entered
    public string EnteredNotes = string.Empty;
    //number of times a player has tried to enter the code.
    private int attempts = 0;
    //number of times to try for a cheat chest opening
    private int cheat = 29;

    // Use this for initialization
    void Start () {
        // Notes 0-3 are the keys and Notes[4] is the chest sound, so at least five AudioSources
        // are needed in that order.
        Notes = GetComponents<AudioSource>();
        MakeRandomCode();
        ChestAnim = GameObject.Find("PassCodeThreeChest").GetComponent<Animator>();
        MusicBoxAnim = GameObject.Find("MusicBox").GetComponent<Animator>();
        // Keys holds only the NoteButtonA button; showing and hiding scales that object.
        Keys = GameObject.Find("NoteButtonA").GetComponent<Button>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// play the music box.
    /// </summary>
    public void PlayTune()
    {
        MusicBoxAnim.SetTrigger("PlayTune");
        // The trigger fires on every call, but only one tune coroutine runs at a time.
        if (Playing == false)
            StartCoroutine(PlayUnlockTune());
    }

    /// <summary>
    /// Coroutine to loop through the playing tune for the correct amount of time.
    /// </summary>
    private IEnumerator PlayUnlockTune()
    {
        Playing = true;
        
        for (int x = 0; x < NoteCombo.Count; x++)
        {
            Notes[(int)NoteCombo[x]].Play();
            // Waits for each clip's full length so the notes play one after another.
            yield return new WaitForSeconds(Notes[(int)NoteCombo[x]].clip.length);
        }

        //calls music box animation to stop playing.
        MusicBoxAnim.SetTrigger("StopTune");

        Playing = false;
    }

    /// <summary>
    /// Called when the player goes within range of the chest.
    /// </summary>
    public void OnPuzzleEnter()
    {
        Keys.enabled = true;
        Keys.transform.localScale = Vector3.one;
    }

    //When the player exits the piano.
    private void OnTriggerExit(Collider collision)
    {
        // Hides and disables the keys whenever any collider leaves this trigger.
        Keys.enabled = false;
        Keys.transform.localScale = Vector3.zero;
    }

    //makes a random code between 0 - 3
    private void MakeRandomCode()
    {
        for (int x = 0; x < NoteCombo.Count; x++)
        {
            // Values 0-3 index Notes and match the numbers the note buttons enter; for example,
            // "20313".
            NoteCombo[x] = Random.Range(0, 4);
            NoteUnlockstring = NoteUnlockstring + NoteCombo[x];
        }
    }

    /// <summary>
    /// Called after the player hits the notes.
    /// </summary>
    private void EnterCode(int code)
    {
        EnteredNotes = EnteredNotes + code;
        attempts++;
        // Entered notes accumulate, so the tune counts wherever it appears. After 29 notes the
        // chest opens regardless, unless it is already solved.
        if (EnteredNotes.Contains(NoteUnlockstring) == true || (attempts >= cheat && GameControl.control.PassCodeThreeCorrect == false))
        {
            if (EnteredNotes.Contains(NoteUnlockstring) == false)
            {
                GameControl.control.PassCodeThreeCheat = true;
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().HeinrickMsg("It appears that I may have broken the lock mechanism.");
            }
            ChestAnim.SetBool("Open", true);
            Notes[4].Play();
            GameControl.control.PassCodeThreeCorrect = true;
            Keys.enabled = false;
            Keys.transform.localScale = Vector3.zero;
        }
    }

    ///<sumamry>
    /// Called when player click a note.
    /// Note 1
    /// </sumamry>
    public void PlayNote1()
    {
        Notes[0].Play();
        EnterCode(0);
    }

    ///<sumamry>
    /// Called when player click a note.
    /// Note 2
    /// </sumamry>
    public void PlayNote2()
    {
        Notes[1].Play();
        EnterCode(1);
    }

    ///<sumamry>
    /// Called when player click a note.
    /// Note 3
    /// </sumamry>
    public void PlayNote3()
    {
        Notes[2].Play();
        EnterCode(2);
    }

    ///<sumamry>
    /// Called when player click a note.
    /// Note 4
    /// </sumamry>
    public void PlayNote4()
    {
        Notes[3].Play();
        EnterCode(3);
    }
}
