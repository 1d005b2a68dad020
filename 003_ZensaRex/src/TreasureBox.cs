/*
 * Treasure box panel with two tabs, daily rewards and messages. OnEnable opens the daily tab only
 * when _ForceToShowDailyRewards was set, then clears the flag. Claiming a reward blocks all UI
 * input and asks the server's check endpoint for its time. The reward is granted only if local UTC
 * is within the allowed number of minutes of the server time. Both the success and failure
 * callbacks turn input back on.
 */
using System;
using UnityEngine;

public class TreasureBox : MonoBehaviour 
{
    public NGUIButton	_DailyRewardButton;
    public NGUIButton	_MessagesButton;
    public NGUIButton _ClaimRewardButton;
    public UIFolder		_DailyFolder;
    public UIFolder		_MessagesFolder;
    public RewardsWidget	_RewardsWidget;

    /// <summary>
    /// A one-shot request, set before the panel is enabled, to open on the daily tab instead of
    /// messages.
    /// </summary>
    public static bool _ForceToShowDailyRewards = false;

    private void Awake()
    {
        // Both folders start hidden; OnEnable then shows exactly one of them.
        _DailyFolder.gameObject.SetActive(false);
        _MessagesFolder.gameObject.SetActive(false);
    }

    private void Start()
    {
        _DailyRewardButton.Trigger.Triggered = () => { TabPressed(true); };
        _MessagesButton.Trigger.Triggered = () => { TabPressed(false); };
        _ClaimRewardButton.Trigger.Triggered = ClaimReward;
    }

    private void TabPressed(bool zIsDailyButton)
    {
        _DailyFolder.gameObject.SetActive(zIsDailyButton);
        _MessagesFolder.gameObject.SetActive(!zIsDailyButton);
    }

    private void OnEnable()
    {
        TabPressed(_ForceToShowDailyRewards);
        _ForceToShowDailyRewards = false;
    }

    private void Update()
    {
        // Claim button visibility follows CanClaimReward every frame, but only while the daily tab
        // is showing.
        if (_DailyFolder.gameObject.activeInHierarchy)
        {
            _ClaimRewardButton.gameObject.SetActive(DailyRewards.Instance.CanClaimReward());
        }
    }

    private void ClaimReward()
    {
        if (DailyRewards.Instance.CanClaimReward() == false)
        {
            return;
        }

        // The current reward index is added to the analytics name, so index 3 logs "<name>_3".
        var index = PlayerStats.Instance.DailyRewardIndex;
        WA.ui_clicked(SingletonAsset<ButtonNames>.Instance.GetName(_ClaimRewardButton._AnalyticsID) + "_" + index);

        //Disable the user input until it has completed
        UICamera.disableAllInput = true;

        // The raw reply text goes to IsOnline; any request failure goes to IsOffline.
        var getServerTime = new SimpleStringHttpServiceRequest("/battle-braves/check/", HttpMethod.GET)
        {
            SkipSignatureVerificationForThisRequest = true,
            SuccessCallback = IsOnline,
            FailureCallback = IsOffline
        };

        getServerTime.Request();
    }

    private void IsOffline(ServiceReturnError zError)
    {
        // Input is turned back on before the popup so the player can close it.
        UICamera.disableAllInput = false;

        PrefabSingleton<UIPopup>.Instance.ShowOK(SingletonAsset<GenericPopups>.Instance.GetPopup(GenericPopups.ConnectivityPopups.DailyRewardsOffline));
    }

    private void IsOnline(string zResult)
    {
        UICamera.disableAllInput = false;

        //We need to parse the result to old the (secondsSince2000) value!
        var resultArray = zResult.Split(' ');
        // For a reply "a b 123456" this is "123456". A last token that is not a number makes
        // Convert.ToInt64 throw.
        var lastElement = resultArray[resultArray.Length - 1];

        var serverData = DateTimeHelpers.GetServerTimeExpressedAsUtc(Convert.ToInt64(lastElement));
        var localTime = DateTime.UtcNow;

        var totalMinutesDifference = localTime.Subtract(serverData).TotalMinutes;

        // The absolute gap is compared with World's tolerance in minutes. For example, a clock 12
        // minutes ahead with a tolerance of 10 fails, and nothing is claimed.
        if (Mathf.Abs((float)totalMinutesDifference) > World.Instance._AcceptableServerTimeDifference)
        {
            PrefabSingleton<UIPopup>.Instance.ShowOK(SingletonAsset<GenericPopups>.Instance.GetPopup(GenericPopups.ConnectivityPopups.DateTimeFailedVerification));
            return;
        }

        // Records the time and day that passed the check for later date logic.
        DateTimeHelpers._LastVerifiedDateTime = localTime;
        DateTimeHelpers._VerifiedDayOfWeek = localTime.DayOfWeek;

        // The index is read before ClaimReward, so the widget is given the index as it stood
        // before claiming.
        var index = PlayerStats.Instance.DailyRewardIndex;
        DailyRewards.Instance.ClaimReward();

        _RewardsWidget.ClaimReward(index);
        _ClaimRewardButton.gameObject.SetActive(false);
    }
}
