namespace DashboardConnectionSwitcher.CustomControls
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Represents the Control that will be shared between Custom windw and Custom user control.
    /// </summary>
    public class CustomUserControl : Control
    {
        /// <summary>
        /// Identifies the Title dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(CustomUserControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the Content dependency property.
        /// </summary>
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(CustomUserControl), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the ShowFooter dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowFooterProperty = DependencyProperty.Register("ShowFooter", typeof(bool), typeof(CustomUserControl), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the FooterContent dependency property.
        /// </summary>
        public static readonly DependencyProperty FooterContentProperty = DependencyProperty.Register("FooterContent", typeof(object), typeof(CustomUserControl), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the ShowHeader dependency property.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1115:ParameterMustFollowComma", Justification = "Reviewed.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1116:SplitParametersMustStartOnLineAfterDeclaration", Justification = "Reviewed.")]
        [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1500:CurlyBracketsForMultiLineStatementsMustNotShareLine", Justification = "Reviewed.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1117:ParametersMustBeOnSameLineOrSeparateLines", Justification = "Reviewed.")]
        public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register(
        "ShowHeader",
        typeof(bool),
        typeof(CustomUserControl),
        new PropertyMetadata(
            false, (obj, args) =>
            {
                // The callback can run before the template is applied, when HeaderRow is still
                // null; OnApplyTemplate then sets the height from the current value.
                var control = obj as CustomUserControl;
                if (control != null && control.HeaderRow != null)
                {
                    // Header shown is a fixed 35-pixel row; hidden collapses it to 0 so the
                    // content takes the space.
                    control.HeaderRow.Height = (bool)args.NewValue ? new GridLength(35) : new GridLength(0);
                }
            }));

        /// <summary>
        /// Member that has the ContentControl that holds the footer of custom control
        /// </summary>
        private ContentControl footerContent;

        /// <summary>
        /// Member that holds the content of the custom control
        /// </summary>
        private ContentControl mainContent;

        /// <summary>
        /// Member that holds the title text.
        /// </summary>
        private System.Windows.Controls.TextBlock titleText;

        /// <summary>
        ///  Member that represents the footer row.
        /// </summary>
        private System.Windows.Controls.RowDefinition footerRow;

        /// <summary>
        /// Initializes static members of the <see cref="CustomUserControl"/> class. 
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "This was occurs only in specific line so suppress this message")]                
        static CustomUserControl()
        {
            // Without this override the control would not pick up its default style, so no
            // template parts would exist and the template lookups in OnApplyTemplate would find
            // nothing.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomUserControl), new FrameworkPropertyMetadata(typeof(CustomUserControl)));
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get
            {
                return (string)this.GetValue(TitleProperty);
            }

            set
            {
                this.SetValue(TitleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Content.
        /// </summary>
        public object Content
        {
            get
            {
                return (object)this.GetValue(ContentProperty);
            }

            set
            {
                this.SetValue(ContentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Footer content.
        /// </summary>
        public object FooterContent
        {
            get
            {
                return (object)this.GetValue(FooterContentProperty);
            }

            set
            { 
                this.SetValue(FooterContentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the footer.
        /// </summary>
        public bool ShowFooter
        {
            get
            {
                return (bool)this.GetValue(ShowFooterProperty);
            }

            set
            {
                this.SetValue(ShowFooterProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the header.
        /// </summary>
        public bool ShowHeader
        {
            get
            {
                return (bool)this.GetValue(ShowHeaderProperty);
            }

            set
            {
                this.SetValue(ShowHeaderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Header Row.
        /// </summary>
        internal RowDefinition HeaderRow
        {
            get;
            set;
        }

        /// <summary>
        /// The overridden method which will call for every apply template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Template parts are looked up by name, so renaming a part in the XAML template
            // silently leaves the matching field null.
            this.footerContent = this.GetTemplateChild("Part_Footer") as ContentControl;
            this.footerRow = this.GetTemplateChild("FooterRow") as RowDefinition;
            // Only a hidden footer is handled here; ShowFooter has no change callback, so toggling
            // it after the template is applied has no effect on the row.
            if (!this.ShowFooter)
            {
                // Unlike the other parts, footerRow is used without a null check, so a template
                // lacking "FooterRow" throws here when ShowFooter is false.
                this.footerRow.Height = new GridLength(0);
            }

            if (this.footerContent != null)
            {
                // Bindings are set in code with this control as Source, so the template needs no
                // TemplateBinding for footer, content or title.
                this.footerContent.SetBinding(ContentControl.ContentProperty, new Binding("FooterContent") { Source = this });
            }

            this.mainContent = this.GetTemplateChild("Part_Content") as ContentControl;
            if (this.mainContent != null)
            {
                this.mainContent.SetBinding(ContentControl.ContentProperty, new Binding("Content") { Source = this });
            }

            this.titleText = this.GetTemplateChild("Part_Title") as TextBlock;
            if (this.titleText != null)
            {
                this.titleText.SetBinding(TextBlock.TextProperty, new Binding("Title") { Source = this });
            }

            // HeaderRow is stored on the control so the ShowHeader callback can resize it later.
            this.HeaderRow = this.GetTemplateChild("HeaderRowDef") as RowDefinition;
            if (this.HeaderRow != null)
            {
                // Applies the current ShowHeader value, which may have been set before the
                // template existed; defaults to 0 because ShowHeader defaults to false.
                this.HeaderRow.Height = this.ShowHeader ? new GridLength(35) : new GridLength(0);
            }
        }
    }
}
