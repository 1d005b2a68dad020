/*
 * Draws a scroll bar for the warrior book with one pip per warrior, grouped by set, and keeps it
 * in step with the draggable book panel both ways. Start builds the pips once. Update re-spaces
 * them whenever the bar's drawn width changes and copies the panel's scroll position onto the bar
 * each frame, while ScrollBarChanged sends user moves of the bar back to the panel. RefreshPips
 * plays each pip's collected, not collected or new timeline, walking the sets in the same order as
 * Start so pip indices line up.
 */
using UnityEngine;

public class WarriorBookScrollbar : MonoBehaviour {

    public WarriorSets _WarriorSets;
    public float _MinPixelsPerWarrior = 1.0f;
    public UIDraggablePanel _DragPanel;
    public UIScrollBar _ScrollBar;
    public GameObject _PipTemplate;

    private Transform[] _pipTransforms;
    private WarriorBookScrollPip[] _pips;
    private Transform _scrollBarTransform;

    private int _maxWarriorsPerGroup = 0;
    private int _totalNumWarriors = 0;

    private bool _started = false;

    private bool _ignoreCallBack = false;

    private float _previousWidth = -1;

    /// <summary>
    /// Guarded so RefreshPips can run it before Unity does; whichever call comes first builds the
    /// pips and the second returns.
    /// </summary>
    private void Start() {
        if (_started) {
            return;
        }
        _started = true;

        _ScrollBar.onChange += ScrollBarChanged;
        _scrollBarTransform = _ScrollBar.background.transform;

        // Get Max number of warriors in an list
        foreach (var set in _WarriorSets._SetList) {
            if (set._Warriors.Length > _maxWarriorsPerGroup) {
                _maxWarriorsPerGroup = set._Warriors.Length;
            }
            _totalNumWarriors += set._Warriors.Length;
        }

        // One pip per warrior across all sets, indexed in set order.
        _pipTransforms = new Transform[_totalNumWarriors];
        _pips = new WarriorBookScrollPip[_totalNumWarriors];

        // The template is active while cloning so the clones come out active, then it is hidden
        // again.
        _PipTemplate.gameObject.SetActive(true);

        // Create Pip items and add to array
        for (var i = 0; i < _totalNumWarriors; i++) {
            var pipGO = GameObjectUtils.InstantiateAndAttach(_PipTemplate, gameObject, false);
            _pipTransforms[i] = pipGO.transform;
            _pips[i] = pipGO.GetComponent<WarriorBookScrollPip>();
        }

        _PipTemplate.gameObject.SetActive(false);
    }

    private void Update() {
        var drawWidth = _scrollBarTransform.localScale.x;

        // Layout is redone only when the bar's x scale changes; _previousWidth starts at -1 so the
        // first frame always lays out.
        if (drawWidth != _previousWidth) {
            _previousWidth = drawWidth;

            var scrollBarBorder = _ScrollBar.background.border;
            // Each set gets an equal share of the width, and its pips are spaced by that share
            // divided by the largest set's size, with _MinPixelsPerWarrior as a floor. Example:
            // width 300, 3 sets, largest set 5: group width 100, spacing 20, first pip at 50 - 30
            // = 20, then 40, 60 and so on; the next set starts at 120.
            var groupWidth = drawWidth / _WarriorSets._SetList.Length;
            var pixelsPerWarrior = groupWidth / _maxWarriorsPerGroup;

            pixelsPerWarrior = Mathf.Max(pixelsPerWarrior, _MinPixelsPerWarrior);

            Debug.Log("Pixels Per Warrior Group = " + groupWidth + " : total width = " + drawWidth);

            // The handle covers one set's share of the track, 1/3 for three sets.
            _ScrollBar.barSize = 1.0f / _WarriorSets._SetList.Length;

            var pos = ((groupWidth / 2) - ((pixelsPerWarrior) * 1.5f));
            var count = 0;
            foreach (var set in _WarriorSets._SetList) {
                var pipPos = pos;
                for (var i = 0; i < set._Warriors.Length; i++) {

                    _pipTransforms[count++].localPosition = new Vector3(pipPos, 0, 0);
                    pipPos += pixelsPerWarrior;
                }
                pos += groupWidth;
            }


        }

        Bounds bounds = _DragPanel.bounds;
        Vector2 min = bounds.min;
        Vector2 max = bounds.max;

        if (_DragPanel.panel.clipping == UIDrawCall.Clipping.SoftClip) {
            Vector2 soft = _DragPanel.panel.clipSoftness;
            min -= soft;
            max += soft;
        }

        // left and right are how far the content reaches past the clip area on each side, as
        // fractions of its width; the scroll value is the left share. Example: content from 0 to
        // 1000, clip centred at 250 and 500 wide: left 0, right 500/1000 = 0.5, value 0. With no
        // overflow on either side the value is 0.
        if (max.x > min.x) {
            Vector4 clip = _DragPanel.panel.InternalClipRange;
            float hw = clip.z * 0.5f;
            float left = clip.x - hw - bounds.min.x;
            float right = bounds.max.x - hw - clip.x;

            float size = max.x - min.x;

            left = Mathf.Clamp01(left / size);
            right = Mathf.Clamp01(right / size);
            float sum = left + right;

            // The flag makes ScrollBarChanged return at once, so this frame's sync does not drive
            // the panel back.
            _ignoreCallBack = true;
            _ScrollBar.scrollValue = sum > 0.001f ? left / sum : 0f;
            _ignoreCallBack = false;
        }
    }

    private void ScrollBarChanged(UIScrollBar zScrollBar) {
        if (_ignoreCallBack) return;
        // Moves the panel horizontally only.
        _DragPanel.SetDragAmount(zScrollBar.scrollValue, 0, false);
    }

    /// <summary>
    /// Defaults of -1 match no pip, so every pip then shows only collected or not collected.
    /// </summary>
    public void RefreshPips(int zCurrentSet = -1, int zCurrentWarrior = -1) {

        if (!_started) {
            Start();
        }

        var count = 0;
        for (var i = 0; i < _WarriorSets._SetList.Length; i++) {
            var set = _WarriorSets._SetList[i];
            for (var j = 0; j < set._Warriors.Length; j++) {
                // Stopping the new-warrior timeline first clears a highlight left by an earlier
                // refresh.
                _pips[count]._NewWarrior.Stop();

                if (i == zCurrentSet && j == zCurrentWarrior) {
                    _pips[count]._NewWarrior.Play();
                } else if (WarriorCollectionSaveGame.Instance.IsCollected(set._Warriors[j])) {
                    _pips[count]._Collected.Play();
                } else {
                    _pips[count]._NotCollected.Play();
                }

                count++;
            }
        }
    }

}
