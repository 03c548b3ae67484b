using System.Data.Common;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// What a command that runs a data source's query text is readied with before it runs.
    /// </summary>
    public static class DbCommandExtensions
    {
        /// <summary>
        /// Binds to the command the values of the written queries its text holds (see
        /// <see cref="Base.Helpers.QueryBuilder.BindParameters"/>) and returns the text as it is sent.
        /// </summary>
        public static string GetPreparedSql(this DbCommand command)
        {
            return Base.Helpers.QueryBuilder.BindParameters(command).CommandText;
        }
    }
}
