using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A parsing rule: its name and the fields it outputs, now and by default.
    /// </summary>
    public class DLParsingRule
    {
        public string RuleName { get; set; }
        public List<DLParsingField> OutputFields { get; } = new List<DLParsingField>();
        public List<DLParsingField> DefaultOutputFields { get; } = new List<DLParsingField>();

        public DLParsingRule(string ruleName, DLParsingGlobalData globalData)
        {
            RuleName = ruleName;
        }
    }
}
