/// <summary>
/// The state of a simulated fight, which a tactic's Simulate works on.
/// </summary>
public class FightSimState
{
}
