/*
 * Configures one leaderboard row. SetUIElements picks an appearance frame from the entry's rank
 * and whether it belongs to the local user. ShowPrize then shows either a named prize text or
 * reward displayers for the rank, plus a hint about the distance to the next prize.
 */
using UnityEngine;
using P31;

public class LeaderboardEntry : MonoBehaviour
{

    public Timeline _AppearanceTimeline;
    public UILabel _RankLabel;
    public UILabel _NameLabel;
    public UILabel _ScoreLabel;

    public UILabel _PrizeLabel;

    public UIFolder _NextPrizeFolder;
    public UILabel _NextPrizeLabel;

    public TranslatableString _FirstPrize;
    public TranslatableString _SecondPrize;
    public TranslatableString _ThirdPrize;
    public TranslatableString _NextPrize;
    public int _MaxDistanceFromPrize = 1000;

    void Awake()
    {
        // The next-prize hint stays hidden until ShowPrize decides to show it.
        _NextPrizeFolder.gameObject.SetActive(false);
    }

    public void SetUIElements(LeaderboardService.RankedLeaderboardEntry zEntry, LeaderboardMetaData zMetaData)
    {
        // The local user always gets frame 4 whatever the rank, ranks below 4 use the rank itself,
        // and anything else uses 0. For example, rank 2 gives frame 2 and rank 7 gives frame 0.
        float familyIndex = 0;
        if (zEntry.IsLocalUser)
        {
            //cool column is 4
            familyIndex = 4;
        }
        else if (zEntry.rank < 4)
        {
            familyIndex = zEntry.rank;
        }

        _AppearanceTimeline.GotoTime(familyIndex);

        // Prize lookup uses the current metadata from Leaderboards rather than the metadata
        // argument.
        LeaderboardMetaData currentMeta = Leaderboards.Instance.GetCurrentMetaData();
        ShowPrize(currentMeta, zEntry.rank, zEntry.IsLocalUser);
    }

    private void EnableRewardDisplayers(bool enabled, ServerReward reward = null)
    {
        ServerRewardDisplayItem[] displayers = GetComponentsInChildren<ServerRewardDisplayItem>(true);
        foreach(ServerRewardDisplayItem item in displayers)
        {
            item.gameObject.SetActive(enabled);
            if(enabled)
            {
                item.ShowReward(reward);
            }
        }
    }


    private void EnablePrizeText(bool enabled, string text = "")
    {
        _PrizeLabel.gameObject.SetActive(enabled);
        if(enabled)
        {
            _PrizeLabel.text = text;
        }
    }

    private void ShowPrize(LeaderboardMetaData zMeta, int zRank, bool zIsLocalUser)
    {
        int prizeIndex = -1;
        if(zMeta != null)
        {
            prizeIndex = zMeta.GetPrizeIndex(zRank);
        }

        // An index of -1, either from missing metadata or from GetPrizeIndex, hides both the prize
        // text and the reward displayers.
        if(prizeIndex > -1)
        {
            // Indices below the number of _PrizeNames entries show a translated name. Higher
            // indices show the first reward of the tier at that same index, so that tier must
            // exist and hold at least one prize.
            if(prizeIndex < LeaderboardStrings.Instance._PrizeNames.Length) //Pseudo prize
            {
                EnableRewardDisplayers(false);
                EnablePrizeText(true, LeaderboardStrings.Instance._PrizeNames[prizeIndex].Translate());
            }
            else
            {
                EnablePrizeText(false);
                EnableRewardDisplayers(true, zMeta.rewardSchema[prizeIndex].Prizes[0]);
            }
        }
        else
        {
            EnablePrizeText(false);
            EnableRewardDisplayers(false);
        }

        // With no metadata the distance stays int.MaxValue, which keeps the hint hidden.
        int distanceToNext = int.MaxValue;
        if(zMeta != null)
        {
            distanceToNext = zMeta.DistanceToNextPrize(zRank);
        }

        // The hint appears only on the local user's row and only within _MaxDistanceFromPrize;
        // with the default 1000, a distance of 250 shows "250" in the _NextPrize format.
        if(distanceToNext <= _MaxDistanceFromPrize && zIsLocalUser)
        {
            _NextPrizeFolder.gameObject.SetActive(true);
            _NextPrizeLabel.text = string.Format(_NextPrize.Translate(), distanceToNext);
        }
        else
        {
            _NextPrizeFolder.gameObject.SetActive(false);
        }
    }

}
