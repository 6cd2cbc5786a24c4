/// <summary>
/// Traffic board kinds: CrossRoad, NoHorn, OverSpeed and NoPark.
/// </summary>
public enum TrafficBoardType
{
    CrossRoad,
    NoHorn,
    OverSpeed,
    NoPark
}
