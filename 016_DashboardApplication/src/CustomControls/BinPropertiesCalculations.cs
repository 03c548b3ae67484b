/*
 * Sets up and opens the bin-properties dialog from the given parameters. The constructor builds
 * the view from those parameters. LoadBinPropertiesWindow then resets the buttons and fills the
 * measure list. If any column of any table is flagged as a bin, it also gathers every bin caption,
 * preselects the first one and loads that column's settings. Only after that does it show the
 * dialog, and each call reuses the same view instance.
 */
using System.Linq;
using System.Windows;
using DashboardApplication.CustomControls.Views;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// Class to handle BinProperties view parameters to the BinPropertiesViewModel
    /// </summary>
    public class BinPropertiesCalculations
    {
        private BinPropertiesParameters BinPropertiesParameters { get; set; }

        private BinProperties BinProperties { get; set; }

        public BinPropertiesCalculations(BinPropertiesParameters parameters)
        {
            BinPropertiesParameters = parameters;
            // The view is created once here, so later calls change this one view model rather than
            // a fresh one.
            BinProperties = new BinProperties(BinPropertiesParameters);
        }

        /// <summary>
        /// This method will load the BinProperties view with the correspondent view model in the mainwindow load
        /// </summary>
        public void LoadBinPropertiesWindow()
        {
            // Runs first so these defaults are set even when no bins exist; the bin branch then
            // overrides IsDeleteEnabled.
            SetInitialView();

            // The Any check guarantees at least one bin caption, so the First() call below cannot
            // throw on an empty list.
            if (BinPropertiesParameters.SchemaInfoConnection.Any(table => table.SchemaInfoCollection.Any(column => column.IsBin)))
            {
                var bins = new System.Collections.ObjectModel.Collection<string>();
                BinPropertiesParameters.SchemaInfoConnection.ForEach(table =>
                {
                    table.SchemaInfoCollection.ForEach(column =>
                    {
                        if (column.IsBin)
                        {
                            bins.Add(column.Caption);
                        }
                    });
                });

                BinProperties.ViewModel.CreatedBins = bins;
                var selectedSchemaName = BinProperties.ViewModel.CreatedBins.First();

                // This starts as an empty SchemaInfo and is replaced by the loop; if several
                // columns match, the last one visited wins.
                var selectedColumnSchema = new Syncfusion.Dashboard.Base.Data.SchemaInfo();
                BinPropertiesParameters.SchemaInfoConnection.ForEach(table =>
                {
                    table.SchemaInfoCollection.ForEach(column =>
                    {
                        // The match ignores case, so captions "Age" and "AGE" count as the same
                        // bin.
                        if (column.Caption.ToLower().Equals(selectedSchemaName.ToLower()))
                        {
                            selectedColumnSchema = column;
                        }
                    });
                });

                BinProperties.ViewModel.BinListSelectedItem = selectedSchemaName;
                BinProperties.ViewModel.SetBinProperties(selectedColumnSchema);
                // An existing bin is preselected, so deleting is allowed, while changing its
                // measure list is locked.
                BinProperties.ViewModel.IsDeleteEnabled = true;
                BinProperties.ViewModel.IsEnabledListOfMeasures = false;
            }

            BinProperties.ShowDialog();
        }


        /// <summary>
        /// Initializes view's fields
        /// </summary>
        private void SetInitialView()
        {
            BinProperties.ViewModel.IsDeleteEnabled = false;
            BinProperties.ViewModel.SaveButtonVisibility = Visibility.Visible;
            BinProperties.ViewModel.IsSaveEnabled = false;
            BinProperties.ViewModel.UpdateButtonVisibility = Visibility.Collapsed;
            BinProperties.ViewModel.BinMeasures = GetListOfMeasures();
        }

        private System.Collections.Generic.List<string> GetListOfMeasures()
        {
            var binMeasures = new System.Collections.Generic.List<string>();
            BinPropertiesParameters?.SchemaInfoConnection.ForEach(table =>
            {
                table?.SchemaInfoCollection.ForEach(column =>
                {
                    // Only measures that are already selected are offered; dimensions and
                    // unselected measures are skipped.
                    if (column.ColumnType == FieldType.Measure && column.IsSelected)
                    {
                        binMeasures.Add(column.Caption);
                    }
                });
            });


            return binMeasures;
        }

    }
}
