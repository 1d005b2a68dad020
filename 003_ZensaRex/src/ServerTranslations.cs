/// <summary>
/// The texts of the prizes the server gives, from the ServerTranslations asset; each takes the
/// count as {0}.
/// </summary>
public class ServerTranslations : SingletonAsset<ServerTranslations>
{
	public TranslatableString _PlPerfectStrikePrize = new TranslatableString();
	public TranslatableString _PlManaPotionPrize = new TranslatableString();
}
