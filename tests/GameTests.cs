/*
 * Drives a dealt game and checks the printed screen and the manager components: card layout, trick
 * play, computer turns, the timer, sounds and the background. Each test begins with Deal, which
 * starts a game and then caches three components from the same manager object, so the fields are
 * valid only after Deal and must be read again after every new deal. Rows are told apart by
 * viewport y in the last printed scene block: near 0.1 for seven cards and near 0.2 for six.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
    GameManager game;
    GameLogic logic;
    AI ai;

    /// <summary>
    /// Reads the managers only after Game has run, so the fields point at the objects of the latest
    /// start. The printed start-up output is returned for the layout and sound checks.
    /// </summary>
    string Deal()
    {
        string output = Game();
        game = Manager<GameManager>();
        logic = Manager<GameLogic>();
        ai = Manager<AI>();
        return output;
    }

    int Score()
    {
        // Adds the trick counts shown on the four labels Points_0 to Points_3. int.Parse throws if
        // a label does not hold a number. After a full deal of 13 tricks the sum is 13.
        return Enumerable.Range(0, 4).Sum(i => int.Parse(Text("Points_" + i)));
    }

    [Fact]
    public void DealGivesASortedHandInTwoRowsAndSeatOneTheLead()
    {
        string output = Deal();
        // Thirteen cards split 7 and 6. Each pattern counts sprite lines made of a suit letter and
        // two digits, and only in the last scene block.
        Assert.Equal(7, Count(output, @"^sprite [CDHS]\d\d at \(0\.\d\d, 0\.1"));
        Assert.Equal(6, Count(output, @"^sprite [CDHS]\d\d at \(0\.\d\d, 0\.2"));
        string[] hand = game.Lower_Deck.Concat(game.Upper_Deck).Select(c => c.name).ToArray();
        // The lower row followed by the upper row must already be in name order, that is by suit
        // letter and then by two-digit number.
        Assert.Equal(hand.OrderBy(n => n), hand);
        // Thirty-nine cards make three computer hands of 13.
        Assert.Equal(39, ai.AiCards.Count);
        Assert.Equal(39, game.Reserve.Count);
        Assert.Contains("image Turn_0: Turn", Screen(output));
        Assert.Matches("text Countdown: [1-5]", output);
    }

    [Fact]
    public void TouchPlaysTheCardAndTheHandClosesUp()
    {
        Deal();
        GameObject card = game.Lower_Deck[0];
        string played = Run(card.name + " Touch");
        Assert.Same(card, logic.CardsOnTable[0].Cards);
        // Once the touched card leaves, the remaining twelve are laid out again as 6 and 6.
        Assert.Equal(6, Count(played, @"^sprite [CDHS]\d\d at \(0\.\d\d, 0\.1"));
        Assert.Equal(6, Count(played, @"^sprite [CDHS]\d\d at \(0\.\d\d, 0\.2"));
    }

    [Fact]
    public void ComputersFollowSuitInTurn()
    {
        Deal();
        GameObject card = game.Lower_Deck[0];
        byte suit = card.GetComponent<CardIdetity>().CardType;
        // Records, before the play, whether each of seats 2, 3 and 4 holds the led suit. A seat
        // without that suit may play anything, so the loop below skips it.
        bool[] follows = Enumerable.Range(2, 3).Select(seat => ai.AiCards.Any(c => c.Player == seat && c.Card.GetComponent<CardIdetity>().CardType == suit)).ToArray();
        Run(card.name + " Touch");
        // Half a second of player loop gives the three computer seats time to answer in order.
        PlayerLoop.Run(0.5f);
        Assert.Equal(new[] { 1, 2, 3, 4 }, logic.CardsOnTable.Select(c => c.PlayerNumber));
        for (int i = 0; i < 3; i++)
        {
            Assert.True(!follows[i] || logic.CardsOnTable[i + 1].C_Type == suit);
        }
        // DeleteAi empties the computer hands. After a fresh deal it also leaves every AIBool flag
        // false.
        ai.DeleteAi();
        Assert.Empty(ai.AiCards);
        Deal();
        ai.DeleteAi();
        Assert.Empty(ai.AiCards);
        Assert.DoesNotContain(true, ai.AIBool);
    }

    [Fact]
    public void TrickGoesToTheWinnerWhoLeads()
    {
        Deal();
        GameObject card = game.Lower_Deck[0];
        Run(card.name + " Touch", "wait 0.2");
        // Exactly one label must read 1 after the first trick. Single throws if none or several
        // do.
        int winner = Enumerable.Range(1, 4).Single(seat => Text("Points_" + (seat - 1)) == "1");
        Assert.True(card.GetComponent<MoveCardOnTouchC>().Return);
        Assert.Equal(winner - 1, card.GetComponent<MoveCardOnTouchC>().Seatnumber);
        // Turn is true only when seat 1, this player, has won and so leads next.
        Assert.Equal(winner == 1, NetworkManager.Turn);
        Assert.True(logic.CardsOnTable.All(c => c.PlayerNumber == winner));
        Run("wait 1");
        Assert.Null(GameObject.Find(card.name));
    }

    [Fact]
    public void TimerPlaysTheLowestCardAndAWholeDealPlaysOut()
    {
        Deal();
        // OrderBy is stable, so on equal CardNumber the upper row's card comes first.
        GameObject lowest = game.Upper_Deck.Concat(game.Lower_Deck).OrderBy(c => c.GetComponent<CardIdetity>().CardNumber).First();
        // With no touch, the turn timer runs out and the game plays the lowest card for seat 1.
        Run("wait 3");
        Assert.Same(lowest, logic.CardsOnTable[0].Cards);
        // The loop is capped at 150 steps, so a stalled game fails at the assert below instead of
        // hanging.
        for (int i = 0; i < 150 && Score() < 13; i++)
        {
            Run("wait 0");
        }
        Assert.Equal(13, Score());
        // A second later a new hand of 13 is dealt and the score stays at 13.
        Run("wait 1");
        Assert.Equal(13, game.Lower_Deck.Count + game.Upper_Deck.Count);
        Assert.Equal(13, Score());
    }

    [Fact]
    public void PlayedCardGlidesToTheTable()
    {
        Deal();
        GameObject card = game.Lower_Deck[0];
        Run(card.name + " Touch");
        // Right after the touch, the card sits near the middle of the view, slightly above centre.
        Vector3 seen = Camera.main.WorldToViewportPoint(card.transform.position);
        Assert.InRange(seen.x, 0.49, 0.51);
        Assert.InRange(seen.y, 0.54, 0.56);
    }

    [Fact]
    public void SoundsPlayOnTapsDealPlayAndTimer()
    {
        // The deal output holds the tap on Room, the card fan and the looping timer sound.
        string dealt = Deal();
        Assert.Contains("sound: Click", dealt);
        Assert.Contains("sound: CardFan", dealt);
        Assert.Contains("sound: TimerSound (looping)", dealt);
        string played = Run(game.Lower_Deck[0].name + " Touch");
        Assert.Contains("sound: TimerSound stops", played);
        Assert.Contains("sound: CardPlace", played);
    }

    [Fact]
    public void BackgroundFillsTheScreen()
    {
        Assert.Contains("sprite Table at (0.50, 0.50) size (1.00, 1.00)", Deal());
    }
}
