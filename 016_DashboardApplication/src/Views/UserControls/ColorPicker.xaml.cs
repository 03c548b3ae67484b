/*
 * A WPF color picker that holds its color both as a SolidColorBrush (SelectedColor) and as a
 * lowercase "#rrggbb" string (SelectedStringColor), and shows it in a bordered swatch and a hex
 * text box. Two property-changed callbacks keep the brush and the string in step. A popup switches
 * between a palette view and an advanced edit view, through Button_Click, the key handlers,
 * PalatteSettings and AdvancedOption. A color taken from the palette, the edit control or a typed
 * nine-character hex value becomes SelectedColor and raises SelectionChanged with the new and
 * previous color strings. When the main window's designer has a DashboardLabel selected and the
 * control sits inside a LabelEditWindow, the color is also passed to that window, to the method
 * picked by this control's Name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Prism.Commands;
using System.Windows.Media;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using Syncfusion.Windows.Shared;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Properties;

namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    ///   Interaction logic for ColorPicker.xaml
    /// </summary>
    public partial class ColorPicker
    {
        #region Fields

        /// <summary>
        /// Created in the constructor around PropertyChangedHandler and exposed as ColorChanged, so
        /// running the command adds an entry to EventLog.
        /// </summary>
        private ICommand colorChangedLogCommand;

        /// <summary>
        /// Backs EventLog; entries are only ever added here, never removed.
        /// </summary>
        private ObservableCollection<string> eventlog = new ObservableCollection<string>();

        /// <summary>
        ///   Identifies the SelectionChanged routed event.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Tunnel, typeof(SelectionChangedEventHandlers), typeof(ColorPicker));

        /// <summary>
        /// Using a DependencyProperty as the backing store for SelectedStringColor.  This enables animation, styling, binding, etc...
        /// </summary>
        internal static readonly DependencyProperty SelectedStringColorProperty =
            DependencyProperty.Register(
                "SelectedStringColor", typeof(string), typeof(ColorPicker),
                new PropertyMetadata(
                    string.Empty, (obj, args) =>
                    {
                        // The callback does nothing unless the text actually changes, which also
                        // ends the round trip with the SelectedColor callback once the string
                        // written back equals the current one.
                        if (args.NewValue.ToString() != args.OldValue.ToString())
                        {
                            var colorpicker = obj as ColorPicker;
                            var b = new BrushConverter();

                            // Opaque colors always take the new string. A translucent color is
                            // replaced only when the string names a different RGB value; for
                            // example, #8077A7FB with string "#77a7fb" gives A = 128 and equal
                            // strings, so the alpha is kept.
                            if (colorpicker != null && (colorpicker.SelectedColor.Color.A == 255 || args.NewValue.ToString() != colorpicker.SelectedColor.ToString().Remove(1, 2).ToLowerInvariant()))
                            {
                                ((Brush)colorpicker.SelectedColor).Freeze();

                                // An empty string does not clear the color: the previous string is
                                // converted instead, so SelectedColor returns to the color it had
                                // before.
                                if (!string.IsNullOrEmpty(args.NewValue.ToString()))
                                {
                                    // Setting SelectedColor runs its own callback, which writes
                                    // the normalized string back. For "#FF0000" that is "#ff0000":
                                    // the text differs, so this callback runs once more, and the
                                    // next write-back matches and stops.
                                    colorpicker.SelectedColor = (SolidColorBrush)b.ConvertFromString(args.NewValue.ToString());
                                }
                                else
                                {
                                    colorpicker.SelectedColor = (SolidColorBrush)b.ConvertFromString(args.OldValue.ToString());
                                }
                            }
                        }
                    }));

        /// <summary>
        ///   Using a DependencyProperty as the backing store for SelectedColor.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register(
                "SelectedColor", typeof(SolidColorBrush), typeof(ColorPicker),
                new PropertyMetadata(
                    (SolidColorBrush)new BrushConverter().ConvertFromString("#77A7FB"),
                    (obj, args) =>
                    {
                        var picker = obj as ColorPicker;

                        // Guard against a null brush, so the swatch and text box are only updated
                        // with a real color.
                        if (picker != null && args.NewValue != null)
                        {
                            picker.colorPickerBorder.Background = (SolidColorBrush)args.NewValue;
                            picker.colorPickerBorder.BorderBrush = (SolidColorBrush)args.NewValue;
                            // The text box shows the full brush text with alpha, e.g. "#FF77A7FB",
                            // while the string property gets the short form below.
                            picker.picker_btn.Text = args.NewValue.ToString();
                            // Drops the two alpha digits: #FF77A7FB becomes "#77a7fb". The string
                            // callback leaves a translucent SelectedColor as it is when the string
                            // is just this colour without its alpha digits.
                            picker.SelectedStringColor = args.NewValue.ToString().Remove(1, 2).ToLowerInvariant();
                        }
                    }));
        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref = "ColorPicker" /> class.
        /// </summary>
        public ColorPicker()
        {
            InitializeComponent();
            // The popup is placed relative to backgroundGroup until Button_Click or a key handler
            // switches it to PlacementMode.Right.
            colorpicker.PlacementTarget = backgroundGroup;
            colorpicker.Placement = PlacementMode.RelativePoint;
            colorChangedLogCommand = new DelegateCommand<object>(PropertyChangedHandler);
            // Keyboard handling for the popup parts is attached here in code rather than being
            // declared with the other handlers.
            pickerPalette.KeyDown +=new KeyEventHandler(pickerPalette_KeyDown);
            advancebtn.KeyDown += new KeyEventHandler(advancebtn_KeyDown);
            colorpicker.KeyDown += new KeyEventHandler(colorpicker_KeyDown);
            paletteSettings.KeyDown += new KeyEventHandler(paletteSettings_KeyDown);
        }
        #endregion

        /// <summary>
        /// Any key on the palette settings element returns to the palette view, not only Enter.
        /// </summary>
        void paletteSettings_KeyDown(object sender, KeyEventArgs e)
        {
            PalatteSettings();
        }

        void colorpicker_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the popup and is marked handled so it goes no further.
            if (e.Key == Key.Escape)
            {
                colorpicker.IsOpen = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gets the event for advance btn selection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void advancebtn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // After the switch to the edit view, keyboard focus moves to ColorEdit1 so editing
                // can continue from the keyboard.
                AdvancedOption();
                Keyboard.Focus(ColorEdit1);
            }
        }

        /// <summary>
        /// Occurs when pick the color from theme list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void pickerPalette_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter on a palette item applies that item's color: it is first passed to the label
            // editor when one applies, then it becomes SelectedColor and the popup closes.
            if (e.Key == Key.Return)
            {
                // Walks up the visual tree; the result is null when this picker is not inside a
                // LabelEditWindow, and then the forwarding below is skipped.
                var labeleditwindow = ResizingAdorner.FindParent<LabelEditWindow>(this);
                // Kept so SelectionChanged can report the color that was replaced.
                SolidColorBrush previousColor = this.SelectedColor;
                DependencyPropertyChangedEventArgs eArgs = default(DependencyPropertyChangedEventArgs);

                // Forwarding to the label editor happens only while the designer's selected
                // control is a DashboardLabel.
                if ((Application.Current.MainWindow as MainWindow).DashboardDesigner != null && (Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl != null && (Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl is DashboardLabel)
                {
                    // The focused ColorGroupItem, the source of the key event, is the chosen
                    // palette entry.
                    var ColorSelector = e.OriginalSource as ColorGroupItem;
                    if (ColorSelector != null)
                    {
                        if (ColorSelector.Color != null)
                        {
                            string val = ColorSelector.Color.ToString();
                            if (labeleditwindow != null)
                            {
                                // The picker's Name decides which label color is changed; any
                                // other name forwards nothing.
                                if (this.Name.ToString() == "ForeGroundColorPicker")
                                {
                                    labeleditwindow.ChangeFontForegroundColor(val);
                                }
                                else if (this.Name.ToString() == "BackGroundColorPicker")
                                {
                                    labeleditwindow.ChangeFontBackgroundColor(val);
                                }
                                else if (this.Name.ToString() == "HighlightColorPicker")
                                {
                                    labeleditwindow.ChangeHighlightColor(val);
                                }
                            }
                        }
                    }
                }
                
                this.SelectedColor = previousColor;
                var ColorPicker = e.OriginalSource as ColorGroupItem;
                if (ColorPicker != null)
                {
                    if (ColorPicker.Color != null)
                    {
                        // The palette color is turned into a new SolidColorBrush through its
                        // "#AARRGGBB" text; if the item has no color, SelectedColor stays as it
                        // was.
                        this.SelectedColor = (SolidColorBrush)new BrushConverter().ConvertFromString(ColorPicker.Color.ToString());
                    }
                }

                this.colorPickerBorder.Background = this.SelectedColor;
                // Raised only when there are subscribers; each list holds a single brush string,
                // and the palette item is passed as the source.
                if (SelectionChanged != null)
                {
                    this.SelectionChanged(this, new SelectionChangedEventArgsColorPicker(new List<string> { this.SelectedColor.ToString() }, new List<string> { previousColor.ToString() }, ColorPicker));
                }
                if (colorpicker.IsOpen)
                {
                    colorpicker.IsOpen = false;
                }
            }
            else if (e.Key == Key.Tab)
            {
                // Tab moves focus from the palette to the advanced settings element.
                Keyboard.Focus(advancedSettings);
            }
        }

        /// <summary>
        /// Occurs when color picker is Ok
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ColorPicker_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the popup in palette view to the right of the control and focuses the
            // palette, as Button_Click does with the mouse.
            if (e.Key == Key.Return)
            {
                this.colorpicker.IsOpen = true;
                colorpicker.Placement = PlacementMode.Right;
                this.paletteGrid.Visibility = Visibility.Collapsed;
                this.ColorEdit1.Visibility = Visibility.Collapsed;
                this.pickerPalette.Visibility = Visibility.Visible;
                this.advancebtn.Visibility = Visibility.Visible;
                Keyboard.Focus(this.pickerPalette);
            }
        }

        #region Properties

        /// <summary>
        /// Gets the evenLog, for the  ColorChangedLog Collection
        /// </summary>
        public ObservableCollection<string> EventLog
        {
            get
            {
                return eventlog;
            }
        }

        /// <summary>
        /// Gets the command to ColorChanged commands
        /// </summary>
        public ICommand ColorChanged
        {
            get
            {
                return colorChangedLogCommand;
            }
        }

        /// <summary>
        /// Appends "Color Changed:" followed by the parameter's text to EventLog.
        /// </summary>
        public void PropertyChangedHandler(object parameter)
        {
            EventLog.Add("Color Changed:" + parameter.ToString());
        }

        /// <summary>
        /// Gets/Sets the SelectedStringColorProperty.
        /// </summary>
        /// <value>The color of the SelectedStringColor.</value>
        public string SelectedStringColor
        {
            get
            {
                return (string)GetValue(SelectedStringColorProperty);
            }

            set
            {
                SetValue(SelectedStringColorProperty, value);
            }
        }

        /// <summary>
        /// Gets/Sets the SelectedColorProperty.
        /// </summary>
        /// <value>The color of the SelectedColor.</value>
        public SolidColorBrush SelectedColor
        {
            get
            {
                return (SolidColorBrush)GetValue(SelectedColorProperty);
            }

            set
            {
                SetValue(SelectedColorProperty, value);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        ///   Gets the SelectedColor as string.
        /// </summary>
        /// <returns>The SelectedColor as the string.</returns>
        public override string ToString()
        {
            // Returns the brush text with alpha, e.g. "#FF77A7FB" for the default color.
            return this.SelectedColor.ToString();
        }

        /// <summary>
        /// Occurs when going with the pointer down in border button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens the popup in palette view: the palette and its advanced button are shown, and
            // the edit grid and ColorEdit1 are hidden.
            this.colorpicker.IsOpen = true;
            colorpicker.Placement = PlacementMode.Right;
            this.paletteGrid.Visibility = Visibility.Collapsed;
            this.ColorEdit1.Visibility = Visibility.Collapsed;
            this.pickerPalette.Visibility = Visibility.Visible;
            this.advancebtn.Visibility = Visibility.Visible;
        }

        private void advancebtn_Click_1(object sender, RoutedEventArgs e)
        {
            AdvancedOption();
        }
        /// <summary>
        /// Shows the edit view without changing whether the popup is open.
        /// </summary>
        private void AdvancedOption()
        {
            this.paletteGrid.Visibility = Visibility.Visible;
            this.ColorEdit1.Visibility = Visibility.Visible;
            this.pickerPalette.Visibility = Visibility.Collapsed;
            this.advancebtn.Visibility = Visibility.Collapsed;
        }

        private void palettebutton_Click_1(object sender, RoutedEventArgs e)
        {
            PalatteSettings();
        }
        /// <summary>
        /// Shows the palette view and opens the popup if it is closed.
        /// </summary>
        private void PalatteSettings()
        {
            this.paletteGrid.Visibility = Visibility.Collapsed;
            this.ColorEdit1.Visibility = Visibility.Collapsed;
            this.pickerPalette.Visibility = Visibility.Visible;
            this.advancebtn.Visibility = Visibility.Visible;
            if (!colorpicker.IsOpen)
            {
            colorpicker.IsOpen = true;
        }
        }

        /// <summary>
        /// Occurs when changing the color in color picker
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        private void ColorPickerPalette_ColorChanged_1(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Here the label editor receives the palette's raw change arguments, not a color
            // string, before SelectedColor is updated.
            var labeleditwindow = ResizingAdorner.FindParent<LabelEditWindow>(this);
            if ((Application.Current.MainWindow as MainWindow).DashboardDesigner != null && (Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl != null && (Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl is DashboardLabel)
            {
                if (labeleditwindow != null)
                {
                    if (this.Name.ToString() == "ForeGroundColorPicker")
                    {
                        labeleditwindow.ForegroundColorPickerColorChanged(e);
                    }
                    else if (this.Name.ToString() == "BackGroundColorPicker")
                    {
                        labeleditwindow.BackgroundColorPickerColorChanged(e);
                    }
                    else if (this.Name.ToString() == "HighlightColorPicker")
                    {
                        labeleditwindow.HighlightColorPickerColorChanged(e);
                    }
                }
            }
            SolidColorBrush previousColor = this.SelectedColor;
            // When d is not a ColorPickerPalette or has no selected item, SelectedColor is left
            // unchanged but SelectionChanged is still raised.
            var colorPicker = d as ColorPickerPalette;
            if (colorPicker != null)
            {
                if (colorPicker.SelectedItem != null)
                {
                    this.SelectedColor = (SolidColorBrush)new BrushConverter().ConvertFromString(colorPicker.SelectedItem.Color.ToString());
                }
            }

            this.colorPickerBorder.Background = this.SelectedColor;
            if (SelectionChanged != null)
            {
                this.SelectionChanged(this, new SelectionChangedEventArgsColorPicker(new List<string> { this.SelectedColor.ToString() }, new List<string> { previousColor.ToString() }, colorPicker));
            }

            // The popup closes after a palette pick; ColorEdit1_ColorChanged does not close it, so
            // the color can keep being edited.
            if (this.colorpicker.IsOpen)
            {
                this.colorpicker.IsOpen = false;
            }
        }

        /// <summary>
        /// Occurs when changing the color in color edit
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        private void ColorEdit1_ColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
         {
            // Follows the same path as the palette handler, but the new color goes through the hex
            // text box.
            var labeleditwindow = ResizingAdorner.FindParent<LabelEditWindow>(this);
            if ((Application.Current.MainWindow as MainWindow).DashboardDesigner != null && (Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl != null && (Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl is DashboardLabel)
            {
                if (labeleditwindow != null)
            {
                    if (this.Name.ToString() == "ForeGroundColorPicker")
                    {
                        labeleditwindow.ForegroundColorPickerColorChanged(e);
                    }
                    else if (this.Name.ToString() == "BackGroundColorPicker")
                    {
                        labeleditwindow.BackgroundColorPickerColorChanged(e);
                    }
                    else if (this.Name.ToString() == "HighlightColorPicker")
                    {
                        labeleditwindow.HighlightColorPickerColorChanged(e);
                    }
                }
            }
            SolidColorBrush previousColor = this.SelectedColor;
            var colorEdit = d as ColorEdit;
            if (colorEdit != null)
            {
                // The text box takes the edit control's color text first, and SelectedColor is
                // then parsed from that text.
                this.picker_btn.Text = colorEdit.Color.ToString();
            }

            // If d is not a ColorEdit, whatever text is already in the box is parsed instead.
            this.SelectedColor = (SolidColorBrush)new BrushConverter().ConvertFromString(this.picker_btn.Text);
            this.colorPickerBorder.Background = this.SelectedColor;
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, new SelectionChangedEventArgsColorPicker(new List<string> { this.SelectedColor.ToString() }, new List<string> { previousColor.ToString() }, colorEdit));
            }
        }

        /// <summary>
        /// On close, the swatch and text box are reset from SelectedColor, so typed text that was
        /// never applied is replaced.
        /// </summary>
        private void ColorPicker_PopupClosed(object sender, EventArgs e)
        {
            this.ColorPickerSelectedColor();
        }

        public void ColorPickerSelectedColor()
        {
            // Guard so a null SelectedColor leaves the swatch and text unchanged.
            if (this.SelectedColor != null)
            {
                this.colorPickerBorder.Background = this.SelectedColor;
                this.picker_btn.Text = this.colorPickerBorder.Background.ToString();
            }
        }


        /// <summary>
        /// The below tab to enter the hex value in textbox then apply the changes to the control.
        /// </summary>
        /// <param name="sender">sender value</param>
        /// <param name="e">key value</param>
        private void hexValueEnterKey_Pressed(object sender, KeyEventArgs e)
        {
            // Enter in the hex box applies the typed value, but only when it is nine characters
            // long, the length of "#AARRGGBB".
            if (e.Key == Key.Return)
        {
                var labeleditwindow = ResizingAdorner.FindParent<LabelEditWindow>(this);
                if (picker_btn.Text.Length == 9)
                {
                    // GetColor reads the text from the sender text box, while the length test
                    // above reads picker_btn.
                    GetColor(sender);
                    if (labeleditwindow != null)
                    {
                        if (this.Name == "ForeGroundColorPicker")
                    {
                            // The label editor receives the color's "#AARRGGBB" text; after an
                            // invalid entry this is the unchanged previous color.
                            labeleditwindow.ChangeFontForegroundColor(this.SelectedColor.Color.ToString());
                    }
                        else if (this.Name == "BackGroundColorPicker")
                    {
                            labeleditwindow.ChangeFontBackgroundColor(this.SelectedColor.Color.ToString());
                    }
                        else if (this.Name == "HighlightColorPicker")
                    {
                            labeleditwindow.ChangeHighlightColor(this.SelectedColor.Color.ToString());
                    }
                }
                    if (colorpicker.IsOpen)
                    {
                        colorpicker.IsOpen = false;
                    }
                }
            }
        }

        /// <summary>
        /// The below code to check the edited text and copy to hex textbox.
        /// </summary>
        /// <param name="sender">sender value or control</param>
        /// <param name="e">key value</param>
        private void hexValue_LostFocus(object sender, RoutedEventArgs e)
        {
            // On leaving the box, only nine-character text is applied; shorter or longer text
            // stays in the box and is not converted.
            if ((sender as TextBox).Text.Length == 9)
        {
            GetColor(sender);
        }
        }

        /// <summary>
        /// To check whether the entered text in texbox is a valid hex color code or not.
        /// </summary>
        /// <param name="text">passed the hex value</param>
        /// <returns>Returns boolean type</returns>
        private static bool IsHex(string text)
        {
            // Requires a leading '#', exactly nine characters, and hex digits in either case. For
            // example "#FF77A7FB" passes and "#FF77A7FG" fails. The non-short-circuit & evaluates
            // all three tests.
            return text.StartsWith("#", StringComparison.Ordinal) & (text.Length == 9) & text.Substring(1).All(c => "ABCDEF0123456789".IndexOf(char.ToUpper(c, System.Globalization.CultureInfo.InvariantCulture)) != -1);
        }

        /// <summary>
        /// Fetch the hex value to this.SelectedColor and assigned to the color edit control.
        /// </summary>
        /// <param name="sender">sender value or control</param>
        private void GetColor(object sender)
        {
            // Kept as the fallback when the typed text is not valid hex.
            SolidColorBrush previousColor = this.SelectedColor;
            picker_btn.Text = (sender as TextBox).Text.ToString();
            // Spaces are removed before validation. For example "#ff 77a7f" passes the
            // nine-character length test, becomes "#FF77A7F" (eight characters) and is rejected,
            // so the previous color stays.
            string hex = picker_btn.Text.Replace(" ", string.Empty).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            this.SelectedColor = IsHex(hex) ? (SolidColorBrush)new BrushConverter().ConvertFromString(hex) : previousColor;
            // Keeps the advanced edit control showing the same color as SelectedColor.
            this.ColorEdit1.Brush = (SolidColorBrush)new BrushConverter().ConvertFromString(this.SelectedColor.ToString());
        }

        /// <summary>
        /// Occurs when the selected color changes.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
        public event SelectionChangedEventHandlers SelectionChanged;

        #endregion // Methods
    }

    /// <summary>
    /// Event data for SelectionChanged: the new and previous colors as strings, plus the control
    /// that produced the change.
    /// </summary>
    public class SelectionChangedEventArgsColorPicker : EventArgs
    {
        /// <summary>
        /// Holds the new color's brush text, e.g. "#FF77A7FB".
        /// </summary>
        public IList<string> AddedItems { get; set; }

        /// <summary>
        /// Holds the replaced color's brush text.
        /// </summary>
        public IList<string> RemovedItems { get; set; }

        /// <summary>
        /// The ColorGroupItem, ColorPickerPalette or ColorEdit behind the change; it may be null
        /// when the cast in the raising handler fails.
        /// </summary>
        public object Source { get; set; }

        public SelectionChangedEventArgsColorPicker(IList<string> addeditems, IList<string> removeitems, object source)
        {
            this.AddedItems = addeditems;
            this.RemovedItems = removeitems;
            this.Source = source;
        }
    }
}
