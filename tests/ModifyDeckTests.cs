/*
 * These xUnit facts pin down the expected behaviour of ModifyDeck on arrays of card structs, where
 * slot 0 is a base slot and cards fill slots 1 upward with the top card in the highest filled
 * slot. A built deck is a 53-slot array holding 52 cards, each with a value of (suit - 1) * 13 +
 * face. The facts check building and seeding, reading and removing the top card, adding by card or
 * by suit and face, moving cards between piles, flipping, and console display. Because card is a
 * value type, a fresh array starts as all-zero slots.
 */
using System;
using System.IO;
using System.Linq;
using DeckLib;
using Xunit;
using static DeckLib.ModifyDeck;

public class ModifyDeckTests
{
    /// <summary>
    /// xUnit builds a new class instance for each fact, so every test gets its own ModifyDeck.
    /// </summary>
    readonly ModifyDeck m = new ModifyDeck();

    [Fact]
    public void MakeDeckGives52DifferentCardsFaceDown()
    {
        card[] deck = m.MakeDeck(new card[53]);
        Assert.Equal(-1, deck[0].index);
        for (int i = 1; i < 53; i++)
        {
            Assert.Equal(i, deck[i].index);
            Assert.InRange(deck[i].suit, 1, 4);
            Assert.InRange(deck[i].face, 1, 13);
            // For example, suit 3 face 7 must carry value 26 + 7 = 33, so each of the 52 values is
            // in the range 1 to 52.
            Assert.Equal((deck[i].suit - 1) * 13 + deck[i].face, deck[i].value);
            Assert.False(deck[i].visible);
        }
        // 52 distinct values over 52 cards means no card repeats.
        Assert.Equal(52, deck.Skip(1).Select(c => c.value).Distinct().Count());
    }

    [Fact]
    public void CreateCardFillsSlotAndReturnsNewSeed()
    {
        card[] d = new card[3];
        // The returned seed must differ from the one passed in, so callers can chain it into the
        // next call.
        Assert.NotEqual(42, m.createCard(d, 2, 42));
        Assert.Equal(2, d[2].index);
        Assert.InRange(d[2].suit, 1, 4);
        Assert.InRange(d[2].face, 1, 13);
        Assert.Equal((d[2].suit - 1) * 13 + d[2].face, d[2].value);
    }

    [Fact]
    public void ChainedSeedKeepsChangingAndGivesDifferentCards()
    {
        card[] d = new card[101];
        int seed = 123456789;
        for (int i = 1; i <= 100; i++)
        {
            int next = m.createCard(d, i, seed);
            Assert.NotEqual(seed, next);
            seed = next;
        }
        // Chaining seeds over 100 cards must give more than one card value.
        Assert.True(d.Skip(1).Select(c => c.value).Distinct().Count() > 1);
    }

    [Fact]
    public void GetTopCardGivesLastFilledSlotOrSentinel()
    {
        card[] deck = m.MakeDeck(new card[53]);
        Assert.Equal(deck[52], m.getTopCard(deck));
        card[] pile = new card[4];
        // Setting index -1 marks slot 0 as the base, so the top of an otherwise empty pile reads
        // as -1.
        pile[0].index = -1;
        Assert.Equal(-1, m.getTopCard(pile).index);
        m.addCard(pile, deck[7]);
        Assert.Equal(deck[7].value, m.getTopCard(pile).value);
    }

    [Fact]
    public void RemoveTopCardReturnsItAndEmptiesItsSlot()
    {
        card[] deck = m.MakeDeck(new card[53]);
        card top = deck[52];
        Assert.Equal(top, m.removeTopCard(deck));
        // The emptied slot must equal the all-zero default card.
        Assert.Equal(new card(), deck[52]);
        Assert.Equal(deck[51], m.getTopCard(deck));
        card[] empty = { new card { index = -1 } };
        Assert.Equal(-1, m.removeTopCard(empty).index);
        Assert.Equal(-1, empty[0].index);
    }

    [Fact]
    public void AddCardPutsCardOnTopRenumberedAndRefusesFullPile()
    {
        card[] deck = m.MakeDeck(new card[53]);
        card[] pile = new card[3];
        Assert.True(m.addCard(pile, deck[30]));
        Assert.True(m.addCard(pile, deck[40]));
        Assert.Equal(deck[30].value, pile[1].value);
        Assert.Equal(2, m.getTopCard(pile).index);
        Assert.Equal(deck[40].value, m.getTopCard(pile).value);
        // A 3-slot pile holds the base slot plus two cards, so a third add must fail.
        Assert.False(m.addCard(pile, deck[5]));
    }

    [Fact]
    public void AddCardBySuitAndFaceLandsAboveTopCardAndRefusesFullPile()
    {
        card[] pile = new card[3];
        pile[0].index = -1;
        Assert.True(m.addCard(pile, 2, 5));
        Assert.True(m.addCard(pile, 3, 7));
        Assert.Equal(-1, pile[0].index);
        // Suit 2 face 5 gives (2 - 1) * 13 + 5 = 18.
        Assert.Equal((1, 2, 5, 18), (pile[1].index, pile[1].suit, pile[1].face, pile[1].value));
        card top = m.getTopCard(pile);
        Assert.Equal((2, 3, 7, 33), (top.index, top.suit, top.face, top.value));
        Assert.False(m.addCard(pile, 1, 1));
    }

    [Fact]
    public void TransferCardMovesTopCardFaceUpDownOrAsItIs()
    {
        card[] deck = m.MakeDeck(new card[53]);
        card[] pile = new card[4];
        card top = deck[52];
        m.transferCard(deck, pile, true);
        Assert.Equal(top.value, pile[1].value);
        Assert.True(pile[1].visible);
        Assert.Equal(51, m.getTopCard(deck).index);
        m.transferCard(deck, pile, false);
        Assert.False(pile[2].visible);
        // After two transfers the deck's top is slot 50, so this turns it face up, and the
        // flagless transfer below must keep it face up.
        m.flipCard(50, deck);
        m.transferCard(deck, pile);
        Assert.True(m.getTopCard(pile).visible);
        Assert.Equal(3, m.getTopCard(pile).index);
        card[] empty = { new card { index = -1 } };
        m.transferCard(empty, deck);
        m.transferCard(empty, deck, true);
        // The deck started at 52 cards, lost three, and gained nothing from the empty pile,
        // leaving its top at 49.
        Assert.Equal(49, m.getTopCard(deck).index);
    }

    [Fact]
    public void TransferOntoFullPileLeavesBothPilesAsTheyWere()
    {
        card[] deck = m.MakeDeck(new card[53]);
        card[] full = new card[2];
        m.addCard(full, deck[1]);
        // Cloning an array of structs copies the card values, so the later comparisons would catch
        // any change.
        card[] deckBefore = (card[])deck.Clone(), fullBefore = (card[])full.Clone();
        m.transferCard(deck, full);
        m.transferCard(deck, full, true);
        Assert.Equal(deckBefore, deck);
        Assert.Equal(fullBefore, full);
    }

    [Fact]
    public void FlipCardTurnsCardOverAndBack()
    {
        card[] deck = m.MakeDeck(new card[53]);
        m.flipCard(10, deck);
        Assert.True(deck[10].visible);
        m.flipCard(10, deck);
        Assert.False(deck[10].visible);
    }

    [Fact]
    public void DisplayDeckWritesIndexSuitFaceForEachSlot()
    {
        card[] pile = new card[3];
        pile[1] = new card { index = 1, suit = 4, face = 12 };
        StringWriter output = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(output);
        try { m.displayDeck(pile); }
        finally { Console.SetOut(old); }
        // Slots that were never filled print as 0 0 0.
        Assert.Equal("0 0 0\n1 4 12\n0 0 0\n", output.ToString());
    }
}
