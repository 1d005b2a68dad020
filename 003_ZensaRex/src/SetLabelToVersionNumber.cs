/*
 * On Awake, takes the label's own text as a format and replaces ### with the version string, e.g.
 * "v###" becomes "v1.2"; without ###, only the version is shown.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class SetLabelToVersionNumber : MonoBehaviour
{
    UILabel _label;

    string _formatString = string.Empty;

    void Awake()
    {
        _label = GetComponent<UILabel>();
        
        if (string.IsNullOrEmpty(_formatString))
        {
            _formatString = _label.text;
        }
        
        _label.text = _formatString.Contains("###") ? _formatString.Replace("###", GameConfig.VersionString) : GameConfig.VersionString;
    }
}
