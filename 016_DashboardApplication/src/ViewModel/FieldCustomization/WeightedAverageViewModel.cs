/*
 * Builds the list of candidate weight columns for a weighted-average field and reports when the
 * dialog finishes. Assigning DataEngine looks up that data source's schema and rebuilds Measures
 * from selected measure columns, leaving out the averaged field and aggregation columns. The
 * stored WeightColumn of SchemaNode is preselected, or else the first candidate. SchemaNode must
 * be set before DataEngine, because building reads it. Closing, or running OperationCommand,
 * publishes a WeightedAverageExecution event.
 */
using DashboardApplication.Helpers;
using Prism.Events;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;


namespace DashboardApplication.ViewModel.FieldCustomization
{
    public class WeightedAverageViewModel : DependencyObject, INotifyPropertyChanged
    {
        private RelationalEngine _dataEngine;
        private bool _isClose;
        private ObservableCollection<Fields> _measures;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Top-level schema entries; only their SchemaInfoCollection children are scanned for
        /// candidates.
        /// </summary>
        private List<SchemaInfo> SchemaDetails;

        /// <summary>
        /// Dependency property, so the averaged field can be supplied by binding.
        /// </summary>
        public static readonly DependencyProperty SchemaNodeProperty =
           DependencyProperty.Register("SchemaNode", typeof(SchemaInfo), typeof(WeightedAverageViewModel));
        public WeightedAverageViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;     
            OperationCommand = new RelayCommand(OnOperationDone);     
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public RelationalEngine DataEngine
        {
            get
            {
                return _dataEngine;
            }
            set
            {
                _dataEngine = value;
                // The schema comes from the wizard's dictionary, keyed by DataSourceName, and
                // Measures is regenerated on every assignment.
                SchemaDetails = DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[DataEngine.DataSourceName].SchemaDetails;
                GenerateMeasure(SchemaDetails);
            }
        }

        public bool IsClose
        {
            get
            {
                return _isClose;
            }
            set
            {
                _isClose = value;
                // Any assignment, true or false, publishes with a null parameter, so IsCreated is
                // false.
                OnOperationDone(null);
                OnPropertyChanged("IsClose");
            }
        }
        public ObservableCollection<Fields> Measures
        {
            get { return _measures; }
            private set
            {
                _measures = value;
                OnPropertyChanged("Measures");
            }
        }

        public RelayCommand OperationCommand { get; set; }
        public SchemaInfo SchemaNode
        {
            get { return (SchemaInfo)GetValue(SchemaNodeProperty); }
            set { SetValue(SchemaNodeProperty, value); }
        }
        public SchemaInfo WeightSchema { get; set; }

        public void OnOperationDone(object parameter)
        {
            // IsCreated is true only for the string "OK"; a non-null parameter that is not a
            // string fails the cast.
            _eventAggregator.GetEvent<WeightedAverageExecution>().Publish(new WeightedAverageEventArgs()
            {            
                IsCreated = parameter != null && (string)parameter == "OK"
            });
        }
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        internal void GenerateMeasure(List<SchemaInfo> _schemaDetail)
        {
            List<SchemaInfo> schemaDetails = _schemaDetail;
            // A fresh collection replaces the old one, so the Measures change notification fires
            // before the items are added.
            Measures = new ObservableCollection<Fields>();
            foreach (List<SchemaInfo> haveChildren in schemaDetails.Select<SchemaInfo, List<SchemaInfo>>((SchemaInfo i) =>
            i.SchemaInfoCollection))
            {
                // This is reset to the stored weight column on each pass over the entries, so it
                // always starts from the same value.
                WeightSchema = SchemaNode.WeightColumn;
                foreach (SchemaInfo measure in haveChildren.Where<SchemaInfo>((SchemaInfo i) =>
                {
                    // Only selected measures and calculated measures qualify, and never the field
                    // being averaged: its source column, by key and name (its box renames the field;
                    // joined tables may share a column name).
                    if (!i.IsSelected ||
                        (i.ColumnType != FieldType.Measure && i.ColumnType != FieldType.CalculatedMeasure))
                    {
                        return false;
                    }
                    // A column is excluded only when both name and key match the averaged field.
                    return i.ColumnName != SchemaNode.ColumnName || i.Key != SchemaNode.Key;
                }))
                {
                    // Aggregation columns are never offered, even when selected.
                    if (measure.IsAggregation)
                    {
                        continue;
                    }
                    // The match is by UniqueColumnName, so the previously chosen weight comes back
                    // preselected.
                    if (WeightSchema != null && WeightSchema.UniqueColumnName == measure.UniqueColumnName)
                    {
                        Measures.Add(new Fields{
                            Measure = measure,
                            IsSelected = true
                        });
                    }
                    else
                    {
                        Measures.Add(new Fields{
                            Measure = measure,
                            IsSelected = false
                        });
                    }
                }
            }
            // If the stored weight is null or not among the candidates, the first candidate is
            // selected and becomes WeightSchema. With no candidates, WeightSchema keeps the stored
            // value.
            if (Measures.Count > 0 && !Measures.Any<Fields>((Fields i) => i.IsSelected))
            {
                Measures[0].IsSelected = true;
                WeightSchema = Measures[0].Measure;
            }
        }
    }

  
}
