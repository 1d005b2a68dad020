/*
 * Crafting-material pickup. Assigning a CraftingMaterial copies its mesh, material and rarity onto
 * this object, then refreshes every stat display under it. Collecting the pickup records the
 * material in the fight's collected list and counts it as good loot. Its keyframe effect can be
 * pointed at a target transform.
 */
using UnityEngine;

public class CraftingMaterialLootItem : LootItem
{
    public GachaData.eRarity _rarity;
    public MeshFilter _MeshFilter;
    public MeshRenderer _MeshRenderer;
    public TL_KeyframeEffect _KeyFrameToFixUpWithTargetTransform;

    private CraftingMaterial _craftingMaterial;
    private string _rarityString;

    public CraftingMaterial CraftingMaterial
    {
        get
        {
            return _craftingMaterial;
        }
        set
        {
            _craftingMaterial = value;
            _MeshFilter.mesh = value._Mesh;
            _MeshRenderer.material = value.Material;
            _rarityString = value.Rarity;
            _rarity = value._Rarity;

            // This runs after every field above is set, so each display item reads the new
            // material and rarity. Passing true includes inactive children, so hidden displays are
            // refreshed too.
            LootStatDisplayItem[] statDisplayItems = base.gameObject.GetComponentsInChildren<LootStatDisplayItem>(true);
            foreach (LootStatDisplayItem statDisplayItem in statDisplayItems)
            {
                statDisplayItem.InitialiseForLootItem(this);
            }
        }
    }

    public string RarityString
    {
        get
        {
            return _rarityString;
        }
    }

    public GachaData.eRarity Rarity
    {
        get
        {
            return _rarity;
        }
    }

    public override void ApplyCollection()
    {
        base.ApplyCollection ();

        switch( _Type )
        {
            case LootType.CraftingMaterial:
            {
                // CollectedCraftingMaterials is only allocated in FightStats.Reset, so Reset must
                // have run for this fight before any material is collected.
                FightStats.CollectedCraftingMaterials.Add(_craftingMaterial);
                FightStats.GoodLootCollected();
            }
            break;
        }
    }

    public override void SetTargetTransform(Transform targetTransform)
    {
        // This uses Unity's object truth test, so a null or destroyed transform leaves the current
        // reference transform in place.
        if (targetTransform)
        {
            _KeyFrameToFixUpWithTargetTransform._ReferenceTransform = targetTransform;
        }
    }
}
