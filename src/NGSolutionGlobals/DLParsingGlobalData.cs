/*
 * Holds the dictionaries loaded for one codec file version: lists of fields grouped by role, and
 * two lookup maps keyed by each field's hex code Value. The Support flags record which optional
 * settings the version offers.
 */
using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// The dictionaries of one codec file version.
    /// </summary>
    public class DLParsingGlobalData
    {
        public string Version { get; set; }
        public string DefaultDemoBuffer { get; set; }

        public List<DLParsingField> DataFields { get; } = new List<DLParsingField>();
        public List<DLParsingField> Seperators { get; } = new List<DLParsingField>();
        public List<DLParsingField> DateFormats { get; } = new List<DLParsingField>();
        public List<DLParsingField> SimpleDateFormats { get; } = new List<DLParsingField>();
        public List<DLParsingField> DateSeperators { get; } = new List<DLParsingField>();
        public List<DLParsingField> GenderOptions { get; } = new List<DLParsingField>();

        /// <summary>
        /// Codes are looked up here by their hex text, such as "11" or the two-byte "DA02", which
        /// the tests show resolving to a field named "-".
        /// </summary>
        public Dictionary<string, DLParsingField> DataMap { get; } = new Dictionary<string, DLParsingField>();
        public Dictionary<string, DLParsingField> SettingMap { get; } = new Dictionary<string, DLParsingField>();

        public bool SupportDateFormats { get; set; }
        public bool SupportGenderOptions { get; set; }
        public bool SupportDateSeperators { get; set; }

        public void AddToDataMap(DLParsingField field)
        {
            // The indexer is used, so a second field with the same code replaces the first instead
            // of throwing as Add would.
            DataMap[field.Value] = field;
        }

        public void AddToSettingMap(DLParsingField field)
        {
            SettingMap[field.Value] = field;
        }
    }
}
