/*
 * Holds the dimension, measure and sort type chosen in the grid sort dialog and publishes
 * GridSortingExecution when the dialog closes. Each selection is kept twice, as an item and as an
 * index into its collection, and the setters keep the two in step: setting an item looks up its
 * index, and setting an in-range index assigns the item at that position. The shared
 * _isFromSelectionChanged flag, raised while an index setter assigns its item, stops the item
 * setter from looking the index up again. Null collections and null selections are not stored.
 */
using System.Collections.ObjectModel;
using System.Linq;
using DashboardApplication.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using Prism.Events;
using System;

namespace DashboardApplication.ViewModel.GridCustomization
{
    /// <summary>
    ///  View model which has grid internal sort settings
    /// </summary>
    public class EjGridSortingSettingsViewModel : ViewModelBase
    {
        #region Private Variable
        private ObservableCollection<HeaderAliasPair> _dimensionCollection;
        /// <summary>
        /// True only while an index setter is assigning the matching item; the item setters skip
        /// their index lookup while it is set, which ends the index-to-item-to-index cycle.
        /// Dimension and measure share this one flag.
        /// </summary>
        private bool _isFromSelectionChanged;
        private ObservableCollection<HeaderAliasPair> _measureCollection;
        private HeaderAliasPair _selectedDimension;
        private int _selectedDimensionIndex;
        private HeaderAliasPair _selectedMeasure;
        private int _selectedMeasureIndex;
        private BarChartSortType _selectedSortType;

        private IEventAggregator _eventAggregator; 
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the EjGridSortingSettingsViewModel class
        /// </summary>
        public EjGridSortingSettingsViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // OK and Cancel share this command; OKClick tells them apart by its parameter.
            ConditionalFormatCommand = new RelayCommand(OKClick);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the ConditionalFormatCommand
        /// </summary>
        public RelayCommand ConditionalFormatCommand { get; set; }

        /// <summary>
        /// Gets or sets the DimensionCollection
        /// </summary>
        public ObservableCollection<HeaderAliasPair> DimensionCollection
        {
            get
            {
                return _dimensionCollection;
            }
            set
            {
                // Null is ignored, so the last assigned collection stays in place.
                if (value != null)
                {
                    _dimensionCollection = value;
                    OnPropertyChanged("DimensionCollection");
                }
            }
        }

        /// <summary>
        /// Gets or sets the measure
        /// </summary>
        public ObservableCollection<HeaderAliasPair> MeasureCollection
        {
            get
            {
                return _measureCollection;
            }
            set
            {
                if (value != null)
                {
                    _measureCollection = value;
                    OnPropertyChanged("MeasureCollection");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected dimension
        /// </summary>
        public HeaderAliasPair SelectedDimension
        {
            get
            {
                return _selectedDimension;
            }

            set
            {
                // A null value does not clear the selection: the stored item stays, and if the
                // collection has items the index is reset to 0, which selects the first item.
                if (value != null)
                {
                    _selectedDimension = value;
                    if (DimensionCollection != null && DimensionCollection.Count > 0 &&
                        !_isFromSelectionChanged)
                    {
                        // An item not found in the collection sets the index to 0, and that index
                        // setter then replaces the value just stored with the first item. For
                        // example, with [A, B, C] setting B sets the index to 1, which assigns B
                        // again with the flag raised. Change notification for the dimension comes
                        // from SelectedDimensionIndex.
                        var item =
                            DimensionCollection.FirstOrDefault(
                                i => i.UniqueColumnName == SelectedDimension.UniqueColumnName);
                        if (item != null)
                        {
                            SelectedDimensionIndex = DimensionCollection.IndexOf(item);
                        }
                        else
                        {
                            SelectedDimensionIndex = 0;
                        }
                    }
                }
                else if (DimensionCollection != null)
                {
                    if (DimensionCollection.Count > 0)
                    {
                        SelectedDimensionIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected dimension index
        /// </summary>
        public int SelectedDimensionIndex
        {
            get
            {
                return _selectedDimensionIndex;
            }
            set
            {
                _selectedDimensionIndex = value;
                OnPropertyChanged("SelectedDimensionIndex");

                // An out-of-range index, such as -1 or Count, is still stored and announced but
                // leaves the selected item unchanged.
                if (DimensionCollection != null && DimensionCollection.Count > 0 &&
                    SelectedDimensionIndex < DimensionCollection.Count &&
                    SelectedDimensionIndex >= 0)
                {
                    // Raised around the assignment so SelectedDimension does not search for the
                    // index it just came from.
                    _isFromSelectionChanged = true;
                    SelectedDimension = DimensionCollection[SelectedDimensionIndex];
                    _isFromSelectionChanged = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected measure
        /// </summary>
        public HeaderAliasPair SelectedMeasure
        {
            get
            {
                return _selectedMeasure;
            }

            set
            {
                // Same rules as SelectedDimension: null keeps the stored item and resets the index
                // to 0 when items exist, and an unknown item falls back to the first entry.
                if (value != null)
                {
                    _selectedMeasure = value;
                    if (MeasureCollection != null && MeasureCollection.Count > 0 &&
                        !_isFromSelectionChanged)
                    {
                        var item =
                            MeasureCollection.FirstOrDefault(
                                i => i.UniqueColumnName == SelectedMeasure.UniqueColumnName);
                        if (item != null)
                        {
                            SelectedMeasureIndex = MeasureCollection.IndexOf(item);
                        }
                        else
                        {
                            SelectedMeasureIndex = 0;
                        }
                    }
                }
                else if (MeasureCollection != null)
                {
                    if (MeasureCollection.Count > 0)
                    {
                        SelectedMeasureIndex = 0;
                    }
                }
                // This setter also notifies on its own, even when the value was null and nothing
                // was stored.
                OnPropertyChanged("SelectedMeasure");
            }
        }

        /// <summary>
        /// Gets or sets the selected measure index
        /// </summary>
        public int SelectedMeasureIndex
        {
            get
            {
                return _selectedMeasureIndex;
            }
            set
            {
                _selectedMeasureIndex = value;
                OnPropertyChanged("SelectedMeasureIndex");

                // Only an index inside the collection updates SelectedMeasure; the flag stops that
                // setter from recomputing the index.
                if (MeasureCollection != null && MeasureCollection.Count > 0 &&
                    SelectedMeasureIndex < MeasureCollection.Count && SelectedMeasureIndex >= 0)
                {
                    _isFromSelectionChanged = true;
                    SelectedMeasure = MeasureCollection[SelectedMeasureIndex];
                    _isFromSelectionChanged = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the SelectedSortType
        /// </summary>
        public BarChartSortType SelectedSortType
        {
            get
            {
                return _selectedSortType;
            }

            set
            {
                _selectedSortType = value;
                OnPropertyChanged("SelectedSortType");
            }
        }
        #endregion

        private void OKClick(object sender)
        {
            // Publishes on every close; IsCreated is true only when the parameter equals OK, and
            // Browsed is left unset.
            _eventAggregator.GetEvent<GridSortingExecution>().Publish(new GridSortingEventArgs
            {
                IsCreated = (sender != null && sender.Equals("OK"))
            });
   
        }
    }
}
