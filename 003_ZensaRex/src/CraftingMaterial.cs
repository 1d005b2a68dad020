using UnityEngine;

/// <summary>
/// A crafting material that fights can drop, with the mesh and material it is shown with.
/// </summary>
public class CraftingMaterial : ScriptableObject
{
	public GachaData.eRarity _Rarity;
	public Mesh _Mesh;
	public Material _Material;

	public Material Material
	{
		get { return _Material; }
	}

	/// <summary>
	/// The rarity's name, as shown to the player.
	/// </summary>
	public string Rarity
	{
		get { return _Rarity.ToString(); }
	}
}
