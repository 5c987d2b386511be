using System;


namespace DeckLib
{
    /// <summary>
    /// Piles are card arrays where slot 0 is a sentinel and cards fill slots 1 upward; a slot whose
    /// index is 0 is empty.
    /// </summary>
    public class ModifyDeck
    {
        public struct card
        {
            public int suit;             // Spade, Club, Heart, Diamond
            public int face;             // 1 - 13
            public int index;            // Position within the Deck 0 - 52
            public int value;            // FaceCard Value.
            public bool visible;         // Show FaceUp or Backside.
            public vector2D position;    // Position X,Y in relation to WinForm GUI.
        }

        public struct vector2D
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// Reseeds from the given seed and returns the new one, so repeated calls with the chained
        /// seed give different cards.
        /// </summary>
        public int createCard(card[] deck, int num, int seed) 
        {
            Random random = new Random(seed);

            // change seed each time a card is created
            seed = random.Next();
            random = new Random(seed);

            // Create a new card
            deck[num].suit = random.Next(1, 5);
            deck[num].face = random.Next(1, 14);
            // Maps suit and face to 1..52, e.g. suit 3 face 5 gives (2 * 13) + 5 = 31.
            deck[num].value = ((deck[num].suit - 1) * 13) + deck[num].face;
            deck[num].index = num;
            deck[num].position.X = 0;
            deck[num].position.Y = 0;
            deck[num].visible = false;

            return seed;
        }

        /// <summary>
        /// Fills slots 1..52 and expects an array of at least 53 cards; slot 0 is marked -1 so
        /// getTopCard stops there.
        /// </summary>
        public card[] MakeDeck(card[] deck)
        {
            int seed = 0;
            Random random = new Random();
            bool exists, first;
            for(int num = 1; num < 53; num++)
            {
                seed = random.Next();
                seed = createCard(deck, num, seed);
                exists = true;
                first = true;

                // compare cards in existing deck until no match is found
                while (exists == true) 
                {
                    exists = false;
                    foreach (card card in deck)
                    {
                        // Skips the card being placed, found by its own index, so it is not
                        // compared with itself.
                        if (deck[num].index == card.index) continue;
                        if (deck[num].suit == card.suit)
                        {
                            if (deck[num].face == card.face)
                            {
                                exists = true;
                                // The first clash draws a fresh random card; later clashes step
                                // the face upward, which ends because at most 51 cards are already
                                // taken.
                                if (first == true)
                                {
                                    // generate a new card
                                    seed = createCard(deck, num, seed);
                                    first = false;
                                } else
                                {
                                    // use same suit but try next face card
                                    deck[num].face++;
                                }
                                
                                // Wraps face 13 to 1 of the next suit, and suit 4 back to suit 1,
                                // so stepping visits all 52 cards.
                                if (deck[num].face > 13) 
                                {
                                    deck[num].face = 1;
                                    deck[num].suit++;
                                    deck[num].value++;
                                    if (deck[num].suit > 4)
                                    { 
                                        deck[num].suit = 1;
                                        deck[num].value = 1;
                                    }
                                }
                                // Recomputes value after any change above, so the earlier
                                // adjustments to value never last.
                                deck[num].value = ((deck[num].suit - 1) * 13) + deck[num].face;
                            }
                        }

                    }
                }
            }
            // set zero number to invalid
            deck[0].index = -1;
            return deck;
        }

        /// <summary>
        /// Returns the card before the first empty slot; with no empty slot it returns the last
        /// card, and on an empty pile it returns the -1 sentinel.
        /// </summary>
        public card getTopCard(card[] deck)
        {
            // returns current cardIndex value
            // shows you the very next position where to put a card.
            for (int i = 1; i < deck.Length; i++)
            {
                if (deck[i].index == 0) return deck[i - 1];
            }
            return deck[deck.Length - 1];
        }

        public card removeTopCard(card[] deck)
        {
            // get the reference for index to set zero
            card card = getTopCard(deck);
            // An empty pile gives back its -1 sentinel and stays as it is.
            if (card.index < 0) return card;
            // Clears the slot named by the card's own index, which matches its position only while
            // index equals slot number.
            deck[card.index].index = 0;
            deck[card.index].face = 0;
            deck[card.index].suit = 0;
            deck[card.index].value = 0;
            deck[card.index].visible = false;
            // return card for removed card is typically used in addCard command.
            return card;
        }

        public bool addCard(card[] deck, card Card)
        {
            // Get next place to add card.
            card card = getTopCard(deck);
            // Treats the sentinel's -1 as 0 so the first card lands in slot 1.
            if (card.index < 0) card.index = 0;
            if ((card.index + 1) < deck.Length) deck[card.index + 1] = Card;
            else return false;
            // Renumbers the copied card to its new slot, keeping index equal to position.
            deck[card.index+1].index = card.index + 1;
            return true;
        }

        public bool addCard(card[] deck, int suit, int face)
        {
            // Get next place to add card.
            card card = this.getTopCard(deck);
            // Treats the sentinel's -1 as 0, then takes the slot after the top card.
            card.index = Math.Max(card.index, 0) + 1;
            if (card.index < deck.Length)
            {
                deck[card.index].suit = suit;
                deck[card.index].face = face;
                deck[card.index].value = ((suit - 1) * 13) + face;
                deck[card.index].index = card.index;
            }
            else return false;
            return true;
        }

        public void displayDeck(card[] deck)
        {
            foreach (card card in deck)
            {
                Console.Write(card.index + " " + card.suit + " " + card.face + "\n");
            }

        }

        public void transferCard(card[] fromdeck, card[] todeck)
        {
            // Moves nothing from an empty pile (top index 0 or the -1 sentinel), and removes from
            // the source only when addCard took the card, so a full target pile leaves both piles
            // as they were.
            card card = getTopCard(fromdeck);
            if (card.index > 0 && addCard(todeck, card)) removeTopCard(fromdeck);
        }

        public void transferCard(card[] fromdeck, card[] todeck, bool vis)
        {
            card card = getTopCard(fromdeck);
            card.visible = vis;
            if (card.index > 0 && addCard(todeck, card)) removeTopCard(fromdeck);
        }

        public void flipCard(int index, card[] deck)
        {
            if (deck[index].visible == true) deck[index].visible = false;
            else deck[index].visible = true;
        }


    }
}
