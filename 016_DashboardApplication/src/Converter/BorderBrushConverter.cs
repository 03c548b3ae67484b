/*
 * Decides whether a grid cell's duplicate marker shows, returning Visible when the cell's row
 * repeats a display name already used by an earlier row of the grid collection and Collapsed
 * otherwise. Before that check, it also pushes an edited display name into the
 * DynamicParameterViewModel. When the bound cell text is not yet in the model's
 * DisplayValueCollection, the matching entries in DisplayValueCollection,
 * MultipleSelectionItemsSource and DisplayDefaultValueCollection are replaced and the update
 * button visibility is refreshed. Conversion therefore changes the view model each time a bound
 * value changes.
 */
using DashboardApplication.DataConnection.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Syncfusion.UI.Xaml.Grid;

namespace DashboardApplication.Converter
{
    public class BorderBrushConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // values[1] is the cell, values[2] its grid and values[3] the cell's current text,
            // while the row itself is taken from the cell's DataContext.
            GridCell gridCell = values[1] as GridCell;
            ValueDisplayMember valueDisplay = new ValueDisplayMember();
            bool isDuplicates = default(bool);
            // Built fresh on each call and keyed by row position in the grid collection, so no
            // duplicate state carries over between cells.
            Dictionary<int, ValueDisplayMember> dictionary = new Dictionary<int, ValueDisplayMember>();

            SfDataGrid sfGrid = values[2] as SfDataGrid;
            string cellValue = values[3] as string;
            if (gridCell.DataContext != null)
            {
                valueDisplay.ValueMember = (gridCell.DataContext as DataColumnDisplayDefaultValue).ValueParameter;
                valueDisplay.DisplayMember = (gridCell.DataContext as DataColumnDisplayDefaultValue).DisplayParameter;
            }
            if (sfGrid.ItemsSource != null)
            {
                var collection = (sfGrid.ItemsSource as System.Collections.ObjectModel.ObservableCollection<DataColumnDisplayDefaultValue>);

                // An empty grid has nothing to compare, so the marker stays hidden.
                if (collection.Count == 0)
                {
                    isDuplicates = false;
                    dictionary.Clear();
                    return Visibility.Collapsed;
                }

                if (sfGrid.DataContext != null && cellValue != null)
                {

                    //if this check is true,then the current cell value changed in grid

                    if (sfGrid.DataContext is DynamicParameterViewModel
                        && (sfGrid.DataContext as DynamicParameterViewModel).Model != null
                        && (sfGrid.DataContext as DynamicParameterViewModel).Model.DisplayValueCollection != null
                        && (sfGrid.DataContext as DynamicParameterViewModel).Model.DisplayValueCollection.Count > 0
                        && !(sfGrid.DataContext as DynamicParameterViewModel).Model.DisplayValueCollection.Contains(cellValue))
                    {
                        // Finds the edited row by its value parameter, which stays fixed while the
                        // display name changes. Its position is then used as the index into the
                        // parallel display collections.
                        var dataColumn = ((sfGrid.DataContext) as DynamicParameterViewModel).Model.AllDataColumnParameterDisplay.FirstOrDefault(i => i.ValueParameter == valueDisplay.ValueMember);

                        if (dataColumn != null)
                        {
                            //finding the index of display value from the combobox

                            int currentIndex = (sfGrid.DataContext as DynamicParameterViewModel).Model.AllDataColumnParameterDisplay.IndexOf(dataColumn);

                            List<string> defaultValue = (sfGrid.DataContext as DynamicParameterViewModel).Model.DisplayDefaultValueCollection;

                            //creating the itemsource collection to update a grid cell

                            System.Collections.ObjectModel.ObservableCollection<string> itemSourceDuplicate = new System.Collections.ObjectModel.ObservableCollection<string>();

                            (sfGrid.DataContext as DynamicParameterViewModel).Model.MultipleSelectionItemsSource.ForEach(i =>
                            {
                                itemSourceDuplicate.Add(i);
                            });

                            // The bounds check keeps the RemoveAt/Insert pairs from running when
                            // the display list is shorter. Replacing at the same index keeps the
                            // collections aligned by position.
                            if ((sfGrid.DataContext as DynamicParameterViewModel).Model.DisplayValueCollection.Count > currentIndex)
                            {
                                (sfGrid.DataContext as DynamicParameterViewModel).Model.DisplayValueCollection.RemoveAt(currentIndex);
                                (sfGrid.DataContext as DynamicParameterViewModel).Model.DisplayValueCollection.Insert(currentIndex, cellValue);

                                itemSourceDuplicate.RemoveAt(currentIndex);
                                itemSourceDuplicate.Insert(currentIndex, cellValue);

                                //finding the previous value in the default value collection

                                foreach (var data in defaultValue != null ? defaultValue.ToList().Where(i => i.Equals(dataColumn.OriginDisplayParameter))
                                    : Enumerable.Empty<string>())
                                {
                                    // Iterating a ToList copy lets defaultValue be changed inside
                                    // the loop. Only the first default entry equal to the row's
                                    // OriginDisplayParameter is renamed, and the break leaves any
                                    // further equal entries untouched.
                                    int defaultValueCount = defaultValue.IndexOf(data);

                                    defaultValue.RemoveAt(defaultValueCount);
                                    defaultValue.Insert(defaultValueCount, dataColumn.DisplayParameter);
                                    break;
                                }

                                (sfGrid.DataContext as DynamicParameterViewModel).Model.MultipleSelectionItemsSource = itemSourceDuplicate.ToList();
                                (sfGrid.DataContext as DynamicParameterViewModel).Model.DisplayDefaultValueCollection = defaultValue;
                                (sfGrid.DataContext as DynamicParameterViewModel).SetUpdateButtonVisibility();
                            }
                        }
                    }
                }

                // Collects every row that shares this cell's display name. When there is more than
                // one, the first in collection order counts as the original and each later row
                // gets isExist set.
                var filteredVales = collection.Where(j => j.DisplayParameter == valueDisplay.DisplayMember).ToList();
                foreach (var dataValue in filteredVales)
                {
                    ValueDisplayMember duplicates = new ValueDisplayMember();
                    duplicates.ValueMember = dataValue.ValueParameter;
                    duplicates.DisplayMember = dataValue.DisplayParameter;
                    if (filteredVales.Count > 1)
                    {
                        if (filteredVales.First().ValueParameter == dataValue.ValueParameter)
                        {
                            duplicates.isExist = false;
                        }
                        else
                        {
                            duplicates.isExist = true;
                        }
                    }
                    // IndexOf supplies the row's position in the collection, which is used as the
                    // dictionary key.
                    var key = collection.IndexOf(dataValue);
                    if (!dictionary.ContainsKey(key))
                    {
                        dictionary.Add(key, duplicates);
                    }
                    else
                    {
                        if (dictionary[key].DisplayMember != duplicates.DisplayMember)
                        {
                            var same = dictionary.Any(i => i.Value.DisplayMember == duplicates.DisplayMember);
                            duplicates.isExist = same ? true : false;
                            dictionary[key] = duplicates;
                        }
                        else
                        {
                            dictionary[key] = duplicates;
                        }

                    }

                }

                // A single entry means the name is unique. Example: with rows A "Sales", B "Sales"
                // and C "Cost", cell B gives entries A (isExist false) and B (true), and B's value
                // matches, so the result is Visible. Cell A finds only B marked, so it is
                // Collapsed. Cell C has one entry, so it is Collapsed.
                if (dictionary.Count > 1)
                {
                    var realData = dictionary.Where(i => i.Value.isExist).ToList();
                    if (realData.Count > 0)
                    {
                        isDuplicates = realData.Any(l => l.Value.ValueMember == valueDisplay.ValueMember);
                    }
                    else
                    {
                        // When no entry has isExist set, the result falls back to the isDuplicate
                        // flag of any entry.
                        isDuplicates = dictionary.Any(i => i.Value.isDuplicate);
                    }
                }

            }
            if (isDuplicates)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Only one-way binding is supported.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
