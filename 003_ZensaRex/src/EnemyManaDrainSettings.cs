/*
 * Configures the EnemyManaDrain mechanic with the number of mana chunks to drain and the
 * health-gain percentage; specialLevel plays no part.
 */
using UnityEngine;

public class EnemyManaDrainSettings : EnemySpecialSetting {
	public float _HealthGainedAsPecentageOfAttack = 0.3f;
	public int _ManaChunksToDrain = 3;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyManaDrain e = Mechanic as EnemyManaDrain;
		e._ManaChunksToDrain = _ManaChunksToDrain;
		e._HealthGainedAsPecentageOfAttack = _HealthGainedAsPecentageOfAttack;
	}
}
