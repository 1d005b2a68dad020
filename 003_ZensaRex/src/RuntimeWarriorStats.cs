/// <summary>
/// The fighting warriors' state while a fight runs.
/// </summary>
public class RuntimeWarriorStats : LazilyCreatedSceneSingleton<RuntimeWarriorStats>
{
}
