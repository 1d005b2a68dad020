/// <summary>
/// Story map location that reports its location type as Boss.
/// </summary>
public class BossMapLocation : StoryMapLocation
{
    public override LocationType GetLocationType()
    {
        return LocationType.Boss;
    }
}
