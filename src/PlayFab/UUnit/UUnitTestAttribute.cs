/*
 * Marks a method, at most once, as a UUnit test.
 */
namespace PlayFab.UUnit
{
    [System.AttributeUsageAttribute(System.AttributeTargets.Method, AllowMultiple = false)]
    public class UUnitTestAttribute : System.Attribute
    {
        public UUnitTestAttribute() { }
    }
}
