using DashboardApplication.Helpers;
using DashboardApplication.ViewModel;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace DashboardApplication.DashboardControls.PropertyWindow.ViewModel
{
    /// <summary>
    /// View model for the label editing dialog. Formatting flags and colours are dependency
    /// properties so the window can bind them both ways, while the plain fields raise change
    /// notifications through OnPropertyChanged.
    /// </summary>
    public class EditLabelViewModel : ViewModelBase
    {
        /// <summary>
        /// BackgroundColor dependency property.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty.Register("BackgroundColor", typeof(string), typeof(EditLabelViewModel), new PropertyMetadata("#00FFFFFF"));

        /// <summary>
        /// ForegroundColor dependency property.
        /// </summary>
        public static readonly DependencyProperty ForegroundColorProperty = DependencyProperty.Register("ForegroundColor", typeof(string), typeof(EditLabelViewModel), new PropertyMetadata("#FF0D0000"));

        /// <summary>
        /// HighlightColor dependency property.
        /// </summary>
        public static readonly DependencyProperty HighlightColorProperty = DependencyProperty.Register("HighlightColor", typeof(string), typeof(EditLabelViewModel), new PropertyMetadata("#FFFFFFFF"));

        /// <summary>
        /// IsBold dependency property.
        /// </summary>
        public static readonly DependencyProperty IsBoldProperty = DependencyProperty.Register("IsBold", typeof(bool), typeof(EditLabelViewModel), new PropertyMetadata(false));

        /// <summary>
        /// IsItalic dependency property.
        /// </summary>
        public static readonly DependencyProperty IsItalicProperty = DependencyProperty.Register("IsItalic", typeof(bool), typeof(EditLabelViewModel), new PropertyMetadata(false));

        /// <summary>
        /// IsUnderscore dependency property.
        /// </summary>
        public static readonly DependencyProperty IsUnderscoreProperty = DependencyProperty.Register("IsUnderscore", typeof(bool), typeof(EditLabelViewModel), new PropertyMetadata(false));

        /// <summary>
        /// TextAlignment dependency property.
        /// </summary>
        public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(EditLabelViewModel),
            new PropertyMetadata(TextAlignment.Left));

        /// <summary>
        /// TextFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty TextFontSizeProperty = DependencyProperty.Register("TextFontSize", typeof(double), typeof(EditLabelViewModel), new PropertyMetadata(12d));

        /// <summary>
        /// VerticalTextAlignment dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalTextAlignmentProperty = DependencyProperty.Register("VerticalTextAlignment", typeof(VerticalAlignment), typeof(EditLabelViewModel), new PropertyMetadata(VerticalAlignment.Top));

        /// <summary>
        /// Implements the field of EnableHyperlink
        /// </summary>
        private bool _enableHyperLink;

        /// <summary>
        /// Implements the field of IsClose
        /// </summary>
        private bool _isClose;

        /// <summary>
        /// Implements the field of IsHyperlinkSelected
        /// </summary>
        private bool _isHyperlinkSelected;

        /// <summary>
        /// Implements the field of SelectedFont
        /// </summary>
        private string _selectedFont;

        /// <summary>
        /// Implements the field of Selection
        /// </summary>
        private TextSelection _selection;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditLabelViewModel"/> class
        /// </summary>
        public EditLabelViewModel()
        {
            // The button's command parameter names which button was pressed, and On_ButtonClick
            // uses it to tell OK from cancel.
            this.ButtonCommand = new RelayCommand(this.On_ButtonClick);
            this.FontFamilies = new List<string>() { "Arial",
                "Arial Black",
                "Arial Narrow",
                "Calibri",
                "Candara",
                "Century Gothic",
                "Helvetica",
                "Impact",
                "Segoe UI",
                "Tahoma",
                "Trebuchet MS",
                "Verdana",
                "Bodoni MT",
                "Book Antiqua",
                "Calisto MT",
                "Cambria",
                "Didot",
                "Garamond",
                "Georgia",
                "Goudy Old Style",
                "Lucida Bright",
                "Perpetua",
                "Roboto",
                "Rockwell",
                "Times New Roman",
                "Consolas",
                "Courier New",
                "Lucida Console",
                "Lucida Sans Typewriter",
                "Andale Mono",
                "Copperplate",
                "Papyrus",
                "Brush Script MT"
            };
            // The list is sorted in place once here, so it shows alphabetically no matter what
            // order the entries are written in.
            this.FontFamilies.Sort();
            // Sets the initial font choice. Setting Selection later overwrites it with the
            // selection's font, or with an empty string when the selection has mixed fonts.
            this.SelectedFont = "Roboto";
        }

        /// <summary>
        /// Gets or sets the BackgroundColor value
        /// </summary>
        public string BackgroundColor
        {
            get
            {
                return (string)GetValue(BackgroundColorProperty);
            }

            set
            {
                SetValue(BackgroundColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the ButtonCommand value
        /// </summary>
        public RelayCommand ButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the DisableEvents value
        /// </summary>
        public bool DisableEvents { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the DisableSelectionPropertySet value
        /// </summary>
        public bool DisableSelectionPropertySet { get; set; }

        /// <summary>
        /// Gets or sets the EnableHyperlink value
        /// </summary>
        public bool EnableHyperlink
        {
            get
            {
                return this._enableHyperLink;
            }

            set
            {
                this._enableHyperLink = value;
                this.OnPropertyChanged("EnableHyperlink");
            }
        }

        /// <summary>
        /// Gets or sets the FontFamilies value
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> FontFamilies { get; private set; }

        /// <summary>
        /// Gets or sets the ForegroundColor value
        /// </summary>
        public string ForegroundColor
        {
            get
            {
                return (string)GetValue(ForegroundColorProperty);
            }

            set
            {
                SetValue(ForegroundColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the HighlightColor value
        /// </summary>
        public string HighlightColor
        {
            get
            {
                return (string)GetValue(HighlightColorProperty);
            }

            set
            {
                SetValue(HighlightColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the IsBold value
        /// </summary>
        public bool IsBold
        {
            get
            {
                return (bool)GetValue(IsBoldProperty);
            }

            set
            {
                SetValue(IsBoldProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the IsClose value
        /// </summary>
        public bool IsClose
        {
            get
            {
                return this._isClose;
            }

            set
            {
                this._isClose = value;
                this.OnPropertyChanged("IsClose");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the IsHyperlinkSelected value
        /// </summary>
        public bool IsHyperlinkSelected
        {
            get
            {
                return this._isHyperlinkSelected;
            }

            set
            {
                this._isHyperlinkSelected = value;
                this.OnPropertyChanged("IsHyperlinkSelected");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the IsItalic value
        /// </summary>
        public bool IsItalic
        {
            get
            {
                return (bool)GetValue(IsItalicProperty);
            }

            set
            {
                SetValue(IsItalicProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the IsSave value
        /// </summary>
        public bool IsSave { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the IsUnderscore value
        /// </summary>
        public bool IsUnderscore
        {
            get
            {
                return (bool)GetValue(IsUnderscoreProperty);
            }

            set
            {
                SetValue(IsUnderscoreProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedFont value
        /// </summary>
        public string SelectedFont
        {
            get
            {
                return this._selectedFont;
            }

            set
            {
                this._selectedFont = value;
                this.OnPropertyChanged("SelectedFont");
            }
        }

        /// <summary>
        /// Gets or sets the Selection value
        /// </summary>
        public TextSelection Selection
        {
            get
            {
                return this._selection;
            }

            // A new selection normally pulls its formatting into the toolbar state. Setting
            // DisableSelectionPropertySet to true keeps the current toolbar values, so they can be
            // applied instead of being overwritten.
            set
            {
                this._selection = value;
                if (!this.DisableSelectionPropertySet)
                {
                    this.SetSelectedItemProps();
                }
            }
        }

        /// <summary>
        /// Gets or sets the TextAlignment value
        /// </summary>
        public TextAlignment TextAlignment
        {
            get
            {
                return (TextAlignment)GetValue(TextAlignmentProperty);
            }

            set
            {
                SetValue(TextAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the TextFontSize value
        /// </summary>
        public double TextFontSize
        {
            get
            {
                return (double)GetValue(TextFontSizeProperty);
            }

            set
            {
                SetValue(TextFontSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the VerticalTextAlignment value
        /// </summary>
        public VerticalAlignment VerticalTextAlignment
        {
            get
            {
                return (VerticalAlignment)GetValue(VerticalTextAlignmentProperty);
            }

            set
            {
                SetValue(VerticalTextAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Button SaveCommand Method
        /// </summary>
        /// <param name="sender">contains actual values</param>
        private void On_ButtonClick(object sender)
        {
            // IsSave is true only when the parameter is exactly "OkButton". Any other string
            // counts as cancel. A parameter that is not a string makes the cast throw.
            this.IsSave = (string)sender == "OkButton";
            // Raises a change notification on IsClose, which the view can use as a signal to close
            // the window.
            this.IsClose = true;
        }

        /// <summary>
        /// Sets the properties of selected item
        /// </summary>
        private void SetSelectedItemProps()
        {
            if (this.Selection == null)
            {
                return;
            }

            // Hyperlink commands need some selected text, so an empty selection disables them.
            this.EnableHyperlink = !this.Selection.IsEmpty;
            object alignment = this.Selection.GetPropertyValue(Block.TextAlignmentProperty);
            if (alignment != DependencyProperty.UnsetValue)
            {
                this.TextAlignment = (TextAlignment)alignment;
            }

            object fontfamilyValue = this.Selection.GetPropertyValue(TextElement.FontFamilyProperty);
            // Unlike the other properties, a mixed font clears the font box instead of keeping the
            // old font.
            this.SelectedFont = fontfamilyValue != DependencyProperty.UnsetValue ? fontfamilyValue.ToString() : string.Empty;
            object fontweight = this.Selection.GetPropertyValue(TextElement.FontWeightProperty);
            if (fontweight != DependencyProperty.UnsetValue)
            {
                this.IsBold = (FontWeight)fontweight == FontWeights.Bold;
            }

            object fontstyle = this.Selection.GetPropertyValue(TextElement.FontStyleProperty);
            if (fontstyle != DependencyProperty.UnsetValue)
            {
                this.IsItalic = (FontStyle)fontstyle == FontStyles.Italic;
            }

            object decoration = this.Selection.GetPropertyValue(Inline.TextDecorationsProperty);
            if (decoration != DependencyProperty.UnsetValue)
            {
                // This is a reference comparison with the shared Underline collection, so a
                // decoration collection built separately does not count as underlined, even when
                // its contents are the same.
                this.IsUnderscore = (TextDecorationCollection)decoration == TextDecorations.Underline;
            }

            // The foreground value is read here but applied only after the font size.
            object foreground = this.Selection.GetPropertyValue(TextElement.ForegroundProperty);
            object fontsize = this.Selection.GetPropertyValue(TextElement.FontSizeProperty);
            if (fontsize != DependencyProperty.UnsetValue)
            {
                this.TextFontSize = (double)fontsize;
            }

            if (foreground != null && foreground != DependencyProperty.UnsetValue)
            {
                this.ForegroundColor = foreground.ToString();
            }

            object background = this.Selection.GetPropertyValue(TextElement.BackgroundProperty);
            if (background != null && background != DependencyProperty.UnsetValue)
            {
                this.BackgroundColor = background.ToString();
            }
        }
    }
}
