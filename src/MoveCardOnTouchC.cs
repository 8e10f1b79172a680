/*
 * Drives one card object: Touch plays it for the local player and passes the turn on. Update
 * animates the card toward the table, its hand position or back to a spawn point. Touch clears
 * NetworkManager.Turn and sets Touched, so the card is played at most once and no other card can
 * be played until the turn returns. GameManager gives the next seat: a human gets a targeted Turn
 * RPC, and an AI seat is run by the AI component on the master client.
 */
using UnityEngine;

public class MoveCardOnTouchC : MonoBehaviour
{
    public bool Logic, Return;
    public int Seat;
    Vector3 Point;

    public int Seatnumber;
    public bool Arrange;
    public Vector3 POS;
    public Quaternion ROS;
    int Teller;
    public bool Touched;

    public float smoothTime = 0.3F;
    private Vector3 velocity = Vector3.zero;
    private int number;

    private GameManager Manager;
    private AI ai;
    private AudioManager audiomanager;
    private Countdown countdown;

    // Use this for initialization
    void Start()
    {
        Manager = GameObject.Find("_Game_Manager").GetComponent<GameManager>();
        ai = GameObject.Find("_Game_Manager").GetComponent<AI>();
        audiomanager = GameObject.Find("Sound").GetComponent<AudioManager>();
        countdown = GameObject.Find("_Game_Manager").GetComponent<Countdown>();
    }

    public void Touch()
    {
        // Plays only when the local player holds the turn, GameManager is not waiting and this
        // card has not been played yet.
        if (NetworkManager.Turn == true && !Manager.Wait && !Touched)
        {
            Logic = true;
            NetworkManager.Turn = false;
            audiomanager.TimerSoundDisable();
            // Stops the turn countdown and puts it back to 5 for the next turn.
            countdown.Count = false;
            countdown.Disable();
            countdown.timeLeft = 5;

            Manager.photonView.RPC("ChosenCard", PhotonTargets.Others, gameObject.name.Substring(0, 3), Manager.MyNumber, PhotonNetwork.player.ID);
            Manager.photonView.RPC("Ainotplayed", PhotonTargets.All, true);
            audiomanager.PlayCardPlace();

            // ChosenCard goes only to the other clients, so the local client applies the card
            // itself through CardCheck.
            Manager.gameLogic.CardCheck(gameObject, PhotonNetwork.player.ID, false, Manager.MyNumber);

            Manager.gameLogic.Revert_Card();
            Manager.ReArange(gameObject);
            Manager.ChooseOponent();


            if (Manager.gameLogic.CardsOnTable.Count < 4)
            {
                // NextPlayerId 0 marks an AI seat next, with seat 4 followed by 1. The master runs
                // the AI directly; any other client asks the master through AITurnRPC, which uses
                // the same wrap.
                if (Manager.NextPlayerId == 0)
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        if (Manager.MyNumber == 4)
                        {
                            ai.AI_ChooseCard(1);
                            Manager.photonView.RPC("HasTurn", PhotonTargets.All, 1, true);
                        }
                        else
                        {
                            ai.AI_ChooseCard(Manager.MyNumber + 1);
                            Manager.photonView.RPC("HasTurn", PhotonTargets.All, Manager.MyNumber + 1, true);
                        }
                    }
                    else
                    {
                        Manager.photonView.RPC("AITurnRPC", PhotonNetwork.masterClient, Manager.MyNumber);
                        if (Manager.MyNumber == 4)
                        {
                            number = 1;
                        }
                        else
                        {
                            number = Manager.MyNumber + 1;
                        }
                        // HasTurn's last argument is true for an AI seat and false for a human
                        // one.
                        Manager.photonView.RPC("HasTurn", PhotonTargets.All, number, true);
                    }
                }
                else
                {
                    if (Manager.MyNumber == 4)
                    {
                        number = 1;
                    }
                    else
                    {
                        number = Manager.MyNumber + 1;
                    }
                    Manager.photonView.RPC("Turn", PhotonPlayer.Find(Manager.NextPlayerId), true, false);
                    Manager.photonView.RPC("HasTurn", PhotonTargets.All, number, false);
                }

            }

            Touched = true;
        }
    }

    public void Update()
    {
        if (!Manager.Paused)
        {
            if (Logic == true)
            {
                Arrange = false;
                // Viewport target for each table seat: x and y are fractions of the screen and z
                // 10 is the distance from the camera. For example, seat 2 lands at the middle,
                // three quarters of the way up.
                switch (Seat)
                {
                    case 0:
                        Point = new Vector3(0.5f, 0.55f, 10);
                        break;
                    case 1:
                        Point = new Vector3(0.6f, 0.65f, 10);
                        break;
                    case 2:
                        Point = new Vector3(0.5f, 0.75f, 10);
                        break;
                    case 3:
                        Point = new Vector3(0.4f, 0.65f, 10);
                        break;
                }


                // velocity is shared by all the SmoothDamp calls and carries the card's speed
                // between frames; Logic also clears Arrange every frame.
                transform.position = Vector3.SmoothDamp(transform.position, Camera.main.ViewportToWorldPoint(Point), ref velocity, smoothTime);
            }

            if (Arrange == true)
            {
                transform.position = Vector3.SmoothDamp(transform.position, Camera.main.ViewportToWorldPoint(POS), ref velocity, smoothTime);
                transform.rotation = Quaternion.Slerp(transform.rotation, ROS, Time.deltaTime * 2f);
            }

            // Return slides the card toward the camera's Spawnpoint_ child for Seatnumber and
            // destroys it after 100 Updates, so the time this takes depends on frame rate.
            if (Return == true)
            {
                Teller = Teller + 1;

                transform.position = Vector3.SmoothDamp(transform.position, Camera.main.transform.FindChild("Spawnpoint_" + Seatnumber.ToString()).transform.position, ref velocity, smoothTime);

                if (Teller == 100)
                {
                    Return = false;
                    Destroy(this.gameObject);
                }
            }
        }
    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
