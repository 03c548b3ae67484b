/*
 * Syncs the card properties panel with the current card model when the panel loads. If the card is
 * bound to a data engine, the custom header box is hidden when the card's report has calculations.
 * Next, the two alignment combo boxes are set from the card's alignment strings. Last, the header
 * and subtitle text boxes are filled from the model.
 */
using System.Windows;
using System.Windows.Interactivity;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views.Customization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;

using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Windows.Shared;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// This class is used to invoke the methods when 
    /// EJCardeProeprties gets loaded.
    /// </summary>
    public class CardPropertiesLoaded : TargetedTriggerAction<EjCardProperties>
    {

        protected override void Invoke(object parameter)
        {
             if (Target.ViewModel.EjCard != null)
            {
               
                if (Target.ViewModel.EjCard.DataEngine != null)
                {
                    // The report is looked up by the card's Tag string, so Tag must be non-null
                    // whenever DataEngine is set, or ToString throws.
                    RelationalReport reportData = Target.ViewModel.EjCard.CurrentDashboardReport.Reports[Target.ViewModel.EjCard.Tag.ToString()];
                    if (reportData != null && reportData.Calculations.Count != 0)
                    {
                        Target.txtCustomHeader.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Target.txtCustomHeader.Visibility = Visibility.Visible;
                    }
                }

                // For Card


                    

                    if (Target.ViewModel.EjCard.ActualValueAlignment == "center")
                    {
                        // Value alignment maps to combo indices as center=1 and left=2, with any
                        // other string, including null, going to index 0.
                        Target.cmbActualTextAlignment.SelectedIndex = 1;
                    }
                    else if (Target.ViewModel.EjCard.ActualValueAlignment == "left")
                    {
                        Target.cmbActualTextAlignment.SelectedIndex = 2;
                    }
                    else
                    {
                        Target.cmbActualTextAlignment.SelectedIndex = 0;
                    }

                    // Header alignment uses a different order: center=1, right=0, and any other
                    // value goes to 2. The header combo's item order must match these indices.
                    if (Target.ViewModel.EjCard.HeaderPosition == "center")
                    {
                        Target.cmbHeaderTextAlignment.SelectedIndex = 1;
                    }

                    else if (Target.ViewModel.EjCard.HeaderPosition == "right")
                    {
                        Target.cmbHeaderTextAlignment.SelectedIndex = 0;
                    }
                    else
                    {
                        Target.cmbHeaderTextAlignment.SelectedIndex = 2;
                    }


                    

                // The text boxes are filled even when no data engine is attached.
                Target.txtCustomHeader.Text = Target.ViewModel.EjCard.CustomHeaderText;


                Target.txtSubTitle.Text = Target.ViewModel.EjCard.SubtitleText;


            }   
        }
    }
}
