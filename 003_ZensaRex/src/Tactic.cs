/// <summary>
/// Enumerates tactic kinds with implicit values counted from Poison at 0 to
/// IceElementalAttackBuffV2 at 33, while None is pinned at 99, so inserting a member mid-list
/// renumbers every later member except None.
/// </summary>
public enum Tactic
{
    Poison,
    Heal,
    Berserk,
    PhantomStrike,
    LightningElemental,
    IceElemental,
    Disrupt,
    WindElemental,
    FireElemental,
    EarthElemental,
    Regenerate,
    TeamBerserk,
    EarthElementalAOE,
    IceElementalAOE,
    WindElementalAOE,
    FireElementalAOE,
    StealthStrike,
    EarthElementalAttackBuff,
    IceElementalAttackBuff,
    WindElementalAttackBuff,
    FireElementalAttackBuff,
    EarthElementalDefenseBuff,
    IceElementalDefenseBuff,
    WindElementalDefenseBuff,
    FireElementalDefenseBuff,
    HeartAttack,
    PoisonAOE,
    HealWeakest,
    PoisonDart,
    PhantomShield,
    AirStrike,
    Random,
    CounterBlow,
    IceElementalAttackBuffV2,
    None = 99,
}
