/*
 * Checks a grid column's URL link as its text box changes and sets HasErrors on the
 * GridColumnUrlDetails bound to that box. ValidateUri follows the same rules as in the dashboard
 * link load action.
 */
namespace DashboardApplication.ChildWindows.Actions
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interactivity;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// Action for link with ej grid column.
    /// </summary>
    public class EjGridColumnLinkAction : TargetedTriggerAction<ListBox>
    {
        /// <summary>
        /// Validate the specified URI.
        /// </summary>
        /// <param name="uri">Represents the uri path.</param>
        /// <returns>Check whether the specified URI is valid.</returns>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "0#")]
        public static bool ValidateUri(string uri)
        {
            var userManager = (Application.Current.MainWindow as MainWindow).UserManager;
            if (uri.ToLower().StartsWith("~currentdomain~") && userManager != null && userManager.CurrentUser != null)
            {
                return true;
            }

            if (!uri.Contains("http://") && !uri.Contains("https://"))
            {
                uri = "http://" + uri;
            }

            return Uri.IsWellFormedUriString(uri, UriKind.Absolute);
        }

        /// <summary>
        /// Invoke the specific action.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Invoke(object parameter)
        {
            // The parameter must be TextChangedEventArgs raised by a TextBox, or this line throws.
            // A DataContext that is not GridColumnUrlDetails is ignored.
            GridColumnUrlDetails details = (((parameter as TextChangedEventArgs).Source) as TextBox).DataContext as GridColumnUrlDetails;
            if (details != null)
            {
                // UrlLink must not be null, since Regex.Match throws on null.
                string path = details.UrlLink;
                var regex = new System.Text.RegularExpressions.Regex("{{:(.*?)}}");
                for (var match = regex.Match(path); match.Success; match = match.NextMatch())
                {
                    // Each "{{:name}}" placeholder becomes "20" so the braces do not fail
                    // validation.
                    path = path.Replace(match.Value, "20");
                }

                details.HasErrors = !ValidateUri(path);
            }
        }
    }
}
