/*
 * Keeps the selected widget's URL link in step with what the user types in the DashboardLinking
 * view, for either the main URL box or the grid URL box. On each change it stores the trimmed text
 * as ReportUrlPath, turns on the matching test button and IsLinked only for non-blank text, and
 * collects each distinct {{:name}} placeholder into PassingParameters. The raw text goes to the
 * path properties, while a copy with placeholders replaced is checked by ValidateUri, whose result
 * sets HasErrors on both the view model and the link.
 */
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Modules.Controls;
using Syncfusion.DashboardDesigner.Security;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace DashboardApplication.ChildWindows.Actions
{
    /// <summary>
    /// UrlPathTextChanged class. This class is used to handle the text changed event in DashboardLinking.
    /// </summary>
    public class UrlPathTextChanged : TargetedTriggerAction<DashboardLinking>
    {
        /// <summary>
        /// Validates uri.
        /// </summary>
        /// <param name="uri">string uri</param>
        /// <returns>True/False</returns>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "0#")]
        public static bool ValidateUri(string uri)
        {
            // ValidateUri depends on the main window being a MainWindow; its user manager decides
            // whether the prefix below is accepted.
            UserManager globalUserManager = (Application.Current.MainWindow as MainWindow).UserManager;
            // A URL starting with ~currentdomain~, in any letter case, is accepted without further
            // checks, but only while the user manager has a current user.
            if (uri.ToLower().StartsWith("~currentdomain~") && globalUserManager != null && globalUserManager.CurrentUser != null)
            {
                return true;
            }
            if (!uri.Contains("http://") && !uri.Contains("https://"))
            {
                uri = "http://" + uri;
            }

            // The result is true only for a well-formed absolute URI.
            return Uri.IsWellFormedUriString(uri, UriKind.Absolute);
        }

        /// <summary>
        /// When Invoke called.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            TextChangedEventArgs ar = parameter as TextChangedEventArgs;
            // Text from any text box other than GridURLPath updates the main URL settings;
            // everything else, including a parameter that is not TextChangedEventArgs, goes to the
            // grid branch.
            if (parameter != null && ar != null && (ar.OriginalSource is TextBox && !(ar.OriginalSource as TextBox).Name.Equals("GridURLPath")))
            {
                Target.TestUrl.IsEnabled = Target.URLPath.Text.Trim().Length > 0;
                Target.DashboardLink.SelectedItem.IsLinked = Target.URLPath.Text.Trim().Length > 0;
                Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath = Target.URLPath.Text.Trim();
                // A fresh list on every change means placeholders removed from the text are
                // dropped from the parameters.
                Target.DashboardLink.SelectedItem.DashboardLinks.PassingParameters = new List<string>();
                string str = Target.URLPath.Text;
                Regex regex = new Regex("{{:(.*?)}}");
                for (Match m = regex.Match(str); m.Success; m = m.NextMatch())
                {
                    // Strips the leading {{: and the trailing }}: {{:Region}} has length 11, so
                    // Substring(3, 6) yields Region.
                    string param = m.Value.Substring(3, m.Value.Length - 5);
                    // Each parameter name is stored once even if it appears several times.
                    if (!Target.DashboardLink.SelectedItem.DashboardLinks.PassingParameters.Contains(param))
                    {
                        Target.DashboardLink.SelectedItem.DashboardLinks.PassingParameters.Add(param);
                    }
                }

                // Both paths receive the text with its placeholders, before the substitution
                // below.
                Target.DashboardLink.Path = str;
                Target.DashboardLink.ButtonPath = str;
                for (Match matches = regex.Match(str); matches.Success; matches = matches.NextMatch())
                {
                    str = str.Replace(matches.Value, "20");
                }

                // The same validity result is written to the view model's and the link's
                // HasErrors.
                Target.DashboardLink.HasErrors = Target.DashboardLink.SelectedItem.DashboardLinks.HasErrors = !ValidateUri(str);
            }
            else
            {
                // Mirrors the branch above but reads GridURLPath, drives GridTestUrl and stores
                // the raw text in GridPath instead of Path.
                Target.GridTestUrl.IsEnabled = Target.GridURLPath.Text.Trim().Length > 0;
                Target.DashboardLink.SelectedItem.IsLinked = Target.GridURLPath.Text.Trim().Length > 0;
                Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath = Target.GridURLPath.Text.Trim();
                Target.DashboardLink.SelectedItem.DashboardLinks.PassingParameters = new List<string>();
                string str = Target.GridURLPath.Text;
                Regex regex = new Regex("{{:(.*?)}}");
                for (Match m = regex.Match(str); m.Success; m = m.NextMatch())
                {
                    string param = m.Value.Substring(3, m.Value.Length - 5);
                    if (!Target.DashboardLink.SelectedItem.DashboardLinks.PassingParameters.Contains(param))
                    {
                        Target.DashboardLink.SelectedItem.DashboardLinks.PassingParameters.Add(param);
                    }
                }

                Target.DashboardLink.GridPath = str;
                Target.DashboardLink.ButtonPath = str;
                for (Match matches = regex.Match(str); matches.Success; matches = matches.NextMatch())
                {
                    str = str.Replace(matches.Value, "20");
                }

                Target.DashboardLink.HasErrors = Target.DashboardLink.SelectedItem.DashboardLinks.HasErrors = !ValidateUri(str);
            }
        }
    }
}
