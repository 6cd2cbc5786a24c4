/// <summary>
/// Holds one test on a quest parameter: the value at paramIndex, compared by matchCondition against
/// paramValue.
/// </summary>
public struct ParameterCondition
{
    public int paramIndex;
    public MatchingOperators matchCondition;
    public int paramValue;

    public ParameterCondition(int paramIndex, MatchingOperators matchCondition, int paramValue)
    {
        this.paramIndex = paramIndex;
        this.matchCondition = matchCondition;
        this.paramValue = paramValue;
    }
}
