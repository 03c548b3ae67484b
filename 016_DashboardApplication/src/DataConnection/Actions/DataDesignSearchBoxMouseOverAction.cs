/*
 * Opens a popup of search-option radio buttons under the target view and writes each clicked
 * option into the target's view model as a string: LocationWiseSearch gets "Begins", "Contains" or
 * "Ends", and TextWiseSearch gets "Table" or "Column". The popup and its content are created once
 * per action and reused, so Invoke only places the popup on Target, opens it and re-wires the
 * click handlers. When no option in a group is checked, Invoke checks Begins or Table.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DashboardApplication.CustomControls.DataSets;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Data;
using System.Windows.Interactivity;

namespace DashboardApplication.DataConnection.Actions
{
    public class DataDesignSearchBoxMouseOverAction : TargetedTriggerAction<DataDesignView>
    {
        /// <summary>
        /// The popup content and its host are created once per action instance, so radio-button
        /// choices persist between openings.
        /// </summary>
        CustomSearchBoxPopup newPopus = new CustomSearchBoxPopup();
        Popup UserInput = new Popup();

        public DataDesignSearchBoxMouseOverAction()
        {

            // The popup is set up once here; Invoke only sets its target, opens it and refreshes handlers, so these
            // settings hold for every opening.
            UserInput.Child = newPopus;
            UserInput.AllowsTransparency = true;
            UserInput.Width = 240;
            UserInput.Placement = PlacementMode.Bottom;
            UserInput.StaysOpen = false;
        }

        protected override void Invoke(object parameter)
        {
            UserInput.PlacementTarget = Target;
            UserInput.IsOpen = true;
            // Each opening adds one Closed subscription, and UserInput_Closed removes it, so
            // subscriptions don't pile up over repeated openings.
            UserInput.Closed += UserInput_Closed;

            // For CSV connections, the table option's label is replaced by a localized text.
            if (Target.ViewModel.ConnectionType == ConnectionProviderType.CSV)
            {
                newPopus.TableWiseSearc.Content = ResourceWrapper.DataDesignViewTableViewWiseSearch;
            }
            // Removing before adding keeps one subscription per button however many times Invoke
            // runs, and the weak handlers mean the buttons don't keep this action alive.
            WeakEventManager<RadioButton, RoutedEventArgs>.RemoveHandler(newPopus.ColumnWiseSearch, "Click", ColumnWiseSearch_Click);
            WeakEventManager<RadioButton, RoutedEventArgs>.AddHandler(newPopus.ColumnWiseSearch, "Click", ColumnWiseSearch_Click);

            WeakEventManager<RadioButton, RoutedEventArgs>.RemoveHandler(newPopus.TableWiseSearc, "Click", TableWiseSearc_Click);
            WeakEventManager<RadioButton, RoutedEventArgs>.AddHandler(newPopus.TableWiseSearc, "Click", TableWiseSearc_Click);

            WeakEventManager<RadioButton, RoutedEventArgs>.RemoveHandler(newPopus.BeginsWiseSearch, "Click", BeginsWiseSearch_Click);
            WeakEventManager<RadioButton, RoutedEventArgs>.AddHandler(newPopus.BeginsWiseSearch, "Click", BeginsWiseSearch_Click);

            WeakEventManager<RadioButton, RoutedEventArgs>.RemoveHandler(newPopus.ContainsWiseSearch, "Click", ContainsWiseSearch_Click);
            WeakEventManager<RadioButton, RoutedEventArgs>.AddHandler(newPopus.ContainsWiseSearch, "Click", ContainsWiseSearch_Click);

            WeakEventManager<RadioButton, RoutedEventArgs>.RemoveHandler(newPopus.EndsWiseSearch, "Click", EndsWiseSearch_Click);
            WeakEventManager<RadioButton, RoutedEventArgs>.AddHandler(newPopus.EndsWiseSearch, "Click", EndsWiseSearch_Click);

            // IsChecked is bool?, so only an explicit false counts as unchecked. Setting IsChecked
            // in code does not raise Click, so the view model's value is not changed here.
            if (newPopus.BeginsWiseSearch.IsChecked == false && newPopus.ContainsWiseSearch.IsChecked == false && newPopus.EndsWiseSearch.IsChecked == false)
                newPopus.BeginsWiseSearch.IsChecked = true;

            if (newPopus.TableWiseSearc.IsChecked == false && newPopus.ColumnWiseSearch.IsChecked == false)
                newPopus.TableWiseSearc.IsChecked = true;

        }

        void BeginsWiseSearch_Click(object sender, RoutedEventArgs e)
        {
            Target.ViewModel.LocationWiseSearch = "Begins";
        }
        void ColumnWiseSearch_Click(object sender, RoutedEventArgs e)
        {
            Target.ViewModel.TextWiseSearch = "Column";
        }
        void ContainsWiseSearch_Click(object sender, RoutedEventArgs e)
        {
            Target.ViewModel.LocationWiseSearch = "Contains";
        }
        void EndsWiseSearch_Click(object sender, RoutedEventArgs e)
        {

            Target.ViewModel.LocationWiseSearch = "Ends";
        }
        void TableWiseSearc_Click(object sender, RoutedEventArgs e)
        {

            Target.ViewModel.TextWiseSearch = "Table";
        }


        void UserInput_Closed(object sender, EventArgs e)
        {
            UserInput.Closed -= UserInput_Closed;
        }
    }
}
