/*
 * Rule checks on the dealt game from Game. xUnit builds that game again in the constructor for
 * every test case. Table feeds named cards to CardCheck as seats 1 upward, so a trick of four is
 * scored when the fourth card lands. Hands are replaced with fresh card clones, and then
 * ChoosableCard or AI_ChooseCard decides which cards may be played. The Cases rows give the table,
 * the hand and the allowed names, and both the touch test and the computer test use them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules of play, on the dealt game scene with the table and the hands set for each case.
/// </summary>
public class RuleTests
{
    GameManager game;
    GameLogic logic;
    AI ai;

    public RuleTests()
    {
        Game();
        game = Manager<GameManager>();
        logic = Manager<GameLogic>();
        ai = Manager<AI>();
    }

    void Table(string cards)
    {
        string[] names = cards.Split(' ');
        for (int i = 0; i < names.Length; i++)
        {
            // Card i is played for seat i + 1.
            logic.CardCheck(Card(names[i]), 0, true, i + 1);
        }
    }

    /// <summary>
    /// H05 H09 H02 C14 goes to seat 2 because an off-suit club does not win. H05 H09 S02 H14 goes
    /// to seat 3 because any spade beats hearts. H05 S12 S03 H14 goes to seat 2, the higher spade.
    /// </summary>
    [Theory]
    [InlineData("H05 H09 H02 C14", 2)]
    [InlineData("H05 H09 S02 H14", 3)]
    [InlineData("H05 S12 S03 H14", 2)]
    public void TrickGoesToTheHighestOfTheLedSuitUnlessTrumped(string cards, int winner)
    {
        Table(cards);
        Assert.Equal("1", Text("Points_" + (winner - 1)));
    }

    /// <summary>
    /// Row by row: a player who can beat the led suit must do so (S05 → S09, H05 H09 → H10). A
    /// player who cannot beat it must still follow (S10 → S03), even when the trick is trumped (H05
    /// S02 → H03 H14). With no card of the suit, a spade that beats the trump is required (S09 →
    /// S12), any spade otherwise (S02). With neither, any card may be played (C04 D02).
    /// </summary>
    public static IEnumerable<object[]> Cases = new[]
    {
        new object[] { "S05", "S03 S09 H04", "S09" },
        new object[] { "S10", "S03 H04", "S03" },
        new object[] { "H05 S02", "H03 H14 S09 C02", "H03 H14" },
        new object[] { "H05 S09", "S03 S12 C02", "S12" },
        new object[] { "H05 H09", "H03 H10 S02", "H10" },
        new object[] { "H05", "H03 S02 C04", "H03" },
        new object[] { "H05", "S02 C04", "S02" },
        new object[] { "H05", "C04 D02", "C04 D02" },
    };

    [Theory]
    [MemberData(nameof(Cases))]
    public void OnlyLegalCardsCanBeTouched(string table, string hand, string legal)
    {
        Table(table);
        game.Upper_Deck = hand.Split(' ').Select(Card).ToList();
        game.Lower_Deck.Clear();
        logic.ChoosableCard();
        Assert.Equal(legal, string.Join(" ", game.Upper_Deck.Where(c => c.GetComponent<BoxCollider2D>().enabled).Select(c => c.name)));
        // A card can be touched exactly when its red channel is 1, so greyed cards show a lower
        // red.
        Assert.All(game.Upper_Deck, c => Assert.Equal(c.GetComponent<BoxCollider2D>().enabled, c.GetComponent<SpriteRenderer>().color.r == 1));
    }

    [Theory]
    [MemberData(nameof(Cases))]
    public void ComputerPlaysALegalCard(string table, string hand, string legal)
    {
        Table(table);
        // The computer plays for the seat after the cards on the table.
        int seat = logic.CardsOnTable.Count + 1;
        ai.AiCards = hand.Split(' ').Select(name => new ReserveAI(Card(name), seat)).ToList();
        ai.AI_ChooseCard(seat);
        Assert.Contains(logic.CardsOnTable.Last().Cards.name, legal.Split(' '));
        // Exactly one card leaves the computer hand.
        Assert.Equal(hand.Split(' ').Length - 1, ai.AiCards.Count);
    }

    [Fact]
    public void TouchOutOfTurnDoesNothing()
    {
        GameObject first = game.Lower_Deck[0], second = game.Lower_Deck[1];
        // The second touch comes after the turn has passed, so only one seat-1 card reaches the
        // table and the second stays in hand.
        Run(first.name + " Touch", second.name + " Touch");
        Assert.Single(logic.CardsOnTable, c => c.PlayerNumber == 1);
        Assert.Contains(second, game.Lower_Deck.Concat(game.Upper_Deck));
    }

    [Fact]
    public void GreyedCardTakesNoTap()
    {
        Table("H05");
        game.Upper_Deck = new List<GameObject> { Card("H03"), Card("C04") };
        game.Lower_Deck.Clear();
        // Calls the Turn RPC for this player so that taps are taken.
        game.photonView.RPC("Turn", PhotonNetwork.player, true, false);
        Assert.Contains("C04 takes no tap", Run("C04 Touch"));
        Assert.Single(logic.CardsOnTable);
        Run("H03 Touch");
        // H03 becomes the second card on the table.
        Assert.Equal("H03", logic.CardsOnTable[1].Cards.name);
    }
}
