using UnityEngine;
using Xunit;

namespace Tests
{
    public class WarriorBookTests
    {
        static WarriorSet Set(string name, params CollectibleWarriorStats[] warriors)
        {
            return new WarriorSet { _Name = new TranslatableString { _Text = name }, _Description = new TranslatableString(), _Warriors = warriors };
        }

        [Fact]
        public void TheBookShowsASetAnEntryRevealsOwnedWarriorsMarksThePipsAndScrollsOnToLaterSets()
        {
            _ = Scene.Server;
            if (!WarriorCollectionSaveGame.Instance.CollectionData.ContainsKey("DefaultCollectibleWarrior"))
                WarriorCollectionSaveGame.Instance.GetWarriors().Add(new CollectibleWarrior { _StatsId = "DefaultCollectibleWarrior" });
            CollectibleWarriorStats owned = WarriorCollection.GetWarriorStats("DefaultCollectibleWarrior");
            CollectibleWarriorStats comingSoon = ScriptableObject.CreateInstance<CollectibleWarriorStats>();
            comingSoon._Availability = CollectibleWarriorStats.eAvailability.ComingSoon;
            WarriorSets sets = ScriptableObject.CreateInstance<WarriorSets>();
            sets._SetList = new[] { Set("First", owned, null), Set("Second", comingSoon), Set("Third", owned) };

            GameObject screen = HostExample.BuildWarriorCollection(sets);
            screen.SetActive(true);
            WarriorBookEntry entry = screen.GetComponentInChildren<WarriorBookEntry>();
            WarriorBookScrollbar scrollbar = screen.GetComponentInChildren<WarriorBookScrollbar>();
            GameObject grid = screen.GetComponentInChildren<WarriorBookWidget>().gameObject;
            WarriorDetailCard detail = screen.GetComponentInChildren<WarriorDetailCard>();
            PlayerLoop.RunFrame();
            Assert.Equal("1/" + ArmyReference.Army._AllCollectibleWarriors.Count, screen.GetComponentInChildren<WarriorBookDisplayItem>().GetComponent<UILabel>().text);

            Assert.Equal("First", entry._Title.text);
            WarriorCard[] cards = entry.GetComponentsInChildren<WarriorCard>();
            Assert.Single(cards);
            Assert.Equal(owned, cards[0].Warrior.Stats);
            Assert.Single(entry.GetComponentsInChildren<WarriorBookEmptyTemplate>());
            Assert.True(Scene.RunUntil(() => !UICamera.disableAllInput, 2000));
            cards[0]._WarriorButton.gameObject.SendMessage("OnClick");
            Assert.Equal(cards[0].Warrior, detail.Warrior);

            WarriorBookScrollPip[] pips = scrollbar.GetComponentsInChildren<WarriorBookScrollPip>();
            Assert.Equal(new[] { true, false, false, true }, System.Array.ConvertAll(pips, each => each._Collected.isPlaying));

            // the coming-soon warrior isn't owned, so its set shows the empty place
            WarriorBookEntry second = grid.GetComponentsInChildren<WarriorBookEntry>()[1];
            Assert.Equal("Second", second._Title.text);
            Assert.Empty(second.GetComponentsInChildren<WarriorCard>());

            scrollbar._ScrollBar.scrollValue = 1f;
            PlayerLoop.RunFrame();
            Assert.Contains("Third", System.Array.ConvertAll(grid.GetComponentsInChildren<WarriorBookEntry>(), each => each._Title.text));
            Object.Destroy(screen);
        }
    }
}
