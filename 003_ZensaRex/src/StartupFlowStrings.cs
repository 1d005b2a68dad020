/// <summary>
/// The texts the startup flow shows, from the StartupFlowStrings asset.
/// </summary>
public class StartupFlowStrings : SingletonAsset<StartupFlowStrings>
{
	public TranslatableString _GettingABTests;
}
