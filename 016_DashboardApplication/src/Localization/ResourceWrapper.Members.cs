using System.Globalization;

namespace DashboardApplication.Localization
{
    /// <summary>
    /// Strings that the designer reads and the other pieces of ResourceWrapper do not hold.
    /// </summary>
    public static partial class ResourceWrapper
    {
        /// <summary>
        /// Gets the title of the alert shown when a field's behaviour changes on the data panel.
        /// </summary>
        public static string MessageBehavior
        {
            get
            {
                return SR.GetString("MessageBehavior", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the text of the alert shown when a field's behaviour changes on the data panel.
        /// </summary>
        public static string MessageBehaviorChangeText
        {
            get
            {
                return SR.GetString("MessageBehaviorChangeText", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the message that a data source ({0}) was switched to extract mode.
        /// </summary>
        public static string OdbcAnsiSqlSwitchedMessage
        {
            get
            {
                return SR.GetString("OdbcAnsiSqlSwitchedMessage", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the message that a field's expression may not stand inside a group-by clause.
        /// </summary>
        public static string ExpressionInvalidGroupByClauseErrorMessage
        {
            get
            {
                return SR.GetString("ExpressionInvalidGroupByClauseErrorMessage", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the message that the URL of a web data source does not exist.
        /// </summary>
        public static string UrlNotExists
        {
            get
            {
                return SR.GetString("UrlNotExists", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the name of the group of a data source's schema that holds its expression fields.
        /// </summary>
        public static string ExpressionFieldsText
        {
            get
            {
                return SR.GetString("ExpressionFieldsText", CultureInfo.CurrentCulture);
            }
        }
    }
}
