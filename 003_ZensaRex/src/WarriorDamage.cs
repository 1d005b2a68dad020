/// <summary>
/// How hard a strike lands: its physical part through the defender's armour, and its elemental part
/// by how the two elements stand to each other and the defender's elemental defence.
/// </summary>
public static class WarriorDamage
{
	public static float GetTotalDamage(float zSkill, float zAttack, float zElementalAttack, float zPhysicalProportionAfterArmour, WarriorClan.eClan zAttacker, WarriorClan.eClan zDefender, float zElementalDefence)
	{
		return zSkill * zAttack * zPhysicalProportionAfterArmour + GetElementalDamage(zSkill, zElementalAttack, zPhysicalProportionAfterArmour, zAttacker, zDefender, zElementalDefence);
	}

	/// <summary>
	/// Armour doesn't stop elemental damage; the armour proportion is taken for the callers' sake.
	/// </summary>
	public static float GetElementalDamage(float zSkill, float zElementalAttack, float zPhysicalProportionAfterArmour, WarriorClan.eClan zAttacker, WarriorClan.eClan zDefender, float zElementalDefence)
	{
		float relation = ElementalRelationships.Instance.GetAlignmentModifier(zDefender, zAttacker);
		return zSkill * zElementalAttack * relation * (1f - zElementalDefence);
	}
}
