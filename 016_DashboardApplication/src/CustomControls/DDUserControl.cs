namespace DashboardApplication.CustomControls
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Extends the functionality of <see cref="Control"/> control to accomodate the needs of widgets
    /// </summary>
    public class DDUserControl : Control
    {
        #region Variables        

        /// <summary>
        /// Stores the content of the footer region
        /// </summary>
        private ContentControl _footerContent;

        /// <summary>
        /// Stores the content of the main region of the control
        /// </summary>
        private ContentControl _mainContent;

        /// <summary>
        /// Stores the text block used to display the title of the widget
        /// </summary>
        private TextBlock _titleText;

        /// <summary>
        /// Stores the row of the footer 
        /// </summary>
        private RowDefinition _footerRow;
        #endregion variables

        #region Dependency Properties

        /// <summary>
        /// Dependency property for <see cref="Title"/> property
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(DDUserControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Dependency property for <see cref="Content"/> property
        /// </summary>
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(DDUserControl), new PropertyMetadata(null));

        /// <summary>
        /// Dependency property for <see cref="FooterContent"/> property.
        /// </summary>
        public static readonly DependencyProperty FooterContentProperty = DependencyProperty.Register("FooterContent", typeof(object), typeof(DDUserControl), new PropertyMetadata(null));

        /// <summary>
        /// Dependency property for <see cref="ShowFooter"/> property
        /// </summary>
        public static readonly DependencyProperty ShowFooterProperty = DependencyProperty.Register("ShowFooter", typeof(bool), typeof(DDUserControl), new PropertyMetadata(true));

        /// <summary>
        /// Dependency property for <see cref="ShowHeader"/> property
        /// </summary>
        public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register("ShowHeader", typeof(bool), typeof(DDUserControl), new PropertyMetadata(false, (obj, args) =>
        {
            // This callback also runs before the template is applied. HeaderRow is null then, and
            // the height is set later in OnApplyTemplate.
            DDUserControl control = obj as DDUserControl;
            if (control != null && control.HeaderRow != null)
            {
                // The header is 35 units tall when shown and collapsed to 0 when hidden. The same
                // values are used in OnApplyTemplate.
                control.HeaderRow.Height = (bool)args.NewValue ? new System.Windows.GridLength(35) : new System.Windows.GridLength(0);
            }
        }));

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the row containing the header content
        /// </summary>
        internal RowDefinition HeaderRow { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes static members of the <see cref="DDUserControl"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "SuppressMessageAttribute message")]
        static DDUserControl()
        {
            // This makes WPF use the default style keyed by DDUserControl, which supplies the
            // Part_* elements.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DDUserControl), new FrameworkPropertyMetadata(typeof(DDUserControl)));
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call System.Windows.Controls.Control.ApplyTemplate(). 
        /// In simplest terms, this means the method is called just before a UI element displays in an application. 
        /// For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Template parts are only reachable after the base call. Each lookup may return null
            // if the template lacks that part.
            base.OnApplyTemplate();

            this._footerContent = this.GetTemplateChild("Part_Footer") as ContentControl;

            // FooterRow is dereferenced without a null check when ShowFooter is false, so the
            // template must define it. ShowFooter has no change callback, so later changes are not
            // applied.
            this._footerRow = this.GetTemplateChild("FooterRow") as RowDefinition;
            if (!this.ShowFooter)
            {
                this._footerRow.Height = new System.Windows.GridLength(0);
            }

            if (this._footerContent != null)
            {
                // Binding with the control as Source keeps the part in sync with the dependency
                // property, regardless of the DataContext.
                this._footerContent.SetBinding(ContentControl.ContentProperty, new Binding("FooterContent") { Source = this });
            }

            this._mainContent = this.GetTemplateChild("Part_Content") as ContentControl;
            if (this._mainContent != null)
            {
                this._mainContent.SetBinding(ContentControl.ContentProperty, new Binding("Content") { Source = this });
            }

            this._titleText = this.GetTemplateChild("Part_Title") as TextBlock;
            if (this._titleText != null)
            {
                this._titleText.SetBinding(TextBlock.TextProperty, new Binding("Title") { Source = this });
            }

            this.HeaderRow = this.GetTemplateChild("HeaderRowDef") as RowDefinition;

            if (this.HeaderRow != null)
            {
                // This applies the ShowHeader value set before the template existed, which the
                // change callback could not apply.
                this.HeaderRow.Height = this.ShowHeader ? new System.Windows.GridLength(35) : new System.Windows.GridLength(0);
            }
        }

        #endregion

        #region Dependency Properties Property Definitions
        /// <summary>
        /// Gets or sets the title of the control
        /// </summary>
        public string Title
        {
            get { return (string)this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public object Content
        {
            get { return this.GetValue(ContentProperty); }
            set { this.SetValue(ContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the footer content.
        /// </summary>
        /// <value>The footer content.</value>
        public object FooterContent
        {
            get { return this.GetValue(FooterContentProperty); }
            set { this.SetValue(FooterContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show footer].
        /// </summary>
        public bool ShowFooter
        {
            get { return (bool)this.GetValue(ShowFooterProperty); }
            set { this.SetValue(ShowFooterProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show header].
        /// </summary>
        public bool ShowHeader
        {
            get { return (bool)this.GetValue(ShowHeaderProperty); }
            set { this.SetValue(ShowHeaderProperty, value); }
        }
        #endregion       
    }
}
