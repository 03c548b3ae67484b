/*
 * Builds a WPF input control for one custom widget property from a two-value binding, where
 * values[0] is the Property description and values[1] is the DashboardCustomWidget. Before
 * building, it makes sure the widget's CustomProperties collection has an entry for the property,
 * placed at the position held by the running index field. The control picked by ControlType is
 * then bound two-way to the PropertyValue of the entry at that index; radio buttons instead write
 * back through a click handler. The index grows by one on every call and is kept by the converter
 * instance, so properties must be converted in the same order as their CustomProperties entries.
 */
namespace DashboardApplication.Converter
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;

    using DashboardApplication.Modules.Controls;
    using DashboardApplication.Views.UserControls;

    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Windows.Shared;

    #endregion

    /// <summary>
    /// Represents the converter to convert property to corresponding control.
    /// </summary>
    public class CustomToVisibilityConverter : IMultiValueConverter
    {
        #region Fields

        /// <summary>
        /// Stores the index of the current custom property.
        /// </summary>
        private int i;

        #endregion

        #region Implementation

        #region IMultiValueConverter Members

        /// <summary>
        /// To convert the custom property into a user interface.
        /// </summary>
        /// <param name="value">The Values</param>
        /// <param name="targetType">The Target Type</param>
        /// <param name="parameter">The Parameter</param>
        /// <param name="culture">The Culture</param>
        /// <returns>The converted Control</returns>
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // values[0] is expected to be the Property describing the control and values[1] the
            // widget that owns the stored values.
            var property = value[0] as Property;

            // A checkbox with an empty default gets false, so the stored entry and the IsChecked
            // setup below both start from a boolean.
            if (property.ControlType.ToLower().Equals("checkbox") && string.IsNullOrEmpty(property.DefaultValue.ToString()))
            {
                property.DefaultValue = false;
            }

            var widget = value[1] as DashboardCustomWidget;

            // The new entry starts with the property's default value; a clone of it is what goes
            // into the collection.
            var prop = new CustomProperty { PropertyName = property.Name, PropertyValue = property.DefaultValue };

            // An entry is added only while the widget has not loaded its properties and no entry
            // has this name yet; inside the lambda, i is the CustomProperty being checked, not the
            // index field.
            if (!widget.IsPropertyLoaded
                && widget.CustomProperties.All(i => i.PropertyName != prop.PropertyName))
            {
                widget.CustomProperties.Add(prop.Clone() as CustomProperty);
                // Add appends, so the new entry is moved from the end to the current index. For
                // example, with two entries and this.i at 1, it is added at index 2 and then moved
                // to index 1.
                widget.CustomProperties.Move(widget.CustomProperties.Count - 1, this.i);
            }

            // If ControlType matches no case below, this empty element is returned.
            UIElement element = new UIElement();

            // ControlType is compared in lower case, so "CheckBox" and "checkbox" pick the same
            // branch.
            switch (property.ControlType.ToLower())
            {
                case "checkbox":
                    var checkBox = new CheckBox { Name = property.Name };

                    checkBox.IsChecked = System.Convert.ToBoolean(string.IsNullOrEmpty(property.DefaultValue.ToString()) ? (object)false : property.DefaultValue);
                    // Each two-way binding below uses the entry at this.i as its source, so edits
                    // in the control update that entry's PropertyValue.
                    checkBox.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new Binding("PropertyValue") { Source = widget.CustomProperties[this.i], Mode = BindingMode.TwoWay });
                    checkBox.Height = 25;
                    checkBox.Margin = new Thickness(0, 2, 0, 0);

                    element = checkBox;
                    break;
                case "textbox":
                    var textBox = new TextBox { Name = property.Name };
                    var defaultValue = System.Convert.ToString(property.DefaultValue);

                    // An empty default shows the property's watermark text instead.
                    textBox.Text = string.IsNullOrEmpty(defaultValue) ? property.WaterMark : defaultValue;
                    textBox.VerticalContentAlignment = VerticalAlignment.Center;
                    textBox.SetBinding(TextBox.TextProperty, new Binding("PropertyValue") { Source = widget.CustomProperties[this.i], Mode = BindingMode.TwoWay });
                    textBox.Margin = new Thickness(0, 2, 0, 0);

                    element = textBox;
                    break;
                case "combobox":
                    // Multi-selection binds the selected items collection; the plain ComboBox
                    // binds a single selected item and starts at the first list entry.
                    if (property.EnableMultiSelection)
                    {
                        var msComboBox = new MultipleSelectionComboBox
                        {
                            ItemsSource = property.ListItems,
                            Name = property.Name,
                        };

                        msComboBox.SetBinding(MultipleSelectionComboBox.SelectedItemsProperty, new Binding("PropertyValue") { Source = widget.CustomProperties[this.i], Mode = BindingMode.TwoWay });
                        msComboBox.Margin = new Thickness(0, 4, 0, 0);

                        element = msComboBox;
                    }

                    else
                    {
                        var comboBox = new ComboBox
                        {
                            ItemsSource = property.ListItems,
                            Name = property.Name,
                            SelectedIndex = 0,
                        };

                        comboBox.SetBinding(ComboBox.SelectedItemProperty, new Binding("PropertyValue") { Source = widget.CustomProperties[this.i], Mode = BindingMode.TwoWay });
                        comboBox.Margin = new Thickness(0, 4, 0, 0);

                        element = comboBox;
                    }

                    break;
                case "colorpicker":
                    var colorPicker = new ColorPicker
                    {
                        HorizontalAlignment = HorizontalAlignment.Left,
                        Name = property.Name
                    };

                    // While loading the Custom Property from saved dashboard(like RTP) propertyvalue will be in the form of string.
                    // So it will be converted in to SolidColorBrush.

                    var brushConverter = new BrushConverter();
                    // Saved dashboards store the colour as text such as "#FF3366CC", which
                    // BrushConverter parses into a SolidColorBrush.
                    colorPicker.SelectedColor = (SolidColorBrush)brushConverter.ConvertFromString(property.DefaultValue.ToString());
                    var selectedColor = colorPicker.SelectedColor.ToString();
                    // Removing the two characters after "#" drops the alpha digits: "#FF3366CC"
                    // becomes "#3366cc".
                    selectedColor = selectedColor.Remove(1, 2).ToLowerInvariant();

                    // The binding goes to the colour's string form, so PropertyValue holds text
                    // rather than a brush.
                    colorPicker.SetBinding(ColorPicker.SelectedStringColorProperty, new Binding("PropertyValue") { Source = widget.CustomProperties[this.i], Mode = BindingMode.TwoWay });
                    colorPicker.Margin = new Thickness(0, 2, 0, 0);

                    element = colorPicker;
                    break;
                case "updown":
                    // The spinner's range and decimal places come from the property; the default
                    // value must convert to a double.
                    var updown = new UpDown
                    {
                        Name = property.Name,
                        HorizontalAlignment = HorizontalAlignment.Left,
                        MinValue = property.Min,
                        MaxValue = property.Max,
                        NumberDecimalDigits = property.DecimalCount,
                        Value = System.Convert.ToDouble(property.DefaultValue)
                    };

                    updown.SetBinding(UpDown.ValueProperty, new Binding("PropertyValue") { Source = widget.CustomProperties[this.i], Mode = BindingMode.TwoWay });
                    updown.Margin = new Thickness(0, 2, 0, 0);

                    element = updown;
                    break;
                case "radiobutton":
                    var panel = new WrapPanel
                    {
                        Name = property.Name,
                        Width = 280
                    };

                    // One RadioButton is made per list item, and each carries the stored entry as
                    // its DataContext so the click handler can find it.
                    for (var j = 0; j < property.ListItems.Count; j++)
                    {
                        var rButton = new RadioButton
                        {
                            Name = property.ListItems[j],
                            Content = property.ListItems[j],
                            DataContext = widget.CustomProperties[this.i],
                        };

                        // A button starts checked only when its text equals the stored
                        // PropertyValue.
                        rButton.IsChecked = rButton.Content.Equals(widget.CustomProperties[this.i].PropertyValue) ? true : false;
                        rButton.Click += this.RadioButton_Click;
                        rButton.Margin = new Thickness(0, 0, 5, 7);
                        panel.Children.Add(rButton);
                    }

                    panel.Margin = new Thickness(0, 5, 0, 0);
                    element = panel;
                    break;
                case "listbox":
                    var listBox = new ListBox
                    {
                        Name = property.Name,
                        ItemsSource = property.ListItems,
                        SelectedIndex = 0,
                    };

                    listBox.SetBinding(ListBox.SelectedItemProperty, new Binding("PropertyValue") { Source = widget.CustomProperties[this.i], Mode = BindingMode.TwoWay });
                    listBox.Margin = new Thickness(0, 2, 0, 0);

                    element = listBox;
                    break;
            }

            // Advances the index so the next call works with the next CustomProperties entry.
            this.i++;

            return element;
        }

        /// <summary>
        /// Handles the RadioButtonClick event
        /// </summary>
        /// <param name="sender">Indicates radiobutton</param>
        /// <param name="e">The event arg</param>
        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Copies the clicked button's content into the CustomProperty held in its DataContext,
            // which is how a radio choice is saved.
            var radioButton = sender as RadioButton;

            if (radioButton != null)
            {
                (radioButton.DataContext as CustomProperty).PropertyValue = radioButton.Content;
            }
        }

        /// <summary>
        /// Ultimately not supported as previously developed.
        /// </summary>
        /// <param name="value">The Values</param>
        /// <param name="targetTypes">The target types</param>
        /// <param name="parameter">The parameter</param>
        /// <param name="culture">The culture</param>
        /// <returns>Not Supported</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The controls write back through their own bindings, so the converter offers no
            // reverse conversion.
            throw new NotSupportedException();
        }

        #endregion

        #endregion
    }
}
