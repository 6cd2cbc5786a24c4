/// <summary>
/// Reads an int's bits as booleans by index, with 0 as the lowest bit; FromInt(5)[2] is true.
/// </summary>
public class BitwiseFlag
{
    private int _bits;

    public static BitwiseFlag FromInt(int number)
    {
        BitwiseFlag flag = new BitwiseFlag();
        flag._bits = number;
        return flag;
    }

    public bool this[int index]
    {
        get { return ((_bits >> index) & 1) == 1; }
    }
}
