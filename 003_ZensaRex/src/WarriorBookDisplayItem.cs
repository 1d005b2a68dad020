/*
 * Fills a label on the warrior collection screen with a value chosen by _Type; the only type
 * writes the collection size string.
 */
using System;
using UnityEngine;

public class WarriorBookDisplayItem : MonoBehaviour {
    public enum Type {
        WarriorCollectionSize = 0
    }

    public Type _Type;

    private UILabel _label;

    private UILabel Label {
        get {
            // Looks up the UILabel once and reuses it; Unity's null check makes it look again if
            // the component was destroyed.
            if (!_label) _label = GetComponent<UILabel>();
            return _label;
        }
    }

    public void Initialise(WarriorCollectionScreen warriorCollectionScreen) {
        switch (_Type) {
            case Type.WarriorCollectionSize:
                Label.text = warriorCollectionScreen.CollectionSizeString;
                break;
        }
    }
}
