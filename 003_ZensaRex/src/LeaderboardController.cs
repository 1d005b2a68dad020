/*
 * Drives the league leaderboard screen. On enable it refreshes the leaderboard metadata and starts
 * two coroutines. Each waits for the league to reach the Started state, then requests either the
 * top entries or the entries around the local player. Their callbacks store results and errors in
 * _LeagueBoard and hand the lists to its grid widget. Every frame, Update reads those flags and
 * the metadata and shows one of: a failure message, a waiting animation, a state message, or the
 * info panel with time remaining and the player's position. TriggerGenericEvent maps UI events to
 * a Facebook brag post or to the login screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using P31;

public class LeaderboardController : GenericEventHandler
{
	public enum LeaderboardControllerEvents
	{
		ShowGlobal,
		ShowFriends,
		ShowLeague,
		Brag,
		HideLeaderboards,
		SignUp,
		InviteFriends,
	}
	
	[Serializable]
	public class BoardWidget
	{
		public LeaderboardWidget _GridWidget;
		
		[HideInInspector]
		public bool _FetchingTopBoard = false;
		[HideInInspector]
		public List<LeaderboardService.RankedLeaderboardEntry> _TopLeaderboard = null;
		[HideInInspector]
		public bool _TopBoardErrorOccurred = false;
		[HideInInspector]
		public ServiceReturnError _TopBoardErrorCode = ServiceReturnError.NONE;
		
		[HideInInspector]
		public bool _FetchingAroundMeBoard = false;
		[HideInInspector]
		public List<LeaderboardService.RankedLeaderboardEntry> _AroundMeLeaderboard = null;
		[HideInInspector]
		public bool _AroundMeBoardErrorOccurred = false;
		[HideInInspector]
		public ServiceReturnError _AroundMeBoardErrorCode = ServiceReturnError.NONE;
		
		/// <summary>
		/// Returns the local user's rank as found in the around-me list. Returns 0 when the list is
		/// null or has no local-user entry, and the last flagged entry wins if several are flagged.
		/// </summary>
		public int GetMyRank()
		{
			int myRank = 0;
			
			if (_AroundMeLeaderboard != null)
			foreach(LeaderboardService.RankedLeaderboardEntry entry in _AroundMeLeaderboard)
				if (entry.IsLocalUser)
					myRank = entry.rank;
			
			return myRank;
		}
	}
	
	public BoardWidget _LeagueBoard;
	
	public int _MaxBoardEntries = 30;
	
	public UIFolder _InfoFolder;
	
	public UIFolder _TimeRemainingFolder;
	public UILabel _TimeRemaining;
	
	public UIFolder _PositionFolder;
	public UILabel _YourPosition;
	public Timeline _PositionTimeline;
	
	public NGUIButton _BragButton;
	
	public UIFolder _NotSignedUp;
	public UILabel _SignUpLabel;
	
	public UIFolder _NoFriendsPlaying;
	
	public UIFolder _MessageFolder;
	public UILabel _MessageLabel;
	
	public Timeline _WaitingTimeline;
	public Timeline _NotWaitingTimeline;
	
	public int _DebugScore = 0;
	public bool _DebugPostScore = false;
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null before this object wakes and
	/// after it is destroyed.
	/// </summary>
	private static LeaderboardController _instance = null;
	public static LeaderboardController Instance { get { return _instance; } }
	
	void Awake()
	{
		_instance = this;
		 
		_SignUpLabel.text = LeaderboardStrings.Instance._SignUpNow.Translate();
	}
	
	void OnDestroy()
	{
		_instance = null;
	}
	
	void OnEnable()
	{
		// The metadata refresh starts first so the fetch coroutines below have metadata to poll
		// for.
		Leaderboards.Instance.RefreshMetaData();
		
		StartCoroutine(FetchTopLeaderboard());
		StartCoroutine(FetchLeaderboard());
		FriendService.FetchFriends(null, null, false);
		
		
		ShowBoard();
	}
	void OnDisable()
	{
		// Clears the pending flags so a request left unanswered at disable time does not keep
		// Update in the waiting state while the next enable's coroutines are still polling
		// metadata.
		_LeagueBoard._FetchingTopBoard = false;
		_LeagueBoard._FetchingAroundMeBoard = false;
	}
	
	private IEnumerator FetchTopLeaderboard()
	{
		LeaderboardMetaData meta = null;
		// Polls once a second until metadata exists and is Started. The do-while always waits at
		// least one second, even if the league has already started, and keeps polling for as long
		// as the coroutine runs.
		do
		{
			meta = Leaderboards.Instance.GetCurrentMetaData();
			yield return new WaitForSeconds(1.0f);			
		} while(meta == null || meta.State != eLeaderboardMetaState.Started);
		
		Action<List<LeaderboardService.RankedLeaderboardEntry>> successCallback = (List<LeaderboardService.RankedLeaderboardEntry> entries) =>
		{
			_LeagueBoard._FetchingTopBoard = false;
			_LeagueBoard._TopLeaderboard = entries;
			_LeagueBoard._GridWidget.TopLeaderboardEntries = entries;
		
			DebugLog("Got Top LeaderBoard ");
		};
		
		Action<ServiceReturnError> failureCallback = (ServiceReturnError error) =>
		{
			_LeagueBoard._FetchingTopBoard = false;
			
			_LeagueBoard._TopBoardErrorOccurred = true;
			_LeagueBoard._TopBoardErrorCode = error;
			
			DebugLog("Error getting top board : " + error);
		};
		
		// The error flag is cleared before the new request so an error from a previous attempt is
		// not reported for this one.
		_LeagueBoard._TopBoardErrorOccurred = false;
		_LeagueBoard._FetchingTopBoard = true;
		
		// The service call runs one frame later, and its result arrives through the callbacks
		// above.
		StartCoroutine(CallWithDelayIfDesired(() =>
		{
			LeaderboardService.Top(TowerSettings.Instance._LeaderboardID, _MaxBoardEntries, successCallback, failureCallback);
		}));
	}
	
	private IEnumerator FetchLeaderboard()
	{
		LeaderboardMetaData meta = null;
		do
		{
			meta = Leaderboards.Instance.GetCurrentMetaData();
			yield return new WaitForSeconds(1.0f);			
		} while(meta == null || meta.State != eLeaderboardMetaState.Started);
		
		Action<List<LeaderboardService.RankedLeaderboardEntry>> successCallback = (List<LeaderboardService.RankedLeaderboardEntry> entries) =>
		{
			_LeagueBoard._FetchingAroundMeBoard = false;
			_LeagueBoard._AroundMeLeaderboard = entries;
			_LeagueBoard._GridWidget.LeaderboardEntries = entries;
		
			DebugLog("Got LeaderBoard : " + (entries == null ? "null" : entries.Count.ToString()));
		};
		
		Action<ServiceReturnError> failureCallback = (ServiceReturnError error) =>
		{
			_LeagueBoard._FetchingAroundMeBoard = false;
			
			_LeagueBoard._AroundMeBoardErrorOccurred = true;
			_LeagueBoard._AroundMeBoardErrorCode = error;
			DebugLog("Error getting board : " + error);
		};
		
		_LeagueBoard._AroundMeBoardErrorOccurred = false;
		_LeagueBoard._FetchingAroundMeBoard = true;
		
		// Same one-frame deferral as the top board; the two requests are independent and may
		// finish in either order.
		StartCoroutine(CallWithDelayIfDesired(() =>
		{
			LeaderboardService.AroundMe(TowerSettings.Instance._LeaderboardID, _MaxBoardEntries, successCallback, failureCallback);
		}));
		
	}
	
	/// <summary>
	/// Always waits exactly one frame and then invokes fn; nothing decides whether to delay.
	/// </summary>
	private IEnumerator CallWithDelayIfDesired(Action fn)
	{
		yield return null;
		
		fn();
	}
	
	private void DebugLog(string msg)
	{	
		// The color tag is Unity rich text, so the message shows yellow in the console.
		Debug.Log("<color=yellow>" + msg + "</color>");
	}
	
	void Update()
	{
        //Debug post score
        if (_DebugPostScore)
        {
            // The toggle is cleared before posting, so each tick of the inspector box posts
            // _DebugScore once.
            _DebugPostScore = false;
            string boardId = TowerSettings.Instance._LeaderboardID;
            LeaderboardService.Update(boardId, 
				_DebugScore, (LeaderboardService.UpdatedLeaderboardScore updated) => {
					Debug.Log("Success: " + updated.score);
				},
				(ServiceReturnError err) => {
					Debug.LogError("Failed: " + err);
				});
        }
		
		bool playerNotSignedUp = false;
		bool friendsNotPlaying = false;
		
		bool showMessageLabel = false;
		bool showWaitingMessage = false;
		bool fetchedSuccessfully = false;
		
		// A board failure takes precedence over pending fetches. While metadata or either board is
		// still loading, the waiting timeline plays and the block below is skipped.
		if (Leaderboards.Instance.DidBoardFail())
		{
			_WaitingTimeline.Stop();
			_NotWaitingTimeline.GotoTime(0);
			
			showMessageLabel = true;
			
			_MessageLabel.text = LeaderboardStrings.Instance._LeaderboardNotAvailable.Translate();
		}
		else if (Leaderboards.Instance.IsFetchingMetaData() || _LeagueBoard._FetchingAroundMeBoard || _LeagueBoard._FetchingTopBoard)
		{
			//Wait till we're done
			if (!_WaitingTimeline.isPlaying)
				_WaitingTimeline.Play();
			
			showWaitingMessage = true;
		}
		else
		{
			_WaitingTimeline.Stop();
			_NotWaitingTimeline.GotoTime(0);
		}
			
		// Reached only when nothing is loading and the board has not failed. A message appears
		// only if both boards errored; one failed board still lets the info panel show.
		if (false == showWaitingMessage && false == showMessageLabel)
		{
			if (_LeagueBoard._TopBoardErrorOccurred && _LeagueBoard._AroundMeBoardErrorOccurred)
			{
				showMessageLabel = true;
				
				_MessageLabel.text = LeaderboardStrings.Instance._LeaderboardNotAvailable.Translate();
			}
			else
			{
				fetchedSuccessfully = true;
				
				TimeSpan timeRemaining = TimeSpan.Zero;
				
				bool showPosition = false;
				// The rank comes from the grid widget and is forced to -1 when metadata is
				// missing, which hides the position display and the brag button.
				int myPosition = _LeagueBoard._GridWidget.PlayerRank;
				
				//Global stats
				LeaderboardMetaData currentMeta = Leaderboards.Instance.GetCurrentMetaData();
				if (currentMeta == null)
				{
					showMessageLabel = true;
					_MessageLabel.text = LeaderboardStrings.Instance._LeaderboardNotAvailable.Translate();
					myPosition = -1;
				}
				else
				{
					showMessageLabel = true;
				
					// Every state except Started shows a message, which also keeps the info panel
					// hidden; an unlisted state falls through to the Error text.
					switch(currentMeta.State)
					{
						default:
						case eLeaderboardMetaState.Error:
							_MessageLabel.text = LeaderboardStrings.Instance._LeaderboardNotAvailable.Translate();
							break;
						case eLeaderboardMetaState.Not_Started:
							string countdown = Leaderboards.Instance.ParseCountdownTime(currentMeta.StartCountdown);
							
							_MessageLabel.text = string.Format(LeaderboardStrings.Instance._LeaderboardEnded.Translate(), countdown);
							
							// Once the start countdown goes negative, the cached metadata is moved
							// to Starting locally, so the next frame shows the starting text
							// without waiting for a refresh.
							if (currentMeta.StartCountdown < TimeSpan.Zero)
								currentMeta.State = eLeaderboardMetaState.Starting;
							break;
						case eLeaderboardMetaState.Starting:
						case eLeaderboardMetaState.Ending:
						case eLeaderboardMetaState.Ended:
							_MessageLabel.text = LeaderboardStrings.Instance._LeaderboardStarting.Translate();
							break;
						case eLeaderboardMetaState.Started:
							showMessageLabel = false;
							showPosition = true;
						
							timeRemaining = currentMeta.TimeRemaining;
							break;
					}
				}
				
				// timeRemaining stays zero unless the state is Started. TimeSpan.MaxValue hides
				// the countdown, and a negative value is clamped to zero before being shown as
				// whole seconds.
				if (timeRemaining == TimeSpan.MaxValue)
				{
					_TimeRemainingFolder.gameObject.SetActive(false);
				}
				else
				{
					if (timeRemaining < TimeSpan.Zero)
						timeRemaining = TimeSpan.Zero;
					
					_TimeRemainingFolder.gameObject.SetActive(true);
					_TimeRemaining.text = MathUtils.RoundedTimeString((int)timeRemaining.TotalSeconds, false);
				}
			
				if (myPosition == -1)
					showPosition = false;
			
				_PositionFolder.Alpha = (myPosition != -1) ? 1.0f : 0.0f;
				// The label shows the raw rank; the decremented value below only picks a frame of
				// the position timeline.
				_YourPosition.text = myPosition.ToString();
			
				// Ranks 1 to 3 map to times 0 to 2, and every other rank maps to 3. For example,
				// rank 2 gives 1, rank 4 gives 3, and rank 10 gives 9, which is capped to 3. Rank
				// 0 and -1 also end at 3.
				myPosition = myPosition - 1;
				if (myPosition < 0 || myPosition > 3)
					myPosition = 3;
			
				_PositionTimeline.GotoTime(myPosition);
			
				_BragButton.gameObject.SetActive(showPosition);		
			}
		}
		
		// The info panel shows only after a successful fetch with no message, which the switch
		// above allows only in the Started state.
		_InfoFolder.gameObject.SetActive(fetchedSuccessfully && !showMessageLabel);
		
		_NotSignedUp.gameObject.SetActive(playerNotSignedUp);
		
		_NoFriendsPlaying.gameObject.SetActive(friendsNotPlaying);
		
		_MessageFolder.gameObject.SetActive(showMessageLabel);
		
		bool buttonsHidden = showWaitingMessage || friendsNotPlaying || playerNotSignedUp || showMessageLabel;
		// The grid is hidden whenever the waiting state or any message is showing.
		_LeagueBoard._GridWidget.IsVisible = !buttonsHidden;
	}
	
	private void ShowBoard()
	{
		_LeagueBoard._GridWidget.ShowBoard();
	}
	
	public override Type GetEnumType()
	{
		// Names the enum whose values TriggerGenericEvent receives as plain integers.
		return typeof(LeaderboardControllerEvents);
	}
	
	public override void TriggerGenericEvent(int zEventIndex)
	{
		switch((LeaderboardControllerEvents)zEventIndex)
		{
			case LeaderboardControllerEvents.ShowFriends:
				Debug.LogError("Trying to show friends leaderboard, but it doesn't exist any more!");
			break;
			case LeaderboardControllerEvents.ShowLeague:
				ShowBoard();
			
			break;
			case LeaderboardControllerEvents.Brag:
				WA.story_written_on_facebook("leaderboard_rank");
				
				// The rank is read from the around-me list and is 0 if the local user is not in
				// it. It fills the placeholder in both the caption and the description.
				int zMyRank = _LeagueBoard.GetMyRank();
				
				string url = SingletonAsset<FacebookData>.Instance.WarriorsStoreURL;
				
				SelfInstantiatingSingleton<WarriorsFacebook>.Instance.Feed("",
																		   url,
																		   SingletonAsset<FacebookData>.Instance._LeaderboardBrag._Title.Translate(),
																		   ProcessString(SingletonAsset<FacebookData>.Instance._LeaderboardBrag._Caption.Translate(), zMyRank),
																		   ProcessString(SingletonAsset<FacebookData>.Instance._LeaderboardBrag._Description.Translate(), zMyRank),
																		   SingletonAsset<FacebookData>.Instance._LeaderboardBrag._PictureURL,
																		   "",
																		   "",
																		   "",
																		   "");
			
				// The analytics name is the button's registered name with a _LEAGUE suffix.
				WA.ui_clicked(SingletonAsset<ButtonNames>.Instance.GetName(_BragButton._AnalyticsID) + "_LEAGUE");
			
			break;
			case LeaderboardControllerEvents.SignUp:
				SceneSingleton<FrontendScreenController>.Instance.DoTransition("FacebookLogin");
			
			break;
			case LeaderboardControllerEvents.InviteFriends:
			break;
			
			// Events without a case here, such as ShowGlobal and HideLeaderboards, are only
			// logged.
			default:
				Debug.Log("Unknown event : " + zEventIndex + " " + (LeaderboardControllerEvents)zEventIndex);
			break;	
		}
	}
	
	private string ProcessString(string zInput, int zMyRank)
	{
		// Replaces every occurrence of the placeholder; with rank 7, "Rank {BATTLE_LEAGUE_POS}"
		// becomes "Rank 7".
		string zOutput = zInput.Replace("{BATTLE_LEAGUE_POS}", zMyRank.ToString());
		
		return zOutput;
	}
	
}
