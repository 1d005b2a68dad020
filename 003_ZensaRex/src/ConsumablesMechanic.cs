/// <summary>
/// The consumables used in a fight.
/// </summary>
public class ConsumablesMechanic : Mechanic
{
	static ConsumablesMechanic _instance;
	public static ConsumablesMechanic Instance
	{
		get { return _instance ?? (_instance = (ConsumablesMechanic)GetMechanic("ConsumablesMechanic") ?? new UnityEngine.GameObject("ConsumablesMechanic").AddComponent<ConsumablesMechanic>()); }
	}

	/// <summary>
	/// A perfect-strike consumable is in use: strikes count as perfect.
	/// </summary>
	public bool PerfectStrikeActive { get; set; }
}
