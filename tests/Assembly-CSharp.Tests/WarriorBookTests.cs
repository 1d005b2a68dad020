/*
 * Tests the warrior book screen that HostExample.BuildWarriorCollection builds from a WarriorSets
 * asset. The first test covers set entries, owned cards and empty places, the detail card on
 * click, the scroll pips and scroll bar, and where a new warrior's reveal sits. The second test
 * covers a won warrior staying owned over a save and load, and the owned-to-total count. Each test
 * destroys its screen and takes back what it added to the army or the collection.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WarriorBookTests
    {
        /// <summary>
        /// Builds a set from a name and its warriors. The description is left empty, and null
        /// warriors are allowed, as in the first set's second slot.
        /// </summary>
        static WarriorSet Set(string name, params CollectibleWarriorStats[] warriors)
        {
            return new WarriorSet { _Name = new TranslatableString { _Text = name }, _Description = new TranslatableString(), _Warriors = warriors };
        }

        [Fact]
        public void TheBookShowsASetAnEntryRevealsOwnedWarriorsMarksThePipsAndScrollsOnToLaterSets()
        {
            _ = Scene.Server;
            // This is the default warrior the player already owns, which makes the count read "1/"
            // below.
            CollectibleWarriorStats owned = WarriorCollection.GetWarriorStats("DefaultCollectibleWarrior");
            // A coming-soon warrior made in memory. The player never owns it.
            CollectibleWarriorStats comingSoon = ScriptableObject.CreateInstance<CollectibleWarriorStats>();
            comingSoon._Availability = CollectibleWarriorStats.eAvailability.ComingSoon;
            WarriorSets sets = ScriptableObject.CreateInstance<WarriorSets>();
            // Three sets: First holds the owned warrior and a null slot, Second holds only the
            // coming-soon warrior, and Third holds the owned warrior again.
            sets._SetList = new[] { Set("First", owned, null), Set("Second", comingSoon), Set("Third", owned) };

            GameObject screen = HostExample.BuildWarriorCollection(sets);
            screen.SetActive(true);
            WarriorBookEntry entry = screen.GetComponentInChildren<WarriorBookEntry>();
            WarriorBookScrollbar scrollbar = screen.GetComponentInChildren<WarriorBookScrollbar>();
            GameObject grid = screen.GetComponentInChildren<WarriorBookWidget>().gameObject;
            WarriorDetailCard detail = screen.GetComponentInChildren<WarriorDetailCard>();
            PlayerLoop.RunFrame();
            // The count shows owned warriors over all collectible ones in the army.
            Assert.Equal("1/" + ArmyReference.Army._AllCollectibleWarriors.Count, screen.GetComponentInChildren<WarriorBookDisplayItem>().GetComponent<UILabel>().text);

            Assert.Equal("First", entry._Title.text);
            WarriorCard[] cards = entry.GetComponentsInChildren<WarriorCard>();
            // First shows one card for the owned warrior and one empty template for the null slot.
            Assert.Single(cards);
            Assert.Equal(owned, cards[0].Warrior.Stats);
            Assert.Single(entry.GetComponentsInChildren<WarriorBookEmptyTemplate>());
            // Input is blocked at first, so the test waits up to 2000 frames before the click that
            // fills the detail card.
            Assert.True(Scene.RunUntil(() => !UICamera.disableAllInput, 2000));
            cards[0]._WarriorButton.gameObject.SendMessage("OnClick");
            Assert.Equal(cards[0].Warrior, detail.Warrior);

            WarriorBookScrollPip[] pips = scrollbar.GetComponentsInChildren<WarriorBookScrollPip>();
            // There is one pip per slot across the sets, 2 + 1 + 1 = 4. Only pips for owned
            // warriors have played their collected timeline.
            Assert.Equal(new[] { true, false, false, true }, System.Array.ConvertAll(pips, each => each._Collected.isPlaying || each._Collected.time > 0));

            // a wider bar spreads each set's pips across the set's share
            scrollbar._ScrollBar.background.transform.localScale = new Vector3(300, 1, 1);
            PlayerLoop.RunFrame();
            // A 300-wide bar over three sets gives each set 100. First's two pips split that into
            // steps of 50.
            Assert.Equal(50f, pips[1].transform.localPosition.x - pips[0].transform.localPosition.x);

            // the coming-soon warrior isn't owned, so its set shows the empty place
            WarriorBookEntry second = grid.GetComponentsInChildren<WarriorBookEntry>()[1];
            Assert.Equal("Second", second._Title.text);
            Assert.Empty(second.GetComponentsInChildren<WarriorCard>());

            // the scroll bar takes the book to the last set and back to the first, and follows the panel
            foreach ((float value, string set) in new[] { (1f, "Third"), (0f, "First") })
            {
                // Two frames let the panel move. The shown entry is the one lined up with the
                // panel's clip offset to within a unit, and scrollValue stays as it was set.
                scrollbar._ScrollBar.scrollValue = value;
                PlayerLoop.RunFrame();
                PlayerLoop.RunFrame();
                UIPanel panel = grid.transform.parent.GetComponent<UIPanel>();
                WarriorBookEntry shown = System.Array.Find(grid.GetComponentsInChildren<WarriorBookEntry>(), each => Mathf.Abs(each.transform.position.x - panel.transform.position.x - panel.InternalClipRange.x) < 1f);
                Assert.Equal((set, value), (shown._Title.text, scrollbar._ScrollBar.scrollValue));
            }

            // a newly won warrior's reveal stays on its card
            grid.GetComponent<WarriorBookWidget>().SetCollectedWarrior(0, 0);
            PlayerLoop.RunFrame();
            Vector3 revealAt = entry._WarriorRevealTexture.transform.position;
            PlayerLoop.RunFrame();
            Assert.Equal(revealAt, entry._WarriorRevealTexture.transform.position);
            Assert.Equal(entry.GetComponentInChildren<WarriorCard>()._WarriorButton.GetComponentsInChildren<UITexture>(true)[0].transform.position, revealAt);
            Object.Destroy(screen);
        }

        [Fact]
        public void AWarriorThePlayerWinsIsStillOwnedAfterARestartAndTheCollectionCountsIt()
        {
            _ = Scene.Server;
            // A copy of the default stats named SecondWarrior makes the army two warriors, only
            // one of them owned, so the count starts at "1/2".
            CollectibleWarriorStats second = Object.Instantiate(WarriorCollection.GetWarriorStats("DefaultCollectibleWarrior"));
            second.name = "SecondWarrior";
            ArmyReference.Army._AllCollectibleWarriors.Add(second);
            GameObject screen = HostExample.BuildWarriorCollection((WarriorSets)Resources.Load("WarriorSets", typeof(WarriorSets)));
            UILabel size = screen.GetComponentsInChildren<WarriorBookDisplayItem>(true)[0].GetComponent<UILabel>();
            try
            {
                screen.SetActive(true);
                Assert.Equal("1/2", size.text);
                WarriorCollectionSaveGame.Instance.GetWarriors().Add(new CollectibleWarrior(second) { _UniqueId = "won-1" });
                // The save is written and the in-memory collection cleared, so LoadAllGameData
                // must bring the warrior back from the save with its stats id.
                SaveGame.Instance.SaveAllGameData(true, false, false);

                // the game starts again: the save game is read back
                WarriorCollectionSaveGame.Instance.GetWarriors().Clear();
                SaveGame.Instance.LoadAllGameData();
                Assert.Equal("SecondWarrior", WarriorCollectionSaveGame.Instance.GetWarrior("won-1")._StatsId);
                // Toggling the screen makes it count again, now "2/2".
                screen.SetActive(false);
                screen.SetActive(true);
                Assert.Equal("2/2", size.text);
            }
            finally
            {
                // Removes the added stats and the won warrior so later tests see the army and
                // collection as before.
                ArmyReference.Army._AllCollectibleWarriors.Remove(second);
                WarriorCollectionSaveGame.Instance.GetWarriors().RemoveAll(warrior => warrior._UniqueId == "won-1");
                Object.Destroy(screen);
            }
        }
    }
}
