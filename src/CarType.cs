/// <summary>
/// Identifies a car model; PersonalOldBenz is first, so it is the default value.
/// </summary>
public enum CarType
{
    PersonalOldBenz,
    PersonalChevroletCamaro
}
