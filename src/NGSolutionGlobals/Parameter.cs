namespace NGSolutionGlobals
{
    /// <summary>
    /// A device parameter, such as the enable/disable parameter of a parsing rule.
    /// </summary>
    public class Parameter
    {
        public ParameterValue CurrentValue { get; set; }
    }
}
