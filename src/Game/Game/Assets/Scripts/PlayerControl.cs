/*
 * Drives the player character: joystick axes turn it, the step button or scripted step counts move
 * its CharacterController, and the name of the last trigger entered decides what the Use button
 * does (loading a building scene, opening chests and puzzles, showing letters or story lines).
 * Every message goes through the single PlayerTextBox, and ReturnTexttoDefault restores its layout
 * after letters, menus and warnings. Progress flags live on GameControl.control, which this
 * component both reads and writes. PersistText there decides whether leaving a trigger clears the
 * text. Death runs playerDead, then Pause to respawn, then Continue. Reading the defeated Wife's
 * letter starts WifeDead, a scripted ending that picks one of three routes and then loads
 * MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent(typeof(CharacterController))]
public class PlayerControl : MonoBehaviour {

	/// <summary>
	/// Filled in Start from every AudioSource on this object. Index 0 is the walk loop, 1 the run
	/// loop, 2 the sound played before a scene load, 3 the item and chest sound and 4 the church
	/// voice, so the object needs at least five sources.
	/// </summary>
	public AudioSource[] Sounds;

	/// <summary>
	/// Heading built from the joystick input; only its y Euler angle is used to turn the player.
	/// </summary>
	Quaternion TargetAngle;
	public AudioSource Walk, Run;
	/// <summary>
	/// moveSpeed is switched between 10 for walking or indoors and 15.5 for running outdoors by
	/// StepDown and TouchControl.
	/// </summary>
	public float rotationSpeed = 1000.0f, movemultiplier = 0.1f, stepTime = 0.3f, moveSpeed = 10;
	public Camera cam;
	/// <summary>
	/// CurrentCollider holds the name of the last trigger entered and is the key UseItem switches
	/// on. CurrentScene feeds Save and decides whether the scene counts as outdoors.
	/// </summary>
	private string CurrentCollider = string.Empty, CurrentScene = string.Empty;
	public bool Dead, UseButtonb;
	/// <summary>
	/// WifeDeader is set by WifeDeaderThanHell. End is set once by WifeDead and then blocks
	/// drowning, trigger handling and axis input. Menu is set by Pause and cleared by Continue.
	/// FinalLetter lets the Wife letter be shown only once.
	/// </summary>
	private bool WifeDeader, End, Menu, FinalLetter;
	/// <summary>
	/// Count of scripted steps still to take. Update turns one into a StepButton request each time
	/// timeLeft falls below 0.1, so setting it to 30 makes the character take 30 steps without
	/// input.
	/// </summary>
	public int Steps;
	/// <summary>
	/// Seconds left in the current step. Each step sets it to 0.4 and movement continues while it
	/// is positive. If it is still above 0.14 when the next step comes, meaning the tap came within
	/// about 0.26 s, the player runs.
	/// </summary>
	public float timeLeft;
	/// <summary>
	/// StepButton is a step request or a hold flag, depending on the control scheme. BossFight is
	/// set in Start once the lantern is complete. Indoors is true in any scene other than "sandbox"
	/// and prevents running.
	/// </summary>
	public bool StepButton, BossFight, Indoors;
	/// <summary>
	/// Despite the name, this is a unit direction on the ground plane built from the yaw, not a
	/// target position.
	/// </summary>
	public Vector3 destination;
	public CharacterController controller;
	private Button UseButton, LanternButton;
	private Text PlayerTextBox;
	private bool MovableCrate;
	Animator anim;
	/// <summary>
	/// Overwritten in Start with the position the scene begins at; Pause puts a dead player back
	/// here.
	/// </summary>
	private Vector3 respawnpos = new Vector3(160.0f,12.0f,270.0f);
	private bool Lamp;
	private Font ArialFont, LetterFont,InventoryFont;
    private Image pic;
    /// <summary>
    /// Alternates between 1 and 2 so the Animator "Step" value changes on every step (1, 2, 1,
    /// ...).
    /// </summary>
    private int Step = 1;
    /// <summary>
    /// True selects the press-and-hold scheme in Update, StepDown and StepButtonPress; false routes
    /// movement through TouchControl.
    /// </summary>
    private bool newControl = true;

	/// <summary>
	/// Every GameObject.Find name used here must exist in the scene, because GetComponent on a null
	/// result throws. GameControl.control must already exist.
	/// </summary>
	void Start () {
        Sounds = GetComponents<AudioSource>();
		cam = Camera.main;
		anim = GetComponent<Animator> ();
		destination = transform.position;
		controller = GetComponent<CharacterController> ();
		// Taken before any saved RespawnLocation moves the player, so a death respawns at the
		// scene's own starting point.
		respawnpos = this.transform.position;
        UseButton = GameObject.Find("UseButton").GetComponent<Button>();
        PlayerTextBox = GameObject.Find("PlayerText").GetComponent<Text>();
        LanternButton = GameObject.Find("LampButton").GetComponent<Button>();
        ArialFont = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf"); // built-in font
		LetterFont = Resources.Load("Handwritten_Nat29_Font") as Font;
		InventoryFont = Resources.Load("Deutsch") as Font;
        pic = GameObject.Find("DeadImage").GetComponent<Image>();

		//initialize Ui
		UseButton.enabled = false;
		// UI is hidden by scaling it to zero and shown by restoring Vector3.one; the same pattern
		// is used throughout this class.
		UseButton.transform.localScale = Vector3.zero;

		// Needs at least two AudioSources, otherwise indexing throws.
		Walk = Sounds [0];
		Run = Sounds [1];

    
		CurrentScene = SceneManager.GetActiveScene ().name;

		//checking for saves and checking if in graveyard
		if (CurrentScene == "sandbox") {
			//collecting respawn location
			if (GameControl.control.RespawnLocation != Vector3.zero) {
				// RespawnLocation is written by setRespawn when entering a building, so returning
				// outdoors puts the player just in front of that door. The half turn makes the
				// player face the other way.
				this.transform.position = GameControl.control.RespawnLocation;
				this.transform.Rotate (0.0f, -180.0f, 0.0f);
				ReturnTexttoDefault ();
			} else if (GameControl.control.NewGame) {
				// The intro image stays on screen with time frozen until NewGameSetup runs.
				GameObject.Find ("IntroImage").transform.localScale = new Vector3 (1, 1.01f, 1);
				Time.timeScale = 0f;
			}
			//checks if the lantern is upgraded and allows you to play
			if (GameControl.control.Lantern ()) {
				LanternButton.enabled = true;
				LanternButton.transform.localScale = Vector3.one;
				ReturnTexttoDefault ();
				BossFight = true;
				StartCoroutine(GraveYardMessage ());
			} else {
				ReturnTexttoDefault ();
			}
		} else {
			// Any scene other than "sandbox" is treated as an interior.
			Indoors = true;
		}

	}


    /// <summary>
    /// Called to dismiss the intro image. Restoring timeScale is required before IntroMessage
    /// starts, because WaitForSeconds uses scaled time and would never finish at timeScale 0.
    /// </summary>
    public void NewGameSetup()
    {
        //Changes the visiblity of the Image and pauses game until it is turned off
        GameObject.Find("IntroImage").transform.localScale = Vector3.zero;
        Time.timeScale = 1f;
		//Starts the coroutine to show a message
		StartCoroutine(IntroMessage());
    }

	/// <summary>
	/// Shows three lines at 4, 9 and 14 seconds and hides the box at 19 seconds. The box is
	/// re-enabled for each line because other code may disable it in between.
	/// </summary>
	IEnumerator IntroMessage ()
	{
        //Start Up
		yield return new WaitForSeconds (4);
		PlayerTextBox.text = "Where am I?";
		PlayerTextBox.enabled = true;

		yield return new WaitForSeconds (5);
		//Message is redefined, maybe there is a better way
		PlayerTextBox.text = "Why does the town look so desolate?";
		PlayerTextBox.enabled = true;

		yield return new WaitForSeconds (5);
		PlayerTextBox.text = "I have a terrible feeling.";
		PlayerTextBox.enabled = true;

		yield return new WaitForSeconds (5);
		PlayerTextBox.enabled = false;
	}

    //Turns an animation true until Button is clicked again
    public void LampState()
	{
		// Ignored while the pause menu is open. Each call flips Lamp, and the Animator, lantern
		// mesh, light and the light's collider follow the new value.
		if (!Menu) {
			Lamp = !Lamp;
			anim.SetBool ("Lamp", Lamp);
			if (Lamp) {
				GameObject.FindGameObjectWithTag ("Lantern").GetComponentInChildren<MeshRenderer> ().enabled = true;
				GameObject.FindGameObjectWithTag ("LanternLight").GetComponent<Light>().enabled = true;
				GameObject.FindGameObjectWithTag ("LanternLight").GetComponent<Light>().GetComponent<Collider> ().enabled = true;

			} else {
				GameObject.FindGameObjectWithTag ("Lantern").GetComponent<MeshRenderer> ().enabled = false;
				GameObject.FindGameObjectWithTag ("LanternLight").GetComponent<Light>().enabled = false;
				GameObject.FindGameObjectWithTag ("LanternLight").GetComponent<Light>().GetComponent<Collider> ().enabled = false;

			}
		}
	}

	/// <summary>
	/// Records a point 6 units back along world z from the current position. Start moves the player
	/// there when the outdoor scene loads again.
	/// </summary>
	void setRespawn()
	{
		//Sets the spawn location in the central house's entry way
		GameControl.control.RespawnLocation = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z-6);
	}

    //Start and Stop running animations, plays sound and changes speed if double press
	public void StepButtonPress()
	{
       
        //If the animation is playing, stop, otherwise begining moving
        if (newControl)
        {
            // In the hold scheme this is the release: it clears the move flag, returns the
            // animation to idle and stops whichever footstep loop is playing. In the other scheme
            // it queues a single step for TouchControl.
            StepButton = false;
            anim.SetInteger("Step", 0);
            if (Walk.isPlaying)
            {
                Walk.Stop();
            }
            else if (Run.isPlaying)
            {
                Run.Stop();
            }
        }
        else
        {
            StepButton = true;
        }
    }

	/// <summary>
	/// Press of the hold scheme. StepButton stays true, so Update moves the player every frame
	/// until StepButtonPress clears it. Outdoors it runs at 15.5 with the run loop; indoors it
	/// walks at 10 with the walk loop.
	/// </summary>
	public void StepDown()
	{
        
        if (newControl)
        {
            StepButton = true;
            anim.SetInteger("Step", 1);
            if (!Indoors)
            {
                moveSpeed = 15.5f;
                if (!Run.isPlaying)
                {
                    Run.Play();
                }
            }
            else
            {
                moveSpeed = 10;
                if (!Walk.isPlaying)
                {
                    Walk.Play();
                }
            }
        }
    }

    //Button to set up for Main menu, which saves the game
	public void MainMenu()
	{
		// Saves before leaving so the current progress and scene are stored.
		Save ();
		SceneManager.LoadScene ("MainMenu");
	}

    //Player dead when event changes Player was in menu when this was called?
	public void DeaderThanHell()
	{
		// Entry point for death, used by the drowning trigger; playerDead later opens the respawn
		// menu.
		StartCoroutine(playerDead ());
	}

	public void HeinrickMsg(string msg)
	{
		// Shows msg for five seconds through AlertMessage.
		StartCoroutine (AlertMessage(msg));
	}

	IEnumerator AlertMessage (string msg)
	{
            PlayerTextBox.text = msg;
        	PlayerTextBox.enabled = true;
       
        yield return new WaitForSeconds(5);
		// Hides the box only if no newer message has replaced this one in the meantime, so a later
		// line is not cut short.
		if (PlayerTextBox.text == msg) {
			PlayerTextBox.enabled = false;
		}
	}

    //Last full clue the player receives in the game.  Called once lantern is upgraded
    IEnumerator GraveYardMessage ()
	{
		// Sets PersistText so that leaving a trigger does not wipe these lines. The lines appear
		// at 5, 10 and 15 seconds and the box hides at 25 seconds.
		yield return new WaitForSeconds (5);
		GameControl.control.PersistText = true;
		PlayerTextBox.text = "I am begining to figure all of this out...";
		PlayerTextBox.enabled = true;
		yield return new WaitForSeconds (5);
		PlayerTextBox.text = "Maybe I can rid this town of it's issue once and for all.";
		PlayerTextBox.enabled = true;
		yield return new WaitForSeconds (5);
		PlayerTextBox.text = "I need to check the graveyard.";
		PlayerTextBox.enabled = true;
		yield return new WaitForSeconds (10);
		PlayerTextBox.enabled = false;
	}

    //Handles when a trigger hits the Player and Player Status in the event it drowns
	private void OnTriggerEnter(Collider collision)
	{
		// Only trigger colliders count, and nothing here runs after End is set. A "Drown" trigger
		// kills the player; "Spotlight" is ignored.
		if (collision.isTrigger)
        {
			if (collision.tag == "Drown" && !End) {
				DeaderThanHell ();
			} else if (!End && collision.name != "Spotlight") {
				//Do not touch the grave of death
				if (!GameControl.control.WifePresent && collision.name == "Grave" && BossFight) {
					HeinrickMsg ("My grave. I think I understand...");
					GameObject.Find ("Wife").GetComponent<WifeAI> ().ForcedEncounter ();
				} else if (!BossFight || collision.name != "Grave") {
                    UseButton.enabled = true;
					CurrentCollider = collision.name;
					// The Wife trigger shows the Use button only after she has been defeated.
					if (CurrentCollider != "Wife" || WifeDeader)
                    {
						UseButton.transform.localScale = Vector3.one;
					}
					UseButtonb = true;
				}
			}
		}
	}

	private void OnTriggerExit(Collider collision)
	{
		//Weird hack to disable and clear textbox.
		Debug.Log ("object untouched");
		// Leaving the first passcode chest closes its number puzzle, which UseItem opened.
		if (collision.name == "PassCodeOneChest")
        {
            NumberInput inputtext = GameObject.Find("InputText").GetComponent<NumberInput>();
            inputtext.OnPuzzleExit();
        }
		// After the Wife letter has been read, leaving any trigger starts the ending.
		// WifeLetterRead guards with End, so the ending starts only once.
		if (GameControl.control.WifeLetterRead) {
			WifeLetterRead ();
		}
        UseButton.enabled = false;
        UseButton.transform.localScale = Vector3.zero;
        
        // The text is reset unless a message has been marked persistent or the player is leaving
        // the Wife trigger.
        if (!GameControl.control.PersistText&&collision.name!="Wife")
        {
            ReturnTexttoDefault();
        }
	}

    //Saving Game Data and level choices
	private void Save(){
		// Stores the GameControl data string under "Game" and the current scene under "Scene";
		// PlayerPrefs.Save then writes them to storage.
		string point = GameControl.control.GetDataString ();
		if (PlayerPrefs.HasKey ("Game")) {
			PlayerPrefs.SetString ("Game", point);
		} else {
			PlayerPrefs.SetString ("Game", point);
		}
		if (PlayerPrefs.HasKey ("Scene")) {
			PlayerPrefs.SetString ("Scene", CurrentScene);
		} else {
			PlayerPrefs.SetString ("Scene", CurrentScene);
		}
		PlayerPrefs.Save ();
	}
    //When a player interacts with the scene, switch tag and use different cases
	public void UseItem()
	{
        // Dispatches on CurrentCollider. Each branch checks the GameControl flags so that items
        // are handed out only once.
        Debug.Log("Hello Im pressed");
        //Enter a building
        if (CurrentCollider != string.Empty && !Menu)
        {
            // These trigger names are also scene names that LoadScene uses directly; "sandbox" is
            // the outdoor scene.
            if (CurrentCollider == "sandbox" || CurrentCollider == "Rich" || CurrentCollider == "TradingPost" || CurrentCollider == "HeinrichHouse" || CurrentCollider == "HouseByChurch" || CurrentCollider == "LakeHouse" || CurrentCollider == "ButtonHouse")
            {
                GameControl.control.PersistText = false;
                // A respawn point is recorded only when entering a building from outdoors, not
                // when leaving a building back to "sandbox".
                if (CurrentCollider != "sandbox")
                {
                    setRespawn();
                }
                // Buildings can be entered only before the boss fight and before the Wife is
                // defeated. Otherwise a message is shown and made persistent.
                if (!WifeDeader && !BossFight)
                {
                    GameControl.control.NewGame = false;
                    PlayerTextBox.enabled = false;
                    if (Walk.isPlaying)
                    {
                        Walk.Stop();
                    }
                    else if (Run.isPlaying)
                    {
                        Run.Stop();
                    }
                    // Plays the door sound, shows DeadImage as a loading overlay, then saves the
                    // scene being left before the load.
                    Sounds[2].Play();
                    GameObject.Find("ExitText").GetComponent<Text>().text = "Loading...";
					GameObject.Find ("DeadImage").transform.localScale =Vector3.one;
                    Save();

                    //Loads the scene based on the key value which is set by a tag
                    SceneManager.LoadScene(CurrentCollider);
                }
                else if (WifeDeader)
                {
                    PlayerTextBox.text = "I have no business going indoors right now... I should check the monster's corpse.";
                    PlayerTextBox.enabled = true;
                    GameControl.control.PersistText = true;
                }
                else if (BossFight)
                {
                    PlayerTextBox.text = "I have no business going indoors right now... I should deal with town's threat.";
                    PlayerTextBox.enabled = true;
                    GameControl.control.PersistText = true;
                }
            }
            else if (CurrentCollider == "ChurchEntry")
            {
                // Before the late game the church always refuses entry with a red, larger line;
                // ReturnTexttoDefault later restores the white colour and size.
                if (!WifeDeader && !BossFight)
                {
                    PlayerTextBox.text = "GO AWAY YOU ABOMINATION! YOU WILL FIND NO ASYLUM HERE!";
                    PlayerTextBox.color = Color.red;
					PlayerTextBox.fontSize = 18;
                    Sounds[4].Play();
                    PlayerTextBox.enabled = true;
                }
                else if (WifeDeader)
                {
                    PlayerTextBox.text = "I have no business going indoors right now... I should check the monster's corpse.";
                    PlayerTextBox.enabled = true;
                    GameControl.control.PersistText = true;
                }
                else if (BossFight)
                {
                    PlayerTextBox.text = "I have no business going indoors right now... I should deal with town's threat.";
                    PlayerTextBox.enabled = true;
                    GameControl.control.PersistText = true;
                }
            }
            else if (CurrentCollider == "Shelves")
            {
                PlayerTextBox.text = "It looks like someone thought it appropriate to take away with all my inventory.";
                PlayerTextBox.enabled = true;
            }
            else if (CurrentCollider == "ExitPath")
            {
                // ExitPath always refuses; after the Wife is defeated it shows the same persistent
                // hint as the buildings.
                if (!WifeDeader)
                {
                    PlayerTextBox.text = "I came here to investigate. I have no reason to leave.";
                    PlayerTextBox.enabled = true;
                }
                else
                {
                    PlayerTextBox.text = "I have no business going indoors right now... I should check the monster's corpse.";
                    PlayerTextBox.enabled = true;
                    GameControl.control.PersistText = true;
                }
            }
            //Chests Handling checking if Key is unlock for the specific chest and if it's open or not
            else if (CurrentCollider == "PassCodeOneChest")
            {
                // Opens the number puzzle; OnTriggerExit closes it when the player walks away.
                NumberInput inputtext = GameObject.Find("InputText").GetComponent<NumberInput>();
                inputtext.OnPuzzleEnter();
            }
            else if (CurrentCollider == "PassCodeTwoChest")
            {
                // Flint is handed out once PassCodeTwoCorrect is set. The message is chosen after
                // setting Flint, so Lantern() already includes this item when it decides between
                // the two texts.
                if (!GameControl.control.Flint && GameControl.control.PassCodeTwoCorrect)
                {
                    GameControl.control.Flint = true;
                    if (GameControl.control.Lantern())
                    {
                        PlayerTextBox.text = "I found some flint! With the addition of this I can light my lantern... I will wait until I am outside to use it.";
                    }
                    else
                    {
                        PlayerTextBox.text = "I Found some flint. This should be useful to light a lantern.";
                    }
                    PlayerTextBox.enabled = true;
                }
                else if (!GameControl.control.PassCodeTwoCorrect)
                {
                    PlayerTextBox.text = "This chest appears locked with a strange contraption.";
                    PlayerTextBox.enabled = true;
                }
                else
                {
                    PlayerTextBox.text = "This chest is empty.";
                    PlayerTextBox.enabled = true;
                }
            }
            else if (CurrentCollider == "PassCodeThreeChest")
            {
                // Same pattern as the second chest, but for the Wick and PassCodeThreeCorrect.
                if (!GameControl.control.Wick && GameControl.control.PassCodeThreeCorrect)
                {
                    GameControl.control.Wick = true;
                    if (GameControl.control.Lantern())
                    {
                        PlayerTextBox.text = "I found a wick! With the addition of this I have a fully functioning lantern... I will wait until I am outside to use it.";
                    }
                    else
                    {
                        PlayerTextBox.text = "I Found a wick. This should work perfectly for an old lantern.";
                    }
                    PlayerTextBox.enabled = true;
                }
                else if (!GameControl.control.PassCodeThreeCorrect)
                {
                    PlayerTextBox.text = "This chest appears locked with a strange contraption.";
                    PlayerTextBox.enabled = true;
                }
                else
                {
                    PlayerTextBox.text = "This chest is empty.";
                    PlayerTextBox.enabled = true;
                }
            }
            else if (CurrentCollider == "HeinrichChest")
            {
                // Gives the Key once and plays the chest's "Open" animation; later uses report it
                // empty.
                if (!GameControl.control.Key)
                {
                    GameObject.Find("HeinrichChest").GetComponent<Animator>().SetBool("Open", true);
                    Sounds[3].Play();
                    PlayerTextBox.text = "I Found a Key! This might open the chest at my store...";
                    PlayerTextBox.enabled = true;
                    GameControl.control.Key = true;
                }
                else
                {
                    PlayerTextBox.text = "This chest is empty.";
                    PlayerTextBox.enabled = true;
                }
            }
            else if (CurrentCollider == "TradingPostChest")
            {
                // Needs the Key from the other chest. It hands out EmptyLantern once, and the
                // message again checks Lantern() after the item is added.
                if (GameControl.control.Key && !GameControl.control.EmptyLantern)
                {
                    GameObject.Find("TradingPostChest").GetComponent<Animator>().SetBool("Open", true);
                    Sounds[3].Play();
                    GameControl.control.EmptyLantern = true;
                    if (GameControl.control.Lantern())
                    {
                        PlayerTextBox.text = "I found an empty lantern! With the addition of this I have a fully functioning lantern... I will wait until I am outside to use it.";
                    }
                    else
                    {
                        PlayerTextBox.text = "The Key worked...\nI Found my old lantern!.. Its missing a wick, some fuel and something to light it with.";
                    }
                    PlayerTextBox.enabled = true;
                }
                else if (!GameControl.control.EmptyLantern)
                {
                    PlayerTextBox.text = "It seems this chest requires a key to open.";
                    PlayerTextBox.enabled = true;
                }
                else
                {
                    PlayerTextBox.text = "This chest is empty.";
                    PlayerTextBox.enabled = true;
                }
            }
            else if (CurrentCollider == "MovableCrate")
            {
                // Works once: it shifts the crate 3 units along its own right axis, swaps which
                // collider is active so LetterSecret becomes usable, and sets Explorer, which
                // WifeDead uses to choose the ending.
                if (!MovableCrate)
                {
                    Sounds[3].Play();
                    GameObject.Find("MovableCrate").transform.Translate(Vector3.right * 3);

                    GameObject.Find("MovableCrate").GetComponent<BoxCollider>().enabled = false;
                    GameObject.Find("LetterSecret").GetComponent<BoxCollider>().enabled = true;

                    GameControl.control.Explorer = true;

                    MovableCrate = true;
                }

            }
            //Important Items or Text Handling
            else if (CurrentCollider == "MusicBox")
            {
                //play song and will open puzzle if found
                GameObject.Find("Piano").GetComponent<PianoController>().PlayTune();
                // The tune comes from PianoController; the music box itself holds no state here.
                PlayerTextBox.text = "What an interesting tune...";
                PlayerTextBox.enabled = true;
            }
            else if (CurrentCollider == "Piano")
            {
                //Call a Passcode Puzzle if not solved
                if (!GameControl.control.PassCodeThreeCorrect)
                {
                    // The piano puzzle opens only until PassCodeThreeCorrect is set.
                    GameObject.Find("Piano").GetComponent<PianoController>().OnPuzzleEnter();
                }
                else
                {
                    PlayerTextBox.text = "Nothing left of interest here...";
                    PlayerTextBox.enabled = true;
                }
            }
            else if (CurrentCollider == "Wife")
            {
                //display letter if undead.
                if (WifeDeader && !FinalLetter)
                {
                    //Change textbox properities and send a message to the GameControl
                    PlayerTextBox.font = LetterFont;
					PlayerTextBox.fontSize = 24;
                    PlayerTextBox.alignment = TextAnchor.MiddleLeft;
                    // Letter layout: handwritten font, left aligned, with the box pushed forward
                    // over a half-width, translucent DeadImage backdrop.
                    PlayerTextBox.transform.localPosition = Vector3.back*2;
                    pic.canvasRenderer.SetAlpha(0.6f);
                    GameObject.Find("DeadImage").transform.localScale = new Vector3(0.5f, 1f, 1);
                    GameObject.Find("ExitText").GetComponent<Text>().text = string.Empty;
                    PlayerTextBox.text = GameControl.control.WifeLetter;
                    PlayerTextBox.enabled = true;
                    GameControl.control.WifeLetterRead = true;

                    //Makes the letter persist even when moving
                    GameControl.control.PersistText = true;
                    Sounds[3].Play();

                    FinalLetter = true;
                }
            }
            else if (CurrentCollider == "Grave")
            {
                //text before the lantern is complete
                if (!GameControl.control.Lantern())
                {
                    // Gives this line only while the lantern is incomplete; after that the Grave
                    // is handled in OnTriggerEnter.
                    PlayerTextBox.text = "Why on earth is my name on this tombstone?!!!";
                    PlayerTextBox.enabled = true;
                }
            }
            //Letters are mostly the same code.
            else if (CurrentCollider[0] == 'L')
            {
                //Change textbox properities and send a message to the GameControl
                PlayerTextBox.font = LetterFont;
				PlayerTextBox.fontSize = 24;
                PlayerTextBox.transform.localPosition = Vector3.back * 2;
                PlayerTextBox.alignment = TextAnchor.MiddleLeft;
                pic.canvasRenderer.SetAlpha(0.6f);
                GameObject.Find("DeadImage").transform.localScale = new Vector3(0.5f, 1f, 1);
                GameObject.Find("ExitText").GetComponent<Text>().text = string.Empty;
                if (CurrentCollider == "LetterRich")
                {
                    PlayerTextBox.text = GameControl.control.RichLetter;
                    PlayerTextBox.enabled = true;
                }
                else if (CurrentCollider == "LetterButton")
                {
                    PlayerTextBox.text = GameControl.control.ButtonLetter;
                    PlayerTextBox.enabled = true;
                }
                else if (CurrentCollider == "LetterLakeHouse")
                {
                    PlayerTextBox.text = GameControl.control.LakeHouseLetter;
                    PlayerTextBox.enabled = true;
                }
                else if (CurrentCollider == "LetterHeinRich")
                {
                    PlayerTextBox.text = GameControl.control.HeinRichLetter;
                    PlayerTextBox.enabled = true;
                }
                else if (CurrentCollider == "LetterTradingPost")
                {
                    PlayerTextBox.text = GameControl.control.TradingPostLetter;
                    PlayerTextBox.enabled = true;
                }
                else if (CurrentCollider == "LetterHouseByChurch")
                {
                    PlayerTextBox.text = GameControl.control.HouseByChurchLetter;
                    PlayerTextBox.enabled = true;
                }
                else if (CurrentCollider == "LetterSecret")
                {
                    PlayerTextBox.text = GameControl.control.SecretLetter;
                    PlayerTextBox.enabled = true;


                }
            }
            //Flip on and off string start with F
            else if (CurrentCollider[0] == 'F')
            {
                // Any trigger whose name starts with 'F' fires the "Flip" trigger on the Animator
                // of the object with that same name.
                Sounds[3].Play();
                GameObject.Find(CurrentCollider).GetComponent<Animator>().SetTrigger("Flip");
            }
            //Buttons for test needing timing.
            else if (CurrentCollider[0] == 'B')
            {
                // Names starting with 'B' are forwarded as button presses to HouseWithButtons on
                // the second passcode chest; "ButtonHouse" is caught earlier by the building
                // check.
                GameObject.Find("PassCodeTwoChest").GetComponent<HouseWithButtons>().ButtonPress(CurrentCollider);
            }
        }
	}

	public void WifeDeaderThanHell()
	{
		//Puts out the Lantern as a prompt to the final puzzle.
		GameObject.Find ("LampButton").GetComponent<Button> ().transform.localScale = Vector3.zero;
		GameObject.FindGameObjectWithTag ("Lantern").GetComponent<MeshRenderer> ().enabled = false;
		GameObject.FindGameObjectWithTag ("LanternLight").GetComponent<Light>().enabled = false;
		GameObject.FindGameObjectWithTag ("LanternLight").GetComponent<Light>().GetComponent<Collider> ().enabled = false;
		anim.SetBool ("Lamp", false);
		PlayerTextBox.text = "I think it is dead... is that a piece of parchment underneath it?";
		PlayerTextBox.enabled = true;
		GameControl.control.PersistText = true;
		WifeDeader = true;
	}

    //Hide message
	public void Hide()
	{
		// Red warning text; ReturnTexttoDefault restores the normal colour and size.
		PlayerTextBox.text = "RUN INSIDE";
		PlayerTextBox.color = Color.red;
		PlayerTextBox.fontSize = 22;
		PlayerTextBox.enabled = true;
	}

    //Send out a message to show letter read
	private void WifeLetterRead(){
		// End guards against starting the ending coroutine twice.
		if (!End) {
			StartCoroutine (WifeDead ());
		}
	}

	public IEnumerator WifeDead()
	{
		// End is set first so that triggers, axes and a second start are locked out at once. The
		// on-screen controls are then hidden.
		End = true;
		GameObject.Find ("MobileJoystick").GetComponent<Joystick> ().transform.localScale = Vector3.zero;
		GameObject.Find ("StepButton").GetComponent<Button> ().transform.localScale = Vector3.zero;
		GameObject.Find ("LampButton").GetComponent<Button> ().transform.localScale = Vector3.zero;
		GameObject.Find ("MenuButton").GetComponent<Button> ().transform.localScale = Vector3.zero;
		GameObject.Find ("UseButton").GetComponent<Button> ().transform.localScale = Vector3.zero;
		GameObject.Find ("ExitText").GetComponent<Text>().text = string.Empty;
		ReturnTexttoDefault ();
		yield return new WaitForSeconds (2);
		PlayerTextBox.text = "Gretchen.. How could she trade her life for mine?";
		PlayerTextBox.enabled = true;
		yield return new WaitForSeconds (5);
		PlayerTextBox.enabled = false;
		pic.canvasRenderer.SetAlpha(0f);
		GameObject.Find ("DeadImage").transform.localScale = Vector3.one;
		// Fades the overlay to full over 5 seconds, ignoring timeScale.
		pic.CrossFadeAlpha (1, 5, true);
		yield return new WaitForSeconds (5);

		//Cheat code for when the player reveals the poison earlier and goes on to find the five letters
		//while they have the lamp upgrade.  Otherwise begin timing sequence and animation play.
		int cheatnum = GameControl.control.Cheat ();
		if (cheatnum == 0 && GameControl.control.Explorer)
        {
			Transform Target = GameObject.Find ("HeinrichHouse").GetComponent<Transform> ();
			transform.localPosition = new Vector3 (435f, 13f, 177f);
			yield return new WaitForSeconds (1);
			transform.LookAt (Target.position);
			pic.canvasRenderer.SetAlpha(0f);
			yield return new WaitForSeconds (1);

			PlayerTextBox.text = "They all think I am an abomination,";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (5);
			// Update feeds these steps through TouchControl because End is set. Each step fires
			// when timeLeft drops below 0.1, which is under 0.14, so the player walks at speed 10
			// with a new step about every 0.3 s.
			Steps = 61;

			PlayerTextBox.text = "but my dearest will not die in vain.";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (.1f);
			transform.LookAt (Target.position);
			yield return new WaitForSeconds (5);

			PlayerTextBox.text = "Her sacrifice will be made known,";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (5);

            PlayerTextBox.text = "even if it kills me.";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (5);

			PlayerTextBox.enabled = false;

		} else if ((GameControl.control.Explorer && cheatnum < 2) || cheatnum == 0 ) {
			Transform Target = GameObject.Find ("ExitPath").GetComponent<Transform> ();
			transform.position = new Vector3 (462f, 13f, 111f);
			yield return new WaitForSeconds (1);
			transform.LookAt (Target.position);
			yield return new WaitForSeconds (.1f);
			pic.canvasRenderer.SetAlpha(0f);
			yield return new WaitForSeconds (1);

			PlayerTextBox.text = "What remains here?";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (4);

			PlayerTextBox.text = "Rather than join my beloved,";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (4);

			PlayerTextBox.text = "I think I shall make my way out of this wretched place.";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (5);

			PlayerTextBox.text = "Afterall,";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (3);

			PlayerTextBox.text = "It seems only hell awaits for me here.";
			PlayerTextBox.enabled = true;
			Steps = 30;
			yield return new WaitForSeconds (3);

			PlayerTextBox.enabled = false;

			(cam.GetComponent("GameCamera") as GameCamera).StopMoving ();
			yield return new WaitForSeconds (5);

		} else {
			Transform Target = GameObject.Find ("Lake").GetComponent<Transform> ();
			transform.position = new Vector3 (207f, 13f, 281f);
			yield return new WaitForSeconds (1);
			transform.LookAt (Target.position);
			pic.canvasRenderer.SetAlpha(0f);
			yield return new WaitForSeconds (1);

			PlayerTextBox.text = "My eyes deceive me.";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (5);

			PlayerTextBox.text = "She cannot be gone.";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (5);

			PlayerTextBox.text = "Hell is a life without my beloved.";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (5);

			PlayerTextBox.text = "I am sorry Gretchen.";
			PlayerTextBox.enabled = true;
			yield return new WaitForSeconds (5);

			PlayerTextBox.enabled = false;
			Steps = 25;
			yield return new WaitForSeconds (6);
			// After the walk the player collapses; Steps = 0 drops any steps still pending.
			anim.SetInteger ("Step", 0);
			anim.SetBool ("Dead", true);
			(cam.GetComponent("GameCamera") as GameCamera).StopMoving ();
			Steps = 0;
			yield return new WaitForSeconds (5);
		}

		// Every route ends the same way: a 5 second fade to the overlay, then 10 seconds more
		// before MainMenu loads.
		pic.canvasRenderer.SetAlpha(0f);
		GameObject.Find ("DeadImage").transform.localScale = Vector3.one;
		pic.CrossFadeAlpha (1, 5, true);

		yield return new WaitForSeconds (5);
		yield return new WaitForSeconds (5);
		// Cleared so that OnTriggerExit no longer calls WifeLetterRead.
		GameControl.control.WifeLetterRead = false;
		SceneManager.LoadScene ("MainMenu");
	}


	//Handles movement with normal corrected or touchscreen controls.  Also decides when animation and audioclips are played
	void TouchControl ()
	{

		// After End the axes stay zero, so only scripted steps move the player.
		float h = 0.0f, v = 0.0f;
		if (!End) {
			h = CrossPlatformInputManager.GetAxis ("Horizontal");
			v = CrossPlatformInputManager.GetAxis ("Vertical");
		}
        
        // Turning needs both axes non-zero, so pure horizontal or vertical input does not turn.
        // MoveTowardsAngle caps the turn at 30 degrees per frame: from yaw 0 toward input (1,1),
        // which is 45 degrees, the player is at 30 after one frame and 45 after the next.
        if (h!= 0.0f&&v!=0.0f && !Dead) {
			Vector3 Direction = new Vector3 (h, 0.0f, v);
			//More classic style movement
			TargetAngle = Quaternion.LookRotation (Direction);
			transform.eulerAngles = Vector3.up * Mathf.MoveTowardsAngle (transform.eulerAngles.y, TargetAngle.eulerAngles.y, 30.0f);
		}
		//anytime they hit a button press the count up and if time is within a reasonable range start to rapidly move across the map.
		if (StepButton || Input.GetKeyDown ("space") && !Dead) {
			StepButton = false;
			// Forward direction from the yaw: yaw 0 gives (0,0,1) and yaw 90 gives (1,0,0).
			destination = new Vector3 (
				Mathf.Sin (Mathf.Deg2Rad * this.transform.eulerAngles.y), 
				0f, 
				Mathf.Cos (Mathf.Deg2Rad * this.transform.eulerAngles.y)
			);
			// A step taken while more than 0.14 s of the last one remains, and only outdoors,
			// switches to running at 15.5 and swaps the walk loop for the run loop.
			if (timeLeft > 0.14 && !Indoors) {
				moveSpeed = 15.5f;
				if (Walk.isPlaying) {
					Walk.Stop ();
				} else if (!Run.isPlaying) {
					Run.Play ();
				}
			} else {
				moveSpeed = 10.0f;
				if (Run.isPlaying) {
					Run.Stop ();
				} else if (!Walk.isPlaying) {
					Walk.Play ();
				}
			}
			timeLeft = .4f;
			if (Step != 1) {
				Step = 1;
			} else {
				Step = 2;
			}
			anim.SetInteger ("Step", Step);
		}
		// The player moves only while timeLeft is positive. Footsteps stop once it passes -0.2,
		// which is 0.6 s after the last step, so shorter gaps keep the loop playing.
		timeLeft -= Time.deltaTime;
		if (timeLeft > 0) {
			controller.Move (destination * Time.deltaTime * moveSpeed);
		} else if (timeLeft < -0.2f) {
			if (Walk.isPlaying) {
				Walk.Stop ();
			} else if (Run.isPlaying) {
				Run.Stop ();
			}
		}
	}

	public void UseItemButton()
	{
		// Sets the flag from the on-screen button.
		UseButtonb = true;
	}

	void Update () {
		// Nothing moves while dead or in the menu, which also pauses scripted steps.
		if (!Dead && !Menu) {
			// Converts pending scripted steps into step requests near the end of each step's 0.4 s
			// window.
			if (Steps > 0 && timeLeft<.1f) {
				StepButton = true;
				Steps -= 1;
			}
           
            //simple way to rewrite a control scheme
            if (!newControl||End)
            {
                // TouchControl is used for the tap scheme and always after End, so the ending's
                // scripted steps work whatever scheme is set.
                TouchControl();
            }
			else
            {
				float h = 0.0f, v = 0.0f;
				if (!End) {
					h = CrossPlatformInputManager.GetAxis ("Horizontal");
					v = CrossPlatformInputManager.GetAxis ("Vertical");
				}
               
                // Same turning rule as TouchControl: both axes must be non-zero and the turn is
                // capped at 30 degrees per frame.
                if (h != 0.0f && v != 0.0f && !Dead)
                {
                    Vector3 Direction = new Vector3(h,0.0f,v);
                    //More classic style movement
                    TargetAngle = Quaternion.LookRotation(Direction);
                    transform.eulerAngles =Vector3.up*Mathf.MoveTowardsAngle(transform.eulerAngles.y, TargetAngle.eulerAngles.y, 30.0f);
                }
                if (StepButton)
                {
                    // The hold scheme moves every frame StepButton is set; speed and sound were
                    // already chosen by StepDown.
                    destination = new Vector3(
                        Mathf.Sin(Mathf.Deg2Rad * this.transform.eulerAngles.y),
                        0f,
                        Mathf.Cos(Mathf.Deg2Rad * this.transform.eulerAngles.y)
                    );
                    controller.Move(destination * Time.deltaTime * moveSpeed);
                
                }

                //Moving character, this is to show left and right turning. Basically left or right when button pressed down, speed up with quick tap or button hold.
            }
          
		}
	}


	public IEnumerator playerDead()
	{
		// Dead stops Update and input at once. After the death animation has played for 5 seconds,
		// Pause opens the respawn menu.
		Dead = true;
		if (Walk.isPlaying) {
			Walk.Stop ();
		} else if (Run.isPlaying) {
			Run.Stop ();
		}
		anim.SetInteger ("Step", 0);
		anim.SetBool ("Dead", true);
		yield return new WaitForSeconds (5);
		Pause ();
	}

	//Basic save menu, also used when the player dies.
	public void Pause()
	{
		// Opening the menu sets Menu, which blocks Update, UseItem and LampState until Continue.
		GameObject.Find ("Save").GetComponent<Component> ().transform.localScale = Vector3.one;
		Menu = true;
		if (Walk.isPlaying) {
			Walk.Stop ();
		} else if (Run.isPlaying) {
			Run.Stop ();
		}
		// A dead player is sent back to respawnpos facing HeinrichHouse, with the lantern off and
		// the "You Are Dead" overlay shown. timeScale is left alone in this case.
		if (Dead) {

			GameObject.FindGameObjectWithTag ("LanternLight").GetComponent<Light> ().enabled = false;
			GameObject.FindGameObjectWithTag ("LanternLight").GetComponent<Light>().GetComponent<Collider> ().enabled = false;
			GameObject.FindGameObjectWithTag ("Lantern").GetComponent<MeshRenderer> ().enabled = false;
			anim.SetBool ("Dead", false);
			anim.SetBool ("Lamp", false);
			Lamp = false;

			//Spawning and pathing in hope for a scripted event
			this.transform.position = respawnpos;
			Transform Target = GameObject.Find ("HeinrichHouse").GetComponent<Transform> ();
			this.transform.LookAt (Target.position);
			PlayerTextBox.enabled = false;
			GameObject.Find ("ExitText").GetComponent<Text> ().text = "You Are Dead";
			GameObject.Find ("DeadImage").transform.localScale = Vector3.one;
        }
        else
        {
            // A normal pause freezes time and shows the inventory text over a narrower,
            // translucent backdrop.
            Time.timeScale = 0;
            ReturnTexttoDefault();
            pic.canvasRenderer.SetAlpha(0.4f);
            GameObject.Find("DeadImage").transform.localScale = new Vector3(0.4f, 1f, 1f);
            GameObject.Find("ExitText").GetComponent<Text>().text = string.Empty;
            PlayerTextBox.text = GameControl.control.Inventory();
			PlayerTextBox.font = InventoryFont;
			PlayerTextBox.fontSize = 18;
            PlayerTextBox.enabled = true;
           
        }
	}
	public void Continue()
	{
        

		// Continue hides the menu, restores time and the text layout, and clears Menu.
		GameObject.Find ("Save").GetComponent<Component> ().transform.localScale = Vector3.zero;
		Time.timeScale = 1f;
        ReturnTexttoDefault();
		Menu = false;
		if (Dead) {

			GameObject.FindGameObjectWithTag ("LanternLight").GetComponent<Light> ().enabled = false;
			GameObject.FindGameObjectWithTag ("LanternLight").GetComponent<Light>().GetComponent<Collider> ().enabled = false;
			GameObject.FindGameObjectWithTag ("Lantern").GetComponent<MeshRenderer> ().enabled = false;
			// After a death it hides the overlay and either brings the Wife back or, once the
			// lantern is complete, replays the graveyard hint. Dead is cleared last.
			GameObject.Find ("DeadImage").transform.localScale = Vector3.zero;
			//Brings the wife back, or repeats the graveyard clue once the lantern is complete
			if (!GameControl.control.Lantern()) {
				GameObject.Find ("Wife").GetComponent<WifeAI> ().WifePresent ();
			} else {
				StartCoroutine(GraveYardMessage ());
			}

			Dead = false;

        }
	}

	//Resets the text box and overlay to their default settings
	private void ReturnTexttoDefault()
	{
		// Back to the normal layout: Arial at size 16, white, centred at the top, no offset, with
		// DeadImage hidden and the box off.
		PlayerTextBox.font = ArialFont;
		PlayerTextBox.fontSize = 16;
		pic.canvasRenderer.SetAlpha(1f);
		PlayerTextBox.color = Color.white;
		PlayerTextBox.transform.localPosition = Vector3.zero;
		PlayerTextBox.alignment = TextAnchor.UpperCenter;
		GameObject.Find("DeadImage").transform.localScale = Vector3.zero;
		PlayerTextBox.enabled = false;
	}

    public void WifeKillHint ()
	{
		// Shows the two-line lantern hint through Closer.
		StartCoroutine (Closer ());
	}

	public IEnumerator Closer()
	{
		// PersistText keeps the hint visible while the player moves between triggers.
		GameControl.control.PersistText = true;
		PlayerTextBox.text = "She is disapearing before my lantern is close enough to deal damage.";
		PlayerTextBox.enabled = true;
		yield return new WaitForSeconds (5);

		PlayerTextBox.text = "I might need to wait until she is close to use the lantern.";
		PlayerTextBox.enabled = true;
		yield return new WaitForSeconds (5);

		// Hides the box only if the second line is still the one on screen, so a newer message is
		// not cut off.
		if (PlayerTextBox.text == "I might need to wait until she is close to use the lantern.") {
			PlayerTextBox.enabled = false;
		}

	}
}
