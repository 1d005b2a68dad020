/*
 * On Awake, takes the label's own text as a format and replaces ### with the build number, e.g.
 * "Build ###" becomes "Build 57"; without ###, only the number is shown.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class SetLabelToBuildNumber : MonoBehaviour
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

        _label.text = _formatString.Contains("###") ? _formatString.Replace("###", GameConfig.TeamCityBuildNumber) : GameConfig.TeamCityBuildNumber;
    }
}
