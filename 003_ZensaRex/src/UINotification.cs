/*
 * Base for count badges: a subclass supplies the count, and on enable or Refresh the badge shows
 * that count, starts its animation and becomes visible, or stops the animation and hides when the
 * count is zero or less.
 */
using UnityEngine;

public abstract class UINotification : MonoBehaviour {
    public void Refresh() {
        OnEnable();
    }
    /// <summary>
    /// _Folder must be assigned; the timeline and the count label are optional.
    /// </summary>
    private void OnEnable() {
        int numItems = GetCount();

        if (numItems > 0) {
            if (_AnimationTimeline != null && !_AnimationTimeline.isPlaying) {
                _AnimationTimeline.Play();
            }
            if (_ItemCount != null) {
                _ItemCount.text = numItems.ToString();
            }
            _Folder.Alpha = 1.0f;
        } else {
            if (_AnimationTimeline != null && _AnimationTimeline.isPlaying) {
                _AnimationTimeline.Stop();
            }

            _Folder.Alpha = 0.0f;
        }
    }

    protected abstract int GetCount();

    public UIFolder _Folder;
    public UILabel _ItemCount;
    public Timeline _AnimationTimeline;

}
