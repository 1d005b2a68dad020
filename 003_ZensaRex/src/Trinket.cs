using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A talisman or warrior skill, an asset in Resources/TrinketData.
/// </summary>
public class Trinket : ScriptableObject
{
	public const string Folder = "TrinketData/";

	public GachaData.eRarity _Rarity;

	// What the talisman does for its warrior in a fight: chances from 0 to 1, amounts as fractions
	// of a strike's damage.
	public float _AdditionalDamageChance;
	public float _AdditionalDamage;
	public float _PoisonChance;
	public float _PoisonDamage;
	public int _PoisonTurns;
	public float _StealManaChance;
	public bool _OverflowToNextAdversary;
	public bool _OverflowAsTeamHealth;

	/// <summary>
	/// The Resources name of the talisman's icon.
	/// </summary>
	public string _Icon = "SpecialIcon";

	public string GetAssetName()
	{
		return Folder + name;
	}

	public void SetUpTexture(UITexture zTexture)
	{
		zTexture.mainTexture = Resources.Load(_Icon, typeof(Texture2D)) as Texture2D;
	}
}

/// <summary>
/// The talismans that warriors can carry, from the TrinketReference asset.
/// </summary>
public class TrinketReference : SingletonAsset<TrinketReference>
{
	public List<Trinket> WarriorTrinkets = new List<Trinket>();
	/// <summary>
	/// The shop's prices of talismans and of talisman recipes, by rarity.
	/// </summary>
	[EnumArray(typeof(GachaData.eRarity))]
	public int[] _ShopCosts = new int[0];
	[EnumArray(typeof(GachaData.eRarity))]
	public int[] _RecipeShopCosts = new int[0];

	public int ShopCost(GachaData.eRarity zRarity)
	{
		return _ShopCosts[(int)zRarity];
	}

	public int RecipeShopCost(GachaData.eRarity zRarity)
	{
		return _RecipeShopCosts[(int)zRarity];
	}

	/// <summary>
	/// The trinket asset of that name (with or without its folder); null when there is none.
	/// </summary>
	public Trinket GetTrinket(string zAssetName)
	{
		string path = zAssetName.StartsWith(Trinket.Folder) ? zAssetName : Trinket.Folder + zAssetName;
		return Resources.Load(path, typeof(Trinket)) as Trinket;
	}
}
