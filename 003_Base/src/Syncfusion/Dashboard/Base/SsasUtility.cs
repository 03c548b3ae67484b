namespace Syncfusion.Dashboard.Base
{
    /// <summary>
    /// Escapes column names for the bracketed names of DataView expressions.
    /// </summary>
    public static class SsasUtility
    {
        public static string AppendEscapeCharacter(string name)
        {
            return name == null ? null : name.Replace("\\", "\\\\").Replace("]", "\\]");
        }

        public static string RemoveEscapeCharacter(string name)
        {
            return name == null ? null : name.Replace("\\]", "]").Replace("\\\\", "\\");
        }
    }
}
