/// <summary>
/// Five comparison operators: equal to, more than, less than, and the inclusive forms.
/// </summary>
public enum MatchingOperators
{
    EqualTo,
    MoreThan,
    MoreThanOrEqualTo,
    LessThan,
    LessThanOrEqualTo
}
