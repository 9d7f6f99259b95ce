namespace NGSolutionGlobals
{
    /// <summary>
    /// One code of the codec file. Value is the code as hex digits without "0x" or spaces, such as
    /// "B0" or "C02F". The codec compares fields by reference.
    /// </summary>
    public class DLParsingField
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public GlobalEnumerations.DLFieldTypes FieldType { get; set; }

        public DLParsingField(string name, string value, string category, string description, GlobalEnumerations.DLFieldTypes fieldType = GlobalEnumerations.DLFieldTypes.DATA)
        {
            Name = name;
            Value = value;
            Category = category;
            Description = description;
            FieldType = fieldType;
        }
    }
}
