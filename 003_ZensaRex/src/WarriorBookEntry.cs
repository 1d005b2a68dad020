/*
 * Shows one warrior set as a page of the warrior book: a title, a description and a grid of card
 * slots. Initialise builds a fixed number of slot pairs, each a card and an empty placeholder, and
 * UpdateSet fills them for a given set, choosing per slot between card, placeholder or neither.
 * When a new warrior is being revealed, UpdateSet hides that card and plays a reveal timeline with
 * its texture, and TriggerRevealOnCard shows it again later. Pressing a card opens its detail view
 * or an uncollected-warrior popup.
 */
using System.Linq;

using UnityEngine;

public class WarriorBookEntry : MonoBehaviour {

    public WarriorCard _WarriorCardTemplate;
    public WarriorBookEmptyTemplate _EmptyTemplate;
    public UIGrid _Grid;
    public Vector3 _CardScale = Vector3.one;

    public UILabel _Title;
    public UILabel _Description;

    public Timeline _WarriorRevealTimeline;
    public TL_KeyframeEffect _ReferenceKeyFrameEffect;
    public UITexture _WarriorRevealTexture;

    private WarriorCard[] _cards;
    private WarriorBookEmptyTemplate[] _nonCards;
    private int _numCards = 0;

    /// <summary>
    /// zMaxNumCards should be the size of the largest set, since UpdateSet can hide slots past a
    /// set's length but cannot add any.
    /// </summary>
    public void Initialise(int zMaxNumCards) {

        _numCards = zMaxNumCards;
        _cards = new WarriorCard[_numCards];
        _nonCards = new WarriorBookEmptyTemplate[_numCards];

        // Make template visible for duplication
        _EmptyTemplate.gameObject.SetActive(true);

        // Create from templates and assign to grid
        for (var i = 0; i < _numCards; i++) {
            // Each slot gets a card and a placeholder side by side in the grid, named by slot, for
            // example 3_Card and 3_Empty; UpdateSet shows at most one of the pair.
            GameObject warriorCardGO = GameObjectUtils.InstantiateAndAttach(_WarriorCardTemplate.gameObject, _Grid.gameObject, false);
            warriorCardGO.name = i + "_Card";
            _cards[i] = warriorCardGO.GetComponent<WarriorCard>();
            _cards[i].IsDraggable = false;
            _cards[i].transform.localScale = _CardScale;
            _nonCards[i] = GameObjectUtils.InstantiateAndAttach(_EmptyTemplate.gameObject, _Grid.gameObject, false).GetComponent<WarriorBookEmptyTemplate>();
            _nonCards[i].name = i + "_Empty";
        }

        // Hides the template again so it is not shown itself.
        _EmptyTemplate.gameObject.SetActive(false);
    }

    public void UpdateSet(WarriorSet zSet, bool zRevealingNewWarrior, int zNewWarriorIndex) {

        _Title.text = zSet._Name.Translate();
        _Description.text = zSet._Description.Translate();

        int cardIndex = 0;

        for (int j = 0; j < _numCards; j++) {
            // Slots past the end of the set show nothing.
            if (j >= zSet._Warriors.Length) {
                _nonCards[j].gameObject.SetActive(false);
                _cards[j].gameObject.SetActive(false);
            } else {

                // Removing before adding keeps one subscription per card however often UpdateSet
                // runs.
                _cards[j].OnPressed -= OnCardSelected;
                _cards[j].OnPressed += OnCardSelected;

                var isCollected = WarriorCollectionSaveGame.Instance.IsCollected(zSet._Warriors[j]);

                // Empty set entries and uncollected Coming Soon warriors show the placeholder;
                // collected warriors show a card even if Coming Soon.
                if (zSet._Warriors[j] == null || (!isCollected && zSet._Warriors[j]._Availability == CollectibleWarriorStats.eAvailability.ComingSoon)) {
                    _nonCards[j].gameObject.SetActive(true);
                    _cards[j].gameObject.SetActive(false);
                } else {
                    _nonCards[j].gameObject.SetActive(false);
                    _cards[j].gameObject.SetActive(true);

                    CollectibleWarrior collectibleWarrior = null;
                    // Collected warriors use the saved instance with its progress; others get a
                    // new instance built from base stats for display.
                    if (isCollected) {
                        collectibleWarrior = WarriorCollectionSaveGame.Instance.GetWarrior(zSet._Warriors[j].Id);
                    } else {
                        collectibleWarrior = new CollectibleWarrior(WarriorCollection.GetWarriorStats(zSet._Warriors[j].Id));
                    }

                    cardIndex++;
                    _cards[j].SetWarrior(collectibleWarrior, false, false, false);
                    _cards[j].name = j + "_Card";
                }
            }
        }

        // zNewWarriorIndex must be a visible card slot. The first UITexture under its button,
        // searched including inactive children, supplies the image and reference transform for the
        // reveal, and the card's button stays hidden until TriggerRevealOnCard.
        if (zRevealingNewWarrior) {

            var origUITexture = _cards[zNewWarriorIndex]._WarriorButton.GetComponentsInChildren<UITexture>(true)[0];

            _WarriorRevealTexture.mainTexture = origUITexture.mainTexture;
            _ReferenceKeyFrameEffect._ReferenceTransform = origUITexture.transform;

            _WarriorRevealTimeline.Play();

            _cards[zNewWarriorIndex]._WarriorButton.ShowButtonEnabled(false);
            _cards[zNewWarriorIndex]._WarriorButton.Folder.Alpha = 0;

        }

        // Lays the grid out again after the slots' visibility has changed.
        _Grid.Reposition();
    }

    private void OnCardSelected(WarriorCard card) {
        // Card presses are ignored while the player is on any of these four tutorial sequences.
        if (TutorialSaveGame.Instance.IsOnTutorialSequence("SEQUENCE5") ||
            TutorialSaveGame.Instance.IsOnTutorialSequence("SEQUENCE2") ||
            TutorialSaveGame.Instance.IsOnTutorialSequence("SEQUENCE10") ||
            TutorialSaveGame.Instance.IsOnTutorialSequence("SEQUENCE12")) {
                return;
            }
        
        if (WarriorCollectionSaveGame.Instance.IsCollected(card.Warrior.Stats)) {
            SceneSingleton<WarriorDetailCard>.Instance.ShowNormal(card.Warrior);
        } else {
            // The OK action does nothing, and ProcessString passes the popup text through
            // unchanged.
            PrefabSingleton<UIPopup>.Instance.ShowOK(SingletonAsset<GenericPopups>.Instance.GetPopup(GenericPopups.WarriorBookPopups.UncollectedWarrior), () => { }, ProcessString);
        }
    }

    /// <summary>
    /// Undoes the hiding done in UpdateSet's reveal branch and plays the card's own reveal timeline
    /// if it has one.
    /// </summary>
    public void TriggerRevealOnCard(int zWarriorIndex) {
        _cards[zWarriorIndex]._WarriorButton.ShowButtonEnabled(true);
        _cards[zWarriorIndex]._WarriorButton.Folder.Alpha = 1;

        if (_cards[zWarriorIndex]._WarriorRevealTimeline != null) {
            _cards[zWarriorIndex]._WarriorRevealTimeline.Play();
        }
    }

    public string ProcessString(string text) {
        return text;
    }
}
