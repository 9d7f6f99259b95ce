using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// The caller's object for one device's parsing rule. Memory is the device buffer's size in
    /// bytes.
    /// </summary>
    public class DLParsingParaCat
    {
        public DLParsingGlobalData GlobalData { get; set; }
        public string DefaultBuffer { get; set; }
        public long Memory { get; set; }

        public DLParsingField DateFormat { get; set; }
        public DLParsingField DateSeperator { get; set; }
        public DLParsingField SimpleDateFormat { get; set; }
        public DLParsingField GenderOption { get; set; }
        public bool IsCustomDateFormat { get; set; }
        public bool IsEnabled { get; set; }

        public List<DLParsingRule> Rules { get; } = new List<DLParsingRule>();

        // CurrentValue.Value is "1" when parsing is enabled.
        public Parameter EnableDisableParameter { get; set; }
    }
}
