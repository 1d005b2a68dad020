/*
 * Keeps Chartboost app ids and signatures in a settings asset and ties the Chartboost plugin's
 * lifetime to a MonoBehaviour: initialised in Awake, paused and resumed with the application,
 * destroyed on disable.
 */
using UnityEngine;

public class ChartBoostSettings : SingletonAsset<ChartBoostSettings>
{
    public string CB_APP_ID_ANDROID;
    public string CB_APP_SIG_ANDROID;
    public string CB_APP_ID_IOS;
    public string CB_APP_SIG_IOS;
}

public class InitialiseChartBoost : MonoBehaviour
{
    private void Awake()
    {
        Chartboost.CBBinding.init(SingletonAsset<ChartBoostSettings>.Instance.CB_APP_ID_ANDROID, SingletonAsset<ChartBoostSettings>.Instance.CB_APP_SIG_ANDROID);
		Debug.Log ("InitialiseChartBoost::Init()");
    }

    private void OnApplicationPause(bool paused)
    {
        Chartboost.CBBinding.pause(paused);
    }

    private void OnDisable()
    {
        Chartboost.CBBinding.destroy();
    }
}
