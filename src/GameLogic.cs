/*
 * Runs trick play at a four-seat table. CardCheck records each played card, and once exactly four
 * are down on the master client it picks the trick winner and broadcasts it through RPCs on the
 * _Game_Manager PhotonView. ChoosableCard compares the table cards with GameManager's two hand
 * rows and KozManager's KozByte suit. It then dims and disables every hand card except the allowed
 * ones and stores those in AutoCard. Autoplay plays the lowest-numbered allowed card, or the
 * lowest in the whole hand when AutoCard is empty, and Reverse/Revert_Card make every hand card
 * clickable again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
public class GameLogic : MonoBehaviour {

    /// <summary>
    /// Cards of the current trick in play order; index 0 is the lead card that both CardCheck and
    /// ChoosableCard measure against, and this class only adds to the list.
    /// </summary>
    public List<CardOnTable> CardsOnTable = new List<CardOnTable>();
    /// <summary>
    /// Hand cards allowed by the last ChoosableCard call; Autoplay picks from it and then clears
    /// it.
    /// </summary>
    public List<GameObject> AutoCard = new List<GameObject>();
    /// <summary>
    /// Scratch lists that ChoosableCard fills from each hand row and empties at the end of every
    /// call.
    /// </summary>
    public List<GameObject> UpperDeck = new List<GameObject>();
    public List<GameObject> LowerDeck = new List<GameObject>();

    byte Test, Test2;
    /// <summary>
    /// Index into CardsOnTable of the card currently winning the trick.
    /// </summary>
    int Winner;
    /// <summary>
    /// Card number that allowed cards must beat, or fall below, in ChoosableCard; Max over bytes
    /// keeps it in byte range.
    /// </summary>
    byte highest;
    PhotonView photonView;
    GameManager gameManager;
    KozManager kozmanager;
	void Start () {
        // All three lookups need an active object named _Game_Manager carrying a PhotonView,
        // GameManager and KozManager, or later calls fail.
        photonView = GameObject.Find("_Game_Manager").GetPhotonView();
        gameManager = GameObject.Find("_Game_Manager").GetComponent<GameManager>();
        kozmanager = GameObject.Find("_Game_Manager").GetComponent<KozManager>();
    }
	
	/// <summary>
	/// Every client records the card, but only the master client resolves the trick, and only when
	/// the count is exactly four.
	/// </summary>
	public void CardCheck(GameObject Card, int PlayerId, bool AI, int PlayNumber){
        // Suit and number are byte values copied from CardIdetity at play time, so the winner
        // check works from this snapshot.
        CardsOnTable.Add(new CardOnTable(Card, PlayerId, Card.GetComponent<CardIdetity>().CardType, Card.GetComponent<CardIdetity>().CardNumber, AI, PlayNumber));
        if (CardsOnTable.Count == 4 && PhotonNetwork.isMasterClient)
        {
            Winner = 0;
            // The scan keeps the current best card: a card of the same suit as the winner takes
            // over only with a higher number, and an off-suit card takes over only if it is
            // KozByte. Example: a hearts 5 lead, then hearts 9, KozByte 2 and hearts 12 gives
            // Winner 1, then 2. The hearts 12 cannot retake the trick, because it differs in suit
            // from the KozByte winner and is not KozByte itself.
            for (int i = 0; i <= CardsOnTable.Count - 1; i++)
            {
                if(CardsOnTable[Winner].C_Type == CardsOnTable[i].C_Type)
                {
                    if (CardsOnTable[Winner].C_Number < CardsOnTable[i].C_Number)
                    {
                        Winner = i;
                    }
                }
                else if(CardsOnTable[i].C_Type == kozmanager.KozByte)
                {
                    Winner = i;   
                }
            }

            // Every client re-enables its hand cards first; then the winner's ID, AI flag and play
            // number go to GewonnenHand and then Punten, in that order.
            photonView.RPC("Reverse", PhotonTargets.All);
            photonView.RPC("GewonnenHand", PhotonTargets.All, CardsOnTable[Winner].ID, CardsOnTable[Winner].AI, CardsOnTable[Winner].PlayerNumber);
            photonView.RPC("Punten", PhotonTargets.All, CardsOnTable[Winner].ID, CardsOnTable[Winner].AI, CardsOnTable[Winner].PlayerNumber);
        }
    }
	/// <summary>
	/// Needs at least one card in CardsOnTable, since every rule reads CardsOnTable[0]. Each later
	/// query only runs while both scratch lists are still empty, so the first rule that finds a
	/// card decides.
	/// </summary>
	public void ChoosableCard()
    {
        AutoCard.Clear();
        // als je kozt speelt
        if(CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType == kozmanager.KozByte)
        {
             // Lead card is KozByte: hand cards of that suit must beat the highest table card of
             // that suit, and only when none can are lower ones allowed. Example: a table with
             // KozByte 4 and 9 and a hand holding 2 and 11 allows just 11.
             highest = CardsOnTable.Where(s => s.Cards.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType).Max(x => x.Cards.GetComponent<CardIdetity>().CardNumber);
            
            UpperDeck = gameManager.Upper_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType && x.GetComponent<CardIdetity>().CardNumber > highest);
            LowerDeck = gameManager.Lower_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType && x.GetComponent<CardIdetity>().CardNumber > highest);


            if(UpperDeck.Count + LowerDeck.Count == 0)
            {
                UpperDeck = gameManager.Upper_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType && x.GetComponent<CardIdetity>().CardNumber < highest);
                LowerDeck = gameManager.Lower_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType && x.GetComponent<CardIdetity>().CardNumber < highest);
                
            }
        }
        else
        {
            // Lead is another suit and a KozByte card is already on the table: every hand card of
            // the lead suit is allowed, whatever its number.
            IEnumerable<CardOnTable> isKozAvailable = CardsOnTable.Where(s => s.Cards.GetComponent<CardIdetity>().CardType == kozmanager.KozByte);
            if (isKozAvailable.Any())
            {
                UpperDeck = gameManager.Upper_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType);
                LowerDeck = gameManager.Lower_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType);
            }
            else
            {
                // No KozByte card on the table: follow suit above the highest lead-suit table
                // card, otherwise below it. The first count check passes because both lists were
                // emptied at the end of the previous call.
                highest = CardsOnTable.Where(s => s.Cards.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType).Max(x => x.Cards.GetComponent<CardIdetity>().CardNumber);
                if (UpperDeck.Count + LowerDeck.Count == 0)
                {
                    UpperDeck = gameManager.Upper_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType && x.GetComponent<CardIdetity>().CardNumber > highest);
                    LowerDeck = gameManager.Lower_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType && x.GetComponent<CardIdetity>().CardNumber > highest);
                }
                if (UpperDeck.Count + LowerDeck.Count == 0)
                {
                    UpperDeck = gameManager.Upper_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType && x.GetComponent<CardIdetity>().CardNumber < highest);
                    LowerDeck = gameManager.Lower_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType && x.GetComponent<CardIdetity>().CardNumber < highest);
                }
            }
            // Fallback when no lead-suit card qualified: the highest KozByte card on the table
            // sets the bar, or 0 when there is none.
            isKozAvailable = CardsOnTable.Where(s => s.Cards.GetComponent<CardIdetity>().CardType == kozmanager.KozByte);
            if (isKozAvailable.Any())
            {
                highest = CardsOnTable.Where(s => s.Cards.GetComponent<CardIdetity>().CardType == kozmanager.KozByte).Max(x => x.Cards.GetComponent<CardIdetity>().CardNumber);
            }
            else
            {
                highest = 0;
            }
            // Hand KozByte cards above the bar are allowed first, then those below it; with a bar
            // of 0 the second query can find nothing.
            if (UpperDeck.Count + LowerDeck.Count == 0)
            {
                UpperDeck = gameManager.Upper_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == kozmanager.KozByte && x.GetComponent<CardIdetity>().CardNumber > highest);
                LowerDeck = gameManager.Lower_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == kozmanager.KozByte && x.GetComponent<CardIdetity>().CardNumber > highest);
            }
            if (UpperDeck.Count + LowerDeck.Count == 0)
            {
                UpperDeck = gameManager.Upper_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == kozmanager.KozByte && x.GetComponent<CardIdetity>().CardNumber < highest);
                LowerDeck = gameManager.Lower_Deck.FindAll(x => x.GetComponent<CardIdetity>().CardType == kozmanager.KozByte && x.GetComponent<CardIdetity>().CardNumber < highest);
            }
        }
        
        // When no rule found a card the hand is left as it was. Otherwise every hand card is
        // greyed to half brightness with its collider off, and only the allowed ones are switched
        // back on at full white and collected into AutoCard.
        if (UpperDeck.Count + LowerDeck.Count != 0)
        {
            foreach (GameObject card in gameManager.Upper_Deck)
            {
                card.GetComponent<BoxCollider2D>().enabled = false;
                card.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            }
            foreach (GameObject card in gameManager.Lower_Deck)
            {
                card.GetComponent<BoxCollider2D>().enabled = false;
                card.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
            }

            foreach (GameObject card in UpperDeck)
            {
                AutoCard.Add(card);

                card.GetComponent<BoxCollider2D>().enabled = true;
                card.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
            foreach (GameObject card in LowerDeck)
            {
                AutoCard.Add(card);

                card.GetComponent<BoxCollider2D>().enabled = true;
                card.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
        }

              

        // FindAll returned new lists, so clearing these leaves GameManager's hand rows intact and
        // lets the next call's count checks start from zero.
        UpperDeck.Clear();
        LowerDeck.Clear();
    }
	/// <summary>
	/// RPC the master sends after each trick; Reversing is true only while Revert_Card runs inside
	/// this call.
	/// </summary>
	[PunRPC]
    void Reverse() {
        gameManager.Reversing = true;
        Revert_Card();
    }

    /// <summary>
    /// Undoes ChoosableCard's dimming by turning the collider and full colour back on for every
    /// card in both hand rows, then clears Reversing.
    /// </summary>
    public void Revert_Card()
    {
        foreach (GameObject card in gameManager.Upper_Deck)
        {
            card.GetComponent<BoxCollider2D>().enabled = true;
            card.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        foreach (GameObject card in gameManager.Lower_Deck)
        {
            card.GetComponent<BoxCollider2D>().enabled = true;
            card.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        gameManager.Reversing = false;
    }

    /// <summary>
    /// Picks the lowest card number from AutoCard when ChoosableCard left candidates, otherwise
    /// from both whole hand rows.
    /// </summary>
    public void Autoplay()
    {
        // A starting value of 20 means only cards numbered below 20 can be picked, and on a tie
        // the first card found is kept.
        int Lowest = 20;
    
        // A parameterless GameObject gets Unity's default name New Game Object, which is how the
        // lookup below finds and destroys it.
        GameObject smalleCard = new GameObject();
        if (AutoCard.Count != 0)
        {
            foreach (GameObject card in AutoCard)
            {
                if (card.GetComponent<CardIdetity>().CardNumber < Lowest)
                {
                    Lowest = card.GetComponent<CardIdetity>().CardNumber;
                    smalleCard = card;
                }
            }
        }
        else
        {
            foreach (GameObject card in gameManager.Upper_Deck)
            {
                if (card.GetComponent<CardIdetity>().CardNumber < Lowest)
                {
                    Lowest = card.GetComponent<CardIdetity>().CardNumber;
                    smalleCard = card;
                }
            }
            foreach (GameObject card in gameManager.Lower_Deck)
            {
                if (card.GetComponent<CardIdetity>().CardNumber < Lowest)
                {
                    Lowest = card.GetComponent<CardIdetity>().CardNumber;
                    smalleCard = card;
                }
            }
        }
        // The chosen card is found again by name, so card names must be unique in the scene;
        // calling Touch on its MoveCardOnTouchC makes the play.
        GameObject.Find(smalleCard.name).GetComponent<MoveCardOnTouchC>().Touch();
        smalleCard = GameObject.Find("New Game Object");
        Destroy(smalleCard);
        // Clearing AutoCard stops the next Autoplay from reusing this turn's candidates.
        AutoCard.Clear();
    }
}
/// <summary>
/// Snapshot of one played card: the object, the owner ID, the suit and number, the AI flag and the
/// play number passed to CardCheck.
/// </summary>
public class CardOnTable {

    public CardOnTable(GameObject Card, int PlayerID, byte CardType, byte Cardnumber, bool AI, int PlayerNumber) {
        Cards = Card;
        ID = PlayerID;
        C_Type = CardType;
        C_Number = Cardnumber;
        this.AI = AI;
        this.PlayerNumber = PlayerNumber;
    }

    public GameObject Cards { get; set; }

    public int ID { get; set; }

    public byte C_Type { get; set; }

    public byte C_Number { get; set; }

    public bool AI { get; set; }

    public int PlayerNumber { get; set; }
}
