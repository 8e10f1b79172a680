/*
 * Runs the client side of a deal through RPCs. NewCards empties the hands, then ReceivedCards
 * arrives once per card, records each seat's player id in NetworkManager's statics and builds this
 * client's hand; the last card starts play. Turns go out through Lead, Turn and HasTurn. Each
 * played card passes through ChosenCard or AiChosenCard into GameLogic.CardCheck. GewonnenHand
 * clears the trick and starts the next lead, and Punten keeps the score.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds this client's hand and runs the RPCs of a deal: cards, turns, played cards, tricks and points.
/// Seats are 1 to 4; a seat's table position here is 0 bottom (own), 1 right, 2 top, 3 left.
/// </summary>
public class GameManager : Photon.MonoBehaviour
{
    /// <summary>
    /// Cards dealt to player id 0, kept as prefab name and seat rather than as objects.
    /// </summary>
    public List<ReserveCards> Reserve = new List<ReserveCards>();
    public List<GameObject> Upper_Deck = new List<GameObject>();
    /// <summary>
    /// This client's hand in two rows; ReArange rebuilds both lists each time it runs.
    /// </summary>
    public List<GameObject> Lower_Deck = new List<GameObject>();
    public GameLogic gameLogic;
    /// <summary>
    /// This client's seat, 1 to 4, set when a card for its own player id arrives.
    /// </summary>
    public int MyNumber;
    public int NextPlayerId;
    /// <summary>
    /// Wait is true while a won trick is still on the table.
    /// </summary>
    public bool AiIsPlaying, Wait, Paused, Reversing;
    public Text[] PuntenText = new Text[4];
    public GameObject[] TurnSign = new GameObject[4];

    int[] Score = new int[4];
    private AI ai;
    private RandomCardScriptC cards;
    private Countdown countdown;
    private AudioManager audiomanager;

    void Start()
    {
        gameLogic = GetComponent<GameLogic>();
        ai = GetComponent<AI>();
        cards = GetComponent<RandomCardScriptC>();
        countdown = GetComponent<Countdown>();
        audiomanager = GameObject.Find("Sound").GetComponent<AudioManager>();
        foreach (Text text in PuntenText)
        {
            text.text = "0";
        }
    }

    int TablePosition(int Seat)
    {
        // Rotates seats so that this client sits at 0: with MyNumber 3, seat 1 gives (1 - 3 + 4) %
        // 4 = 2, the top.
        return (Seat - MyNumber + 4) % 4;
    }

    int[] Seats()
    {
        return new int[] { NetworkManager.Player1, NetworkManager.Player2, NetworkManager.Player3, NetworkManager.Player4 };
    }

    Vector3 Spawnpoint(int Position)
    {
        return GameObject.Find("Spawnpoint_" + Position).transform.position;
    }

    [PunRPC]
    void NewCards()
    {
        Reserve.Clear();
        Upper_Deck.Clear();
        Lower_Deck.Clear();
        ai.AiCards.Clear();
        ai.AIBool = new bool[4];
    }

    [PunRPC]
    void ReceivedCards(string Card, int Index, int PlayerId, int Seat)
    {
        switch (Seat)
        {
            case 1:
                NetworkManager.Player1 = PlayerId;
                break;
            case 2:
                NetworkManager.Player2 = PlayerId;
                break;
            case 3:
                NetworkManager.Player3 = PlayerId;
                break;
            case 4:
                NetworkManager.Player4 = PlayerId;
                break;
        }
        // Only this client's own cards become objects here; cards of other human players are not
        // kept.
        if (PlayerId == PhotonNetwork.player.ID)
        {
            MyNumber = Seat;
            Lower_Deck.Add((GameObject)Instantiate(Resources.Load(Card), Spawnpoint(0), Quaternion.identity));
        }
        else if (PlayerId == 0)
        {
            Reserve.Add(new ReserveCards(Card, Seat));
        }

        // The deal's last call: lay out the hand, give the computer its cards and seat 1 the lead.
        if (Index == 12 && Seat == 4)
        {
            ReArange(null);
            ai.CreateAI();
            audiomanager.PlayCardFan();
            // Only the master client sends the first lead, so it goes out once.
            if (PhotonNetwork.isMasterClient)
            {
                Lead(1, NetworkManager.Player1);
            }
        }
    }

    void Lead(int Seat, int PlayerId)
    {
        // For a computer seat, every client marks the turn and AI_Turn runs on the calling client;
        // a human gets Turn on its own client only.
        if (PlayerId == 0)
        {
            photonView.RPC("HasTurn", PhotonTargets.All, Seat, true);
            ai.AI_Turn(Seat);
        }
        else
        {
            photonView.RPC("Turn", PhotonPlayer.Find(PlayerId), true, true);
            photonView.RPC("HasTurn", PhotonTargets.All, Seat, false);
        }
    }

    /// <summary>
    /// The played card leaves the hand; the rest, sorted, lie in two rows, the lower row taking the first
    /// half rounded up.
    /// </summary>
    public void ReArange(GameObject Played)
    {
        List<GameObject> hand = Lower_Deck.Concat(Upper_Deck).Where(x => x != Played).OrderBy(x => x.name).ToList();
        // Example: 13 cards give a lower row of (13 + 1) / 2 = 7 and an upper row of 6; 12 cards
        // give 6 and 6. Each row then takes the position list that matches its count's parity.
        Lower_Deck = hand.Take((hand.Count + 1) / 2).ToList();
        Upper_Deck = hand.Skip(Lower_Deck.Count).ToList();
        if (Lower_Deck.Count % 2 == 0)
        {
            Lay(Lower_Deck, cards.Lower_Cards_Even_POS, cards.Lower_Cards_Even_ROT);
        }
        else
        {
            Lay(Lower_Deck, cards.Lower_Cards_Oneven_POS, cards.Lower_Cards_Oneven_ROT);
        }
        if (Upper_Deck.Count % 2 == 0)
        {
            Lay(Upper_Deck, cards.Uper_Cards_Even_POS, cards.Uper_Cards_Even_ROT);
        }
        else
        {
            Lay(Upper_Deck, cards.Uper_Cards_Oneven_POS, cards.Uper_Cards_Oneven_ROT);
        }
    }

    void Lay(List<GameObject> Row, List<Vector3> Positions, List<Quaternion> Rotations)
    {
        // Centres the row in the list: 5 cards on 9 positions start at (9 - 5) / 2 = 2 and use
        // positions 2 to 6. The list must hold at least as many positions as the row has cards.
        int first = (Positions.Count - Row.Count) / 2;
        for (int i = 0; i < Row.Count; i++)
        {
            MoveCardOnTouchC card = Row[i].GetComponent<MoveCardOnTouchC>();
            card.POS = Positions[first + i];
            card.ROS = Rotations[first + i];
            card.Arrange = true;
        }
    }

    public void ChooseOponent()
    {
        // Seats() is indexed by seat minus 1, so MyNumber % 4 picks the next seat: seat 4 gives
        // index 0, which is seat 1.
        NextPlayerId = Seats()[MyNumber % 4];
    }

    /// <summary>
    /// Restarts the five-second countdown. A lead clears GameLogic's AutoCard; any other turn runs
    /// ChoosableCard.
    /// </summary>
    [PunRPC]
    void Turn(bool turn, bool lead)
    {
        NetworkManager.Turn = turn;
        countdown.timeLeft = 5;
        countdown.Count = true;
        audiomanager.TimerSoundEnable();
        if (lead)
        {
            gameLogic.AutoCard.Clear();
        }
        else
        {
            gameLogic.ChoosableCard();
        }
    }

    [PunRPC]
    void HasTurn(int Seat, bool ai)
    {
        for (int i = 0; i < 4; i++)
        {
            // Only the sign at the seat's table position stays on.
            TurnSign[i].SetActive(i == TablePosition(Seat));
        }
        AiIsPlaying = ai;
    }

    [PunRPC]
    void ChosenCard(string Card, int Seat, int PlayerId)
    {
        // The card is made from its prefab at the spawn point of the player's table position.
        GameObject card = (GameObject)Instantiate(Resources.Load(Card), Spawnpoint(TablePosition(Seat)), Quaternion.identity);
        Play(card, Seat);
        gameLogic.CardCheck(card, PlayerId, false, Seat);
    }

    [PunRPC]
    void AiChosenCard(string Card, int Seat)
    {
        // Finds the computer's card object by the first three characters of its name. A Card with
        // no match leaves Find returning null, and .Card then throws.
        GameObject card = ai.AiCards.Find(x => x.Card.name.Substring(0, 3) == Card).Card;
        Play(card, Seat);
        audiomanager.PlayCardPlace();
        gameLogic.CardCheck(card, 0, true, Seat);
    }

    void Play(GameObject Card, int Seat)
    {
        MoveCardOnTouchC move = Card.GetComponent<MoveCardOnTouchC>();
        move.Seat = TablePosition(Seat);
        move.Logic = true;
        move.Touched = true;
    }

    [PunRPC]
    void Ainotplayed(bool value)
    {
        AiIsPlaying = !value;
    }

    [PunRPC]
    void GewonnenHand(int PlayerId, bool AI, int Seat)
    {
        StartCoroutine(TakeTrick(PlayerId, Seat));
    }

    IEnumerator TakeTrick(int PlayerId, int Seat)
    {
        // The trick stays on the table longer than the computer's half-second pause, so that no turn
        // is handed on meanwhile. The computer leads on the master client, a human on its own client.
        Wait = true;
        yield return new WaitForSeconds(1);
        foreach (CardOnTable card in gameLogic.CardsOnTable)
        {
            MoveCardOnTouchC move = card.Cards.GetComponent<MoveCardOnTouchC>();
            move.Logic = false;
            move.Return = true;
            move.Seatnumber = TablePosition(Seat);
        }
        gameLogic.CardsOnTable.Clear();
        // A fresh array of four false values for the next trick.
        ai.AITurn = new bool[4];
        Wait = false;
        // When this hand is empty, CardManager runs, which is the same call NetworkManager makes
        // after seating; otherwise the winner leads.
        if (Upper_Deck.Count + Lower_Deck.Count == 0)
        {
            cards.CardManager();
        }
        else if (PlayerId == 0 ? PhotonNetwork.isMasterClient : PlayerId == PhotonNetwork.player.ID)
        {
            Lead(Seat, PlayerId);
        }
    }

    [PunRPC]
    void Punten(int PlayerId, bool AI, int Seat)
    {
        // Example: with MyNumber 1, a point for seat 2 raises Score[1] and shows it in
        // PuntenText[1], the right side.
        Score[Seat - 1]++;
        PuntenText[TablePosition(Seat)].text = Score[Seat - 1].ToString();
    }
}
