using UnityEngine;

/// <summary>
/// The creature that hunts the town. She appears after the player's death or at his grave, walks toward him
/// and kills him when she reaches him. She avoids the lantern: its light drives her away unless it is close
/// enough to kill her.
/// </summary>
public class WifeAI : MonoBehaviour {

    //her pace, slower than the player's run
    public float Speed = 8f;

    //how close the player must be for his lantern to kill her
    public float KillDistance = 12f;

    private PlayerControl Player;
    private Vector3 StartPosition;
    private bool Dead;

    // Use this for initialization
    void Start () {
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        StartPosition = transform.position;
        Vanish();
    }

    // Update is called once per frame
    void Update () {
        if (GameControl.control.WifePresent && !Dead) {
            transform.position = Vector3.MoveTowards(transform.position, Player.transform.position, Speed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Brings her back after the player's death, and tells him to hide.
    /// </summary>
    public void WifePresent() {
        ForcedEncounter();
        Player.Hide();
    }

    /// <summary>
    /// The encounter at the grave: she appears at her starting place.
    /// </summary>
    public void ForcedEncounter() {
        transform.position = StartPosition;
        transform.localScale = Vector3.one;
        GameControl.control.WifePresent = true;
    }

    //catches the player, or meets the lantern's light.
    private void OnTriggerEnter(Collider collision) {
        if (!GameControl.control.WifePresent || Dead) {
            return;
        }
        if (collision.tag == "Player") {
            Vanish();
            Player.DeaderThanHell();
        }
        else if (collision.tag == "LanternLight") {
            if (Vector3.Distance(transform.position, Player.transform.position) <= KillDistance) {
                //her corpse stays, with her letter
                Dead = true;
                Player.WifeDeaderThanHell();
            }
            else {
                Vanish();
                Player.WifeKillHint();
            }
        }
    }

    //hides her and marks her absent.
    private void Vanish() {
        transform.localScale = Vector3.zero;
        GameControl.control.WifePresent = false;
    }
}
