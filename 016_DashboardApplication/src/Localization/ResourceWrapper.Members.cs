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

        /// <summary>
        /// Gets the text of the data design view's menu item that refreshes the values of a dashboard parameter.
        /// </summary>
        public static string AutomationMode_RefreshText
        {
            get
            {
                return SR.GetString("AutomationMode_RefreshText", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the text of the data design view's tab that lists the dashboard parameters.
        /// </summary>
        public static string DashboardParameterManagerTabName
        {
            get
            {
                return SR.GetString("DashboardParameterManagerTabName", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the text of the menu item that copies a dashboard parameter.
        /// </summary>
        public static string DashboardParmeterCopyDashboardParameterContent
        {
            get
            {
                return SR.GetString("DashboardParmeterCopyDashboardParameterContent", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the text of the menu item that removes a dashboard parameter.
        /// </summary>
        public static string DashboardParmeterRemoveDashboardParameterContent
        {
            get
            {
                return SR.GetString("DashboardParmeterRemoveDashboardParameterContent", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the text of the table canvas menu item that fits the tables to the window.
        /// </summary>
        public static string FitTablesToWindowName
        {
            get
            {
                return SR.GetString("FitTablesToWindowName", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the text of the table canvas menu item that pastes tables.
        /// </summary>
        public static string PasteButtonDisplay
        {
            get
            {
                return SR.GetString("PasteButtonDisplay", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the text of the button that runs the query of a query-mode data source.
        /// </summary>
        public static string RunQueryText
        {
            get
            {
                return SR.GetString("RunQueryText", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the text of the dashboard parameter menu item that pastes a copied parameter.
        /// </summary>
        public static string effectsAutomationContextMenu_PasteOption
        {
            get
            {
                return SR.GetString("effectsAutomationContextMenu_PasteOption", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets the text of the button that runs the selected part of the query of a query-mode data source.
        /// </summary>
        public static string runQueryText
        {
            get
            {
                return SR.GetString("runQueryText", CultureInfo.CurrentCulture);
            }
        }
    }
}
