public enum SectionType
{
    /// <summary>
    /// None is 0, so it is the value of an unset field.
    /// </summary>
    None,
    JumpRoad,
    NoOverSpeed,
    NoHorn,
    NoStop,
    CrossRoad,
    Alley,
    EndTrip
}
