/*
 * Placeholder that supplies the opponent screen's template item as the folder to build from.
 */
using UnityEngine;

public class MultiplayerLadderOpponentPlaceholder : FolderPlaceholderItem
{
    public override UIFolder GetTemplate()
    {
        return SceneSingleton<MultiplayerLadderOpponentScreen>.Instance.TemplateItem.GetComponent<UIFolder>();
    }
}
