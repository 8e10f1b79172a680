/*
 * Plays cards for seats 1 to 4 that have no human player, on the master client. CreateAI and
 * DeleteAi add or drop a seat's cards in AiCards from GameManager.Reserve. AI_ChooseCard picks a
 * card by the suit and trump steps below and tells every client with the AiChosenCard RPC. It then
 * removes the card from AiCards and starts ChoseNextPlayer. After half a second, ChoseNextPlayer
 * gives the turn to the next human or calls AI_ChooseCard again for the next AI seat. AI_Turn
 * instead plays a random card, preferring non-trump ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class AI : MonoBehaviour {
    /// <summary>
    /// Index 0 to 3 stands for seats 1 to 4; true once that seat's AI cards exist, so repeated
    /// CreateAI or DeleteAi calls act at most once per seat.
    /// </summary>
    public bool[] AIBool = new bool[4];
    /// <summary>
    /// Per seat (index = seat - 1), set true once that AI has played; AI_ChooseCard does nothing
    /// for a seat already marked.
    /// </summary>
    public bool[] AITurn = new bool[4];
    public GameManager gamemanger; 
    public GameLogic gameLogic;
    KozManager kozmanager;
    public NetworkManager networkmanager;

    /// <summary>
    /// Every AI-held card, tagged with its 1-based seat; cards leave it when played or deleted.
    /// </summary>
    public List<ReserveAI>AiCards = new List<ReserveAI>();
    /// <summary>
    /// Candidate list filled by the selection steps; only its first entry is played, and it is
    /// cleared after each play.
    /// </summary>
    public List<ReserveAI> AIChosenCard = new List<ReserveAI>();
    private List<ReserveAI> RandomAiCard = new List<ReserveAI>();
    /// <summary>
    /// Highest card number on the table for the suit being compared, shared by the lead-suit and
    /// trump steps.
    /// </summary>
    byte highest;

    public void Start()
    {
        gamemanger = GetComponent<GameManager>();
        gameLogic = GetComponent<GameLogic>();
        kozmanager = GetComponent<KozManager>();
    }


    /// <summary>
    /// A seat whose NetworkManager.PlayerN value is 0 gets AI cards; the AIBool check keeps a
    /// second call from spawning the same hand twice.
    /// </summary>
    public void CreateAI()
    {
        if(NetworkManager.Player1 == 0 && !AIBool[0])
        {
            AIBool[0] = true;
            CreateCardAi(0);
        }
        if (NetworkManager.Player2 == 0 && !AIBool[1])
        {
            AIBool[1] = true;
            CreateCardAi(1);
        }
        if (NetworkManager.Player3 == 0 && !AIBool[2])
        {
            AIBool[2] = true;
            CreateCardAi(2);
        }
        if (NetworkManager.Player4 == 0 && !AIBool[3])
        {
            AIBool[3] = true;
            CreateCardAi(3);
        }
    }
    /// <summary>
    /// Reverse of CreateAI: only seats still at 0 and marked in AIBool lose their AI cards.
    /// </summary>
    public void DeleteAi()
    {
        if (NetworkManager.Player1 == 0 && AIBool[0])
        {
            AIBool[0] = false;
            DeleteCardAi(0);
        }
        if (NetworkManager.Player2 == 0 && AIBool[1])
        {
            AIBool[1] = false;
            DeleteCardAi(1);
        }
        if (NetworkManager.Player3 == 0 && AIBool[2])
        {
            AIBool[2] = false;
            DeleteCardAi(2);
        }
        if (NetworkManager.Player4 == 0 && AIBool[3])
        {
            AIBool[3] = false;
            DeleteCardAi(3);
        }
    }

    /// <summary>
    /// Player is 0-based here and names the Spawnpoint_ object, while Reserve entries and the
    /// ReserveAI tag use Player + 1. For example, Player 2 loads every reserve card of seat 3 from
    /// Resources by CardName and spawns it at Spawnpoint_2.
    /// </summary>
    public void CreateCardAi(int Player)
    {
        foreach (ReserveCards card in gamemanger.Reserve.Where(s => s.Player == Player + 1))
        {
            AiCards.Add(new ReserveAI((GameObject)Instantiate(Resources.Load(card.CardName), GameObject.Find("Spawnpoint_" + Player).transform.position, Quaternion.identity), Player + 1));
        }
    }

    /// <summary>
    /// Matches the first three characters of each AI card object's name against the reserve
    /// CardName; when Find returns null, Remove leaves the list unchanged.
    /// </summary>
    public void DeleteCardAi(int AI)
    {
        foreach (ReserveCards card in gamemanger.Reserve.Where(s => s.Player == AI + 1))
        {
            AiCards.Remove(AiCards.Find(r => r.Card.name.Substring(0, 3) == card.CardName));
        }
    }

    /// <summary>
    /// Sent to the master by a client after its own play; number is that client's seat, wrapped so
    /// that seat 4 is followed by seat 1.
    /// </summary>
    [PunRPC]
    void AITurnRPC(int number)
    {
        if (number == 4)
        {
            AI_ChooseCard(1);
        }
        else
        {
            AI_ChooseCard(number + 1);
        }
    }

    /// <summary>
    /// The steps below are tried in order until one leaves a non-empty candidate list.
    /// </summary>
    public void AI_ChooseCard(int AI_Player)
    {
        if (AI_Player < 5 && PhotonNetwork.isMasterClient && AITurn[AI_Player - 1] == false)
        {
            if (gameLogic.CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType != kozmanager.KozByte)
            {
                var kozontable = gameLogic.CardsOnTable.Where(s => s.Cards.GetComponent<CardIdetity>().CardType == kozmanager.KozByte);
                // Someone has already trumped, so the AI follows the lead suit with any value it
                // holds.
                if (kozontable.Any())
                {
                    AIChosenCard = AiCards.FindAll(x => x.Card.GetComponent<CardIdetity>().CardType == gameLogic.CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType && x.Player == AI_Player);
                }
                else
                {
                    // With no trump on the table, the AI tries to beat the highest lead-suit card,
                    // else plays a lower one. For example, table cards 5 and 9 give highest 9, so
                    // a held 11 is chosen before a held 3; a card equal to highest is in neither
                    // list.
                    var maxsuitontable = gameLogic.CardsOnTable.Where(s => s.Cards.GetComponent<CardIdetity>().CardType == gameLogic.CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType);
                    highest = maxsuitontable.Max(x => x.Cards.GetComponent<CardIdetity>().CardNumber);
                    if (AIChosenCard.Count == 0)
                    {
                        AIChosenCard = AiCards.FindAll(x => x.Card.GetComponent<CardIdetity>().CardType == gameLogic.CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType && x.Card.GetComponent<CardIdetity>().CardNumber > highest && x.Player == AI_Player);
                    }
                    if (AIChosenCard.Count == 0)
                    {
                        AIChosenCard = AiCards.FindAll(x => x.Card.GetComponent<CardIdetity>().CardType == gameLogic.CardsOnTable[0].Cards.GetComponent<CardIdetity>().CardType && x.Card.GetComponent<CardIdetity>().CardNumber < highest && x.Player == AI_Player);
                    }
                }
                // With still no lead-suit card, the AI compares against the highest trump on the
                // table, or against 0 when there is none, so any trump counts as higher.
                var maxkozontable = gameLogic.CardsOnTable.Where(s => s.Cards.GetComponent<CardIdetity>().CardType == kozmanager.KozByte);
                if (maxkozontable.Any())
                {
                    highest = maxkozontable.Max(x => x.Cards.GetComponent<CardIdetity>().CardNumber);
                }
                else
                {
                    highest = 0;
                }

                if (AIChosenCard.Count == 0)
                {
                    {
                        AIChosenCard = AiCards.FindAll(x => x.Card.GetComponent<CardIdetity>().CardType == kozmanager.KozByte && x.Card.GetComponent<CardIdetity>().CardNumber > highest && x.Player == AI_Player);
                    }
                }
                if (AIChosenCard.Count == 0)
                {
                    {
                        AIChosenCard = AiCards.FindAll(x => x.Card.GetComponent<CardIdetity>().CardType == kozmanager.KozByte && x.Card.GetComponent<CardIdetity>().CardNumber < highest && x.Player == AI_Player);
                    }
                }
            }



            else
            {
                // Trump was led, so the lead card itself gives Max a value; the AI beats the
                // highest trump, else plays a lower trump.
                var maxkozontable = gameLogic.CardsOnTable.Where(s => s.Cards.GetComponent<CardIdetity>().CardType == kozmanager.KozByte);
                highest = maxkozontable.Max(x => x.Cards.GetComponent<CardIdetity>().CardNumber);
                AIChosenCard = AiCards.FindAll(x => x.Card.GetComponent<CardIdetity>().CardType == kozmanager.KozByte && x.Card.GetComponent<CardIdetity>().CardNumber > highest && x.Player == AI_Player);

                if (AIChosenCard.Count == 0)
                {
                    AIChosenCard = AiCards.FindAll(x => x.Card.GetComponent<CardIdetity>().CardType == kozmanager.KozByte && x.Card.GetComponent<CardIdetity>().CardNumber < highest && x.Player == AI_Player);
                }
            }

            // When no step matched, the AI plays a random card from this seat's hand.
            if (AIChosenCard.Count == 0)
            {
                System.Random random = new System.Random();
                RandomAiCard = AiCards.FindAll(x => x.Player == AI_Player);
                int index = random.Next(RandomAiCard.Count);

                AIChosenCard.Add(RandomAiCard[index]);

                RandomAiCard.Clear();
            }
            // Clients get the card's three-character name prefix before it leaves AiCards.
            gamemanger.photonView.RPC("AiChosenCard", PhotonTargets.All, AIChosenCard[0].Card.name.Substring(0, 3), AI_Player);
            AITurn[AI_Player - 1] = true;

            int indexai = AiCards.FindIndex(x => x.Card == AIChosenCard[0].Card);
            if (indexai >= 0)
            {
                AiCards.RemoveAt(indexai);
            }


            AIChosenCard.Clear();

            StartCoroutine(ChoseNextPlayer(AI_Player));
        }
    }

    
    /// <summary>
    /// Plays a random card for the seat, preferring non-trump cards and falling back to any held
    /// card; unlike AI_ChooseCard it has no master or AITurn check. It also sends HasTurn for the
    /// next seat, wrapping 4 to 1.
    /// </summary>
    public void AI_Turn(int AI_Player)
    {
        AITurn[AI_Player - 1] = true;
        System.Random random = new System.Random();
        RandomAiCard = AiCards.FindAll(x => x.Player == AI_Player && x.Card.GetComponent<CardIdetity>().CardType != kozmanager.KozByte);

        if (RandomAiCard.Count == 0)
        {
            {
                RandomAiCard = AiCards.FindAll(x => x.Player == AI_Player);
            }
        }


        int index = random.Next(RandomAiCard.Count);

   
        AIChosenCard.Add(RandomAiCard[index]);

        RandomAiCard.Clear();
        gamemanger.photonView.RPC("AiChosenCard", PhotonTargets.All, AIChosenCard[0].Card.name.Substring(0, 3), AI_Player);
        gamemanger.AiIsPlaying = false;
        gamemanger.photonView.RPC("Ainotplayed", PhotonTargets.All, true);
        if (AI_Player == 4)
        {
            gamemanger.photonView.RPC("HasTurn", PhotonTargets.All, 1, false);
        }
        else
        {
            gamemanger.photonView.RPC("HasTurn", PhotonTargets.All, AI_Player + 1, false);
        }
        

        int indexai = AiCards.FindIndex(x => x.Card == AIChosenCard[0].Card);
        if (indexai >= 0)
        {
            AiCards.RemoveAt(indexai);
        }
        AIChosenCard.Clear();

        StartCoroutine(ChoseNextPlayer(AI_Player));
    }


    /// <summary>
    /// Advances the seat, so 4 becomes 5 and is reset to 1, and waits half a second; it acts only
    /// while fewer than four cards are on the table. A seat with matching PlayerInformation gets a
    /// targeted Turn RPC. Any other seat is run as AI with HasTurn true, so AI seats chain until a
    /// human is reached or four cards are down.
    /// </summary>
    IEnumerator ChoseNextPlayer(int Number)
    {
        Number++;
        if (Number == 5)
        {
            Number = 1;
        }
        yield return new WaitForSeconds(0.5f);
        PlayerInformation NextPlayer = networkmanager.Player.Find(go => go.Number_Player == Number);

        if (gameLogic.CardsOnTable.Count < 4)
        {
            if (NextPlayer != null)
            {
                gamemanger.photonView.RPC("Turn", PhotonPlayer.Find(NextPlayer.ID_Player), true, false);
                gamemanger.photonView.RPC("HasTurn", PhotonTargets.All, NextPlayer.Number_Player, false);

            }
            else
            {
                gamemanger.photonView.RPC("HasTurn", PhotonTargets.All, Number, true);
                AI_ChooseCard(Number);
            }
        }

    }
}
