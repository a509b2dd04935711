/*
 * Handles the main menu buttons: new game, continue, save, credits and quit. Game progress lives
 * in PlayerPrefs as a "Game" digit string, written from GameControl.GetDataString and decoded here
 * flag by flag onto GameControl.control. A "Scene" key holds the scene to resume in. Both start
 * paths reset time, show the loading text and an overlay image, then load a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    //text at bottom of screen that says loading.
    private Text Load;

    private AudioSource Music;

    private Text PlayerTextBox;

    void Start () {
        Load = GameObject.Find("Loading").GetComponent<Text>();
        Music = GetComponent<AudioSource>();
        Music.Play();
        PlayerTextBox = GameObject.Find("PlayerText").GetComponent<Text>();
    }
	
	void Update () {

    }

	public void NewGame()
    {
        // Clears every stored key, including "Game" and "Scene", so a later ContinueGame falls
        // back to the defaults.
        PlayerPrefs.DeleteAll();

        // Decoded by the same positions GetDataString writes. Any character other than '0' reads
        // as true, and here only index 6, NewGame, is set.
        string SaveString = "00000010000000";

        GameControl.control.EmptyLantern = (SaveString[0] == '0') ? false : true;
        GameControl.control.Wick = (SaveString[1] == '0') ? false : true;
        GameControl.control.Fuel = (SaveString[2] == '0') ? false : true;
        GameControl.control.Flint = (SaveString[3] == '0') ? false : true;
        GameControl.control.Key = (SaveString[4] == '0') ? false : true;
        GameControl.control.Explorer = (SaveString[5] == '0') ? false : true;
        GameControl.control.NewGame = (SaveString[6] == '0') ? false : true;

        GameControl.control.PassCodeOneCorrect = (SaveString[7] == '0') ? false : true;
        GameControl.control.PassCodeOneCheat = (SaveString[8] == '0') ? false : true;
        GameControl.control.PassCodeTwoCorrect = (SaveString[9] == '0') ? false : true;
        GameControl.control.PassCodeTwoCheat = (SaveString[10] == '0') ? false : true;
        GameControl.control.PassCodeThreeCorrect = (SaveString[11] == '0') ? false : true;
        GameControl.control.PassCodeThreeCheat = (SaveString[12] == '0') ? false : true;

        GameControl.control.RespawnLocation = Vector3.zero;

        // Scale one shows the loading text. The credits image below is shown and hidden the same
        // way, by scaling to one or zero.
        Load.transform.localScale = Vector3.one;

        GameObject.Find("DeadImage").transform.localScale = new Vector3(1, 1.01f, 1);
        // Makes the new scene run at normal speed, whatever time scale was left set.
        Time.timeScale = 1;
        SceneManager.LoadScene("sandbox");
     }

    /// <summary>
    /// Launches the game to the last known playing location.
    /// </summary>
    public void ContinueGame()
    {
        Time.timeScale = 1;

        //load game
        string SaveString = "00000010000000";
        string LoadScene = "sandbox";

        
        // When a save exists, it is decoded onto GameControl. The stored string needs at least
        // thirteen characters, or indexing throws.
        if (PlayerPrefs.HasKey("Game")) {
            SaveString = PlayerPrefs.GetString("Game");

            GameControl.control.EmptyLantern = (SaveString[0] == '0') ? false : true;
            GameControl.control.Wick = (SaveString[1] == '0') ? false : true;
            GameControl.control.Fuel = (SaveString[2] == '0') ? false : true;
            GameControl.control.Flint = (SaveString[3] == '0') ? false : true;
            GameControl.control.Key = (SaveString[4] == '0') ? false : true;
            GameControl.control.Explorer = (SaveString[5] == '0') ? false : true;
            GameControl.control.NewGame = (SaveString[6] == '0') ? false : true;

            // When the save's NewGame flag is off, the player text box is cleared before loading.
            if (GameControl.control.NewGame == false) {
                PlayerTextBox.text = string.Empty;
            }

            GameControl.control.PassCodeOneCorrect = (SaveString[7] == '0') ? false : true;
            GameControl.control.PassCodeOneCheat = (SaveString[8] == '0') ? false : true;
            GameControl.control.PassCodeTwoCorrect = (SaveString[9] == '0') ? false : true;
            GameControl.control.PassCodeTwoCheat = (SaveString[10] == '0') ? false : true;
            GameControl.control.PassCodeThreeCorrect = (SaveString[11] == '0') ? false : true;
            GameControl.control.PassCodeThreeCheat = (SaveString[12] == '0') ? false : true;
        }
        else {
            // With no save yet, the default string is stored, and GameControl keeps whatever flags
            // it already holds.
            PlayerPrefs.SetString("Game", SaveString);
        }

        // The scene to resume defaults to "sandbox", and that default is stored when no scene was
        // saved.
        if (PlayerPrefs.HasKey("Scene"))
        {
            LoadScene = PlayerPrefs.GetString("Scene");
        }
        else {
            PlayerPrefs.SetString("Scene", LoadScene);
        }

        Load.transform.localScale = Vector3.one;
        GameObject.Find("DeadImage").transform.localScale = new Vector3(1, 1.01f, 1);
        SceneManager.LoadScene(LoadScene);
    }

    /// <summary>
    /// Display the credits.
    /// </summary>
    public void Credits()
    {
        // Scaling up shows the credits image. CloseCredits hides it by scaling to zero.
        GameObject.Find("CreditImage").transform.localScale = new Vector3(1, 1.01f, 1);
    }

    /// <summary>
    /// Close the credits.
    /// </summary>
    public void CloseCredits()
    {
        GameObject.Find("CreditImage").transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Saves the game at the current point.
    /// </summary>
    public void Save()
    {
        // Stores the current flags under "Game". The data reaches disk when PlayerPrefs is
        // flushed, which GameControl does on quit.
        string Data = GameControl.control.GetDataString();
        if (PlayerPrefs.HasKey("Game")) {
            PlayerPrefs.SetString("Game", Data);
        }
        else {
            PlayerPrefs.SetString("Game", Data);
        }
    }

    /// <summary>
    /// Exit the game.
    /// </summary>
    public void Exit()
    {
        Application.Quit();
    }
}
