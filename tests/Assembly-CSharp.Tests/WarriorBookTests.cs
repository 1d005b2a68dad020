using UnityEngine;
using Xunit;

namespace Tests
{
    public class WarriorBookTests
    {
        static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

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

            GameObject book = new GameObject("Warrior Book");
            book.SetActive(false);
            book.AddComponent<UIPanel>().InternalClipRange = new Vector4(150, 0, 300, 300);
            UIDraggablePanel drag = book.AddComponent<UIDraggablePanel>();
            GameObject grid = Child(book, "Grid");
            WarriorBookWidget widget = grid.AddComponent<WarriorBookWidget>();
            widget.cellWidth = 300;
            widget._DraggablePanel = drag;
            widget._WarriorSets = sets;
            widget._CenterOnChild = grid.AddComponent<UICenterOnChild>();
            widget._GridItemTemplate = Child(grid, "Set Entry");
            WarriorBookEntry entry = widget._GridItemTemplate.AddComponent<WarriorBookEntry>();
            entry._Title = Child(entry.gameObject, "Title").AddComponent<UILabel>();
            entry._Description = Child(entry.gameObject, "Description").AddComponent<UILabel>();
            entry._Grid = Child(entry.gameObject, "Cards").AddComponent<UIGrid>();
            entry._WarriorRevealTimeline = entry.gameObject.AddComponent<Timeline>();
            entry._ReferenceKeyFrameEffect = entry.gameObject.AddComponent<TL_KeyframeEffect>();
            entry._WarriorRevealTexture = entry.gameObject.AddComponent<UITexture>();
            entry._EmptyTemplate = Child(entry.gameObject, "Empty").AddComponent<WarriorBookEmptyTemplate>();
            WarriorCard card = Child(entry.gameObject, "Card").AddComponent<WarriorCard>();
            card._WarriorButton = Child(card.gameObject, "Button").AddComponent<NGUIButton>();
            Child(card._WarriorButton.gameObject, "Picture").AddComponent<UITexture>();
            card.gameObject.SetActive(false);
            entry._WarriorCardTemplate = card;

            WarriorBookScrollbar scrollbar = Child(book, "Scroll Bar").AddComponent<WarriorBookScrollbar>();
            widget._BookScrollBar = scrollbar;
            scrollbar._WarriorSets = sets;
            scrollbar._DragPanel = drag;
            scrollbar._ScrollBar = scrollbar.gameObject.AddComponent<UIScrollBar>();
            scrollbar._ScrollBar.background = Child(scrollbar.gameObject, "Background").AddComponent<UISprite>();
            scrollbar._PipTemplate = Child(scrollbar.gameObject, "Pip");
            WarriorBookScrollPip pip = scrollbar._PipTemplate.AddComponent<WarriorBookScrollPip>();
            pip._Collected = scrollbar._PipTemplate.AddComponent<Timeline>();
            pip._NotCollected = scrollbar._PipTemplate.AddComponent<Timeline>();
            pip._NewWarrior = scrollbar._PipTemplate.AddComponent<Timeline>();
            WarriorDetailCard detail = new GameObject("Warrior Detail").AddComponent<WarriorDetailCard>();
            detail._Name = detail.gameObject.AddComponent<UILabel>();
            book.SetActive(true);
            PlayerLoop.RunFrame();

            Assert.Equal("First", entry._Title.text);
            WarriorCard[] cards = entry.GetComponentsInChildren<WarriorCard>();
            Assert.Single(cards);
            Assert.Equal(owned, cards[0].Warrior.Stats);
            Assert.Single(entry.GetComponentsInChildren<WarriorBookEmptyTemplate>());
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
            Object.Destroy(book);
            Object.Destroy(detail.gameObject);
        }
    }
}
