/*
 * Shows the time left on the player's current special offer, refreshed every frame.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class SetLabelToSpecialOfferTimer : MonoBehaviour
{
    private UILabel _label;
    SpecialOfferShopItem _offer;
    int _offerIndex;

    void Awake()
    {
        _label = GetComponent<UILabel>();

        // The label shows zero time until an offer updates it.
        _label.text = MathUtils.ShortTimeString(0);
    }

    void OnEnable()
    {
        // The offer is read again on each enable, so a new offer is picked up when the panel
        // reopens.
        _offer = PlayerStats.Instance.SpecialOfferShopItem;
    }

    void Update()
    {
        // With no offer, or one that is bought or expired, the label keeps its last value.
        if (_offer == null || _offer._Purchased || _offer.Expired)
            return;

        _label.text = MathUtils.ShortTimeString(_offer.TimeLeft);
    }
}
