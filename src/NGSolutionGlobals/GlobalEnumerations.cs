/*
 * Names the three roles a codec field plays: data, separator, setting.
 */
namespace NGSolutionGlobals
{
    public static class GlobalEnumerations
    {
        public enum DLFieldTypes
        {
            DATA,
            SEPERATOR,
            SETTING
        }
    }
}
