/*
 * Forwards event flags to the OpponentAttackMechanic singleton, running each enabled action in a
 * fixed order: apply damage with a hit screen flash, finish, disable, then spawn hearts.
 */
using UnityEngine;

public class OpponentAttackMechanicEvents : EventReceiver
{
    public bool _ApplyDamage;
    public bool _FinishedMechanic;
    public bool _DisableMechanic;
    public bool _SpawnHearts;
    
    public override void Trigger()
    {
        if (_ApplyDamage)
        {
            OpponentAttackMechanic.Instance.ApplyDamage();
            HitWarriorScreenTintController.instance.TriggerAmpColorFlashEffect();
        }
        if (_FinishedMechanic)
        {
            OpponentAttackMechanic.Instance.FinishedMechanic();
        }
        if (_DisableMechanic)
        {
            OpponentAttackMechanic.Instance.DisableMechanic();
        } 
        if (_SpawnHearts)
        {
            OpponentAttackMechanic.Instance.SpawnHearts();
        }
    }
}
