// Stand-in for the maker's shared WPF controls (ChromelessWindow, UpDown, DoubleTextBox, DateTimeEdit,
// ColorEdit, ColorPickerPalette, ColorGroupItem), which cannot be had. Controls are renderers, so these are plain
// stand-ins on the WPF base classes, written from the designer's calls: the editors keep their value
// and text in step, and raise their change events as PropertyChangedCallback handlers.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.Windows.Shared")]

namespace Syncfusion.Windows.Shared
{
    /// <summary>A window (the maker's draws its own frame; this one keeps the system frame).</summary>
    public class ChromelessWindow : Window
    {
    }

    /// <summary>A numeric box that steps its value with the Up and Down keys.</summary>
    public class UpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double?), typeof(UpDown), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double), typeof(UpDown), new PropertyMetadata(double.MinValue));

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double), typeof(UpDown), new PropertyMetadata(double.MaxValue));

        public static readonly DependencyProperty NumberDecimalDigitsProperty =
            DependencyProperty.Register("NumberDecimalDigits", typeof(int), typeof(UpDown), new PropertyMetadata(0, (d, e) => ((UpDown)d).ShowValue()));

        private bool updating;

        public UpDown()
        {
            this.ShowValue();
            this.TextChanged += (sender, args) => this.ReadText();
        }

        public event PropertyChangedCallback ValueChanged;

        public double? Value
        {
            get { return (double?)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        public double MinValue
        {
            get { return (double)this.GetValue(MinValueProperty); }
            set { this.SetValue(MinValueProperty, value); }
        }

        public double MaxValue
        {
            get { return (double)this.GetValue(MaxValueProperty); }
            set { this.SetValue(MaxValueProperty, value); }
        }

        public int NumberDecimalDigits
        {
            get { return (int)this.GetValue(NumberDecimalDigitsProperty); }
            set { this.SetValue(NumberDecimalDigitsProperty, value); }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                // Each Up or Down key press moves Value by exactly 1 (an empty box counts as 0),
                // because this stub has no step setting; the library's UpDown steps by its Step
                // property instead.
                this.Value = (this.Value ?? 0) + (e.Key == Key.Up ? 1 : -1);
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            UpDown upDown = (UpDown)d;
            double? number = (double?)value;
            return number.HasValue ? Math.Max(upDown.MinValue, Math.Min(upDown.MaxValue, number.Value)) : number;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpDown upDown = (UpDown)d;
            upDown.ShowValue();
            if (upDown.ValueChanged != null)
            {
                upDown.ValueChanged(d, e);
            }
        }

        private void ShowValue()
        {
            if (!this.updating)
            {
                this.updating = true;
                this.Text = this.Value.HasValue ? this.Value.Value.ToString("F" + this.NumberDecimalDigits, CultureInfo.CurrentCulture) : string.Empty;
                this.updating = false;
            }
        }

        private void ReadText()
        {
            double number;
            if (!this.updating && double.TryParse(this.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
            {
                this.updating = true;
                this.Value = number;
                this.updating = false;
            }
        }
    }

    /// <summary>A box for a double value.</summary>
    public class DoubleTextBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double?), typeof(DoubleTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        private bool updating;

        public DoubleTextBox()
        {
            this.TextChanged += (sender, args) =>
            {
                if (this.updating)
                {
                    return;
                }

                double number;
                this.updating = true;
                this.Value = double.TryParse(this.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number) ? number : (double?)null;
                this.updating = false;
            };
        }

        public event PropertyChangedCallback ValueChanged;

        public double? Value
        {
            get { return (double?)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DoubleTextBox box = (DoubleTextBox)d;
            if (!box.updating)
            {
                box.updating = true;
                box.Text = box.Value.HasValue ? box.Value.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
                box.updating = false;
            }

            if (box.ValueChanged != null)
            {
                box.ValueChanged(d, e);
            }
        }
    }

    /// <summary>How a DateTimeEdit shows its date.</summary>
    public enum DateTimePattern
    {
        ShortDate,
        LongDate,
        ShortTime,
        LongTime,
        FullDateTime,
        CustomPattern
    }

    /// <summary>A box for a date and time, shown with its pattern.</summary>
    public class DateTimeEdit : TextBox
    {
        public static readonly DependencyProperty DateTimeProperty =
            DependencyProperty.Register("DateTime", typeof(DateTime?), typeof(DateTimeEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DateTimeEdit)d).ShowDate(), CoerceDateTime));

        public static readonly DependencyProperty MinDateTimeProperty =
            DependencyProperty.Register("MinDateTime", typeof(DateTime), typeof(DateTimeEdit), new PropertyMetadata(System.DateTime.MinValue, (d, e) => d.CoerceValue(DateTimeProperty)));

        public static readonly DependencyProperty MaxDateTimeProperty =
            DependencyProperty.Register("MaxDateTime", typeof(DateTime), typeof(DateTimeEdit), new PropertyMetadata(System.DateTime.MaxValue, (d, e) => d.CoerceValue(DateTimeProperty)));

        public static readonly DependencyProperty PatternProperty =
            DependencyProperty.Register("Pattern", typeof(DateTimePattern), typeof(DateTimeEdit), new PropertyMetadata(DateTimePattern.ShortDate, (d, e) => ((DateTimeEdit)d).ShowDate()));

        public static readonly DependencyProperty CustomPatternProperty =
            DependencyProperty.Register("CustomPattern", typeof(string), typeof(DateTimeEdit), new PropertyMetadata(null, (d, e) => ((DateTimeEdit)d).ShowDate()));

        private bool updating;

        public DateTimeEdit()
        {
            // Typed text is read only when focus leaves, and text that does not parse is
            // overwritten with the last date held; the library's DateTimeEdit instead edits the
            // shown date part by part as keys are pressed.
            this.LostFocus += (sender, args) =>
            {
                DateTime date;
                if (System.DateTime.TryParse(this.Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                {
                    this.DateTime = date;
                }

                this.ShowDate();
            };
        }

        public DateTime? DateTime
        {
            get { return (DateTime?)this.GetValue(DateTimeProperty); }
            set { this.SetValue(DateTimeProperty, value); }
        }

        public DateTime MinDateTime
        {
            get { return (DateTime)this.GetValue(MinDateTimeProperty); }
            set { this.SetValue(MinDateTimeProperty, value); }
        }

        public DateTime MaxDateTime
        {
            get { return (DateTime)this.GetValue(MaxDateTimeProperty); }
            set { this.SetValue(MaxDateTimeProperty, value); }
        }

        public DateTimePattern Pattern
        {
            get { return (DateTimePattern)this.GetValue(PatternProperty); }
            set { this.SetValue(PatternProperty, value); }
        }

        public string CustomPattern
        {
            get { return (string)this.GetValue(CustomPatternProperty); }
            set { this.SetValue(CustomPatternProperty, value); }
        }

        private static object CoerceDateTime(DependencyObject d, object value)
        {
            DateTimeEdit edit = (DateTimeEdit)d;
            DateTime? date = (DateTime?)value;
            if (!date.HasValue)
            {
                return date;
            }

            return date.Value < edit.MinDateTime ? edit.MinDateTime : date.Value > edit.MaxDateTime ? edit.MaxDateTime : date.Value;
        }

        private void ShowDate()
        {
            if (this.updating)
            {
                return;
            }

            string format;
            switch (this.Pattern)
            {
                case DateTimePattern.LongDate:
                    format = "D";
                    break;
                case DateTimePattern.ShortTime:
                    format = "t";
                    break;
                case DateTimePattern.LongTime:
                    format = "T";
                    break;
                case DateTimePattern.FullDateTime:
                    format = "F";
                    break;
                case DateTimePattern.CustomPattern:
                    format = string.IsNullOrEmpty(this.CustomPattern) ? "d" : this.CustomPattern;
                    break;
                default:
                    format = "d";
                    break;
            }

            this.updating = true;
            this.Text = this.DateTime.HasValue ? this.DateTime.Value.ToString(format, CultureInfo.CurrentCulture) : string.Empty;
            this.updating = false;
        }
    }

    /// <summary>A colour offered by a palette.</summary>
    public class ColorItem
    {
        public ColorItem(Color color)
        {
            this.Color = color;
        }

        public Color Color { get; private set; }
    }

    /// <summary>A colour swatch of a palette; key and mouse events on a swatch come from it.</summary>
    public class ColorGroupItem : Control
    {
        /// <summary>
        /// This stub has no template, so the swatch draws nothing and Color is only stored, while
        /// the library's swatch shows its colour.
        /// </summary>
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Brush), typeof(ColorGroupItem), new PropertyMetadata(null));

        public Brush Color
        {
            get { return (Brush)this.GetValue(ColorProperty); }
            set { this.SetValue(ColorProperty, value); }
        }
    }

    /// <summary>A colour editor: its Color and Brush stay in step.</summary>
    public class ColorEdit : Control
    {
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Color), typeof(ColorEdit), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnColorChanged));

        public static readonly DependencyProperty BrushProperty =
            DependencyProperty.Register("Brush", typeof(Brush), typeof(ColorEdit), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBrushChanged));

        public event PropertyChangedCallback ColorChanged;

        public Color Color
        {
            get { return (Color)this.GetValue(ColorProperty); }
            set { this.SetValue(ColorProperty, value); }
        }

        public Brush Brush
        {
            get { return (Brush)this.GetValue(BrushProperty); }
            set { this.SetValue(BrushProperty, value); }
        }

        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorEdit edit = (ColorEdit)d;
            SolidColorBrush brush = edit.Brush as SolidColorBrush;
            if (brush == null || brush.Color != edit.Color)
            {
                edit.Brush = new SolidColorBrush(edit.Color);
            }

            if (edit.ColorChanged != null)
            {
                edit.ColorChanged(d, e);
            }
        }

        private static void OnBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorEdit edit = (ColorEdit)d;
            SolidColorBrush brush = e.NewValue as SolidColorBrush;
            if (brush != null)
            {
                edit.Color = brush.Color;
            }
        }
    }

    /// <summary>A colour palette: choosing a Color makes it the SelectedItem.</summary>
    public class ColorPickerPalette : Control
    {
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Color), typeof(ColorPickerPalette), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnColorChanged));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(ColorItem), typeof(ColorPickerPalette), new PropertyMetadata(null));

        public event PropertyChangedCallback ColorChanged;

        public Color Color
        {
            get { return (Color)this.GetValue(ColorProperty); }
            set { this.SetValue(ColorProperty, value); }
        }

        public ColorItem SelectedItem
        {
            get { return (ColorItem)this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorPickerPalette palette = (ColorPickerPalette)d;
            palette.SelectedItem = new ColorItem(palette.Color);
            if (palette.ColorChanged != null)
            {
                palette.ColorChanged(d, e);
            }
        }
    }
}
