/// <summary>
/// The gold pieces that can be collected, smallest first.
/// </summary>
public enum GoldType
{
	GoldValue1,
	GoldValue2,
	GoldValue3,
	GoldValue4
}
