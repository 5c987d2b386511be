// The library's one short example: deals from a new deck onto a second pile and prints that pile.
using System;
using DeckLib;
using static DeckLib.ModifyDeck;

ModifyDeck m = new ModifyDeck();
card[] deck = m.MakeDeck(new card[53]);
card[] pile = new card[8];

// deal three cards face up, turn the middle one back over, then add the King of suit 1
for (int i = 0; i < 3; i++) m.transferCard(deck, pile, true);
m.flipCard(2, pile);
m.addCard(pile, 1, 13);

card removed = m.removeTopCard(deck);
Console.WriteLine("Removed from the deck: " + removed.suit + " " + removed.face);
Console.WriteLine("Pile (index suit face):");
m.displayDeck(pile);
