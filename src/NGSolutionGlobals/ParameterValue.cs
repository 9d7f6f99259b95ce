/*
 * Holds a parameter's value as text; the codec treats "1" as enabled.
 */
namespace NGSolutionGlobals
{
    public class ParameterValue
    {
        public string Value { get; set; }
    }
}
