/*
 * Wraps a widget in a frame built in code: a border around a dock panel whose top part holds the
 * title, subtitle and description, and whose remaining space holds a presenter with the widget.
 * Each visual setting is a dependency property of the container, and the frame's parts bind to it
 * with the container as source, so setting a property restyles the frame without rebuilding it.
 * Static helpers read header tokens: SetDateOrSummaryType maps a keyword to a summary type or a
 * date format, CheckIfKeyPresent finds the data source that prefixes a column, and
 * UpdateHeaderText refreshes the designer's parameter columns and picks those a header text uses.
 * Dispose detaches the widget and clears the container's bindings and handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Serialization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.DesignLayout
{
    /// <summary>
    /// The frame of a widget on the design canvas: its title, subtitle and description, border,
    /// paddings, the export and comment options shown in the preview, and the action a click on
    /// the widget runs.
    /// </summary>
    public class DashboardControlsContainer : ContentControl, IDisposable
    {
        /// <summary>
        /// Every property registers through Register with this class as owner and only a default
        /// value, with no change callbacks. The defaults below are what a new frame shows: header,
        /// border and maximize shown, description hidden, labels left-aligned.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty = Register("HeaderText", typeof(string), string.Empty);
        public static readonly DependencyProperty SubTitleProperty = Register("SubTitle", typeof(string), string.Empty);
        public static readonly DependencyProperty DescriptionProperty = Register("Description", typeof(string), string.Empty);
        public static readonly DependencyProperty ShowHeaderProperty = Register("ShowHeader", typeof(bool), true);
        public static readonly DependencyProperty ShowDescriptionProperty = Register("ShowDescription", typeof(bool), false);
        public static readonly DependencyProperty ShowBorderProperty = Register("ShowBorder", typeof(bool), true);
        public static readonly DependencyProperty ShowMaximizeProperty = Register("ShowMaximize", typeof(bool), true);
        public static readonly DependencyProperty ShowLinkIconProperty = Register("ShowLinkIcon", typeof(bool), false);
        public static readonly DependencyProperty ShowDrillThroughIconProperty = Register("ShowDrillThroughIcon", typeof(bool), false);
        public static readonly DependencyProperty ViewDataProperty = Register("ViewData", typeof(bool), true);
        public static readonly DependencyProperty EnableCsvExportProperty = Register("EnableCsvExport", typeof(bool), false);
        /// <summary>
        /// Excel, PDF and image export start enabled, while CSV export and comments start disabled.
        /// </summary>
        public static readonly DependencyProperty EnableExcelExportProperty = Register("EnableExcelExport", typeof(bool), true);
        public static readonly DependencyProperty EnablePdfExportProperty = Register("EnablePdfExport", typeof(bool), true);
        public static readonly DependencyProperty EnableImageExportProperty = Register("EnableImageExport", typeof(bool), true);
        public static readonly DependencyProperty EnableCommentProperty = Register("EnableComment", typeof(bool), false);
        public static readonly DependencyProperty LabelAlignmentProperty = Register("LabelAlignment", typeof(HorizontalAlignment), HorizontalAlignment.Left);
        /// <summary>
        /// Defaults are written as typed values such as 0d because registration rejects a default
        /// whose type differs from the property type. A plain 0 would be an int and would throw
        /// when the class is first used.
        /// </summary>
        public static readonly DependencyProperty HeaderHeightProperty = Register("HeaderHeight", typeof(double), 0d);
        public static readonly DependencyProperty HeaderLabelForegroundProperty = Register("HeaderLabelForeground", typeof(SolidColorBrush), Brushes.Black);
        /// <summary>
        /// The background is a Color, not a brush; the frame turns it into a brush through
        /// ColorToBrushConverter.
        /// </summary>
        public static readonly DependencyProperty HeaderLabelBackgroundProperty = Register("HeaderLabelBackground", typeof(Color), Colors.Transparent);
        public static readonly DependencyProperty HeaderFontStyleProperty = Register("HeaderFontStyle", typeof(FontStyle), FontStyles.Normal);
        public static readonly DependencyProperty HeaderFontWeightProperty = Register("HeaderFontWeight", typeof(FontWeight), FontWeights.Normal);
        public static readonly DependencyProperty CornerRadiusProperty = Register("CornerRadius", typeof(CornerRadius), new CornerRadius(0));
        public static readonly DependencyProperty CornerRadiusValueProperty = Register("CornerRadiusValue", typeof(double), 0d);
        public static readonly DependencyProperty ControlPaddingProperty = Register("ControlPadding", typeof(Thickness), new Thickness(0));
        public static readonly DependencyProperty ContentPaddingProperty = Register("ContentPadding", typeof(Thickness), new Thickness(0));
        public static readonly DependencyProperty SelectedClickActionProperty = Register("SelectedClickAction", typeof(string), string.Empty);
        public static readonly DependencyProperty SelectedDoubleClickActionProperty = Register("SelectedDoubleClickAction", typeof(string), string.Empty);
        public static readonly DependencyProperty IsDrillDownProperty = Register("IsDrillDown", typeof(bool), false);
        public static readonly DependencyProperty IsHyperlinkProperty = Register("IsHyperlink", typeof(bool), false);
        public static readonly DependencyProperty IsMasterFilterForActionProperty = Register("IsMasterFilterForAction", typeof(bool), false);
        public static readonly DependencyProperty IsIconVisibleProperty = Register("IsIconVisible", typeof(Visibility), Visibility.Collapsed);
        public static readonly DependencyProperty IsTitleGridVisibleProperty = Register("IsTitleGridVisible", typeof(Visibility), Visibility.Visible);
        public static readonly DependencyProperty IsTitleIconVisibleProperty = Register("IsTitleIconVisible", typeof(Visibility), Visibility.Collapsed);
        public static readonly DependencyProperty IsClearFilterVisibleProperty = Register("IsClearFilterVisible", typeof(Visibility), Visibility.Visible);
        public static readonly DependencyProperty IsNewDashboardControlsContainerProperty = Register("IsNewDashboardControlsContainer", typeof(bool), true);

        /// <summary>
        /// Pairs of short and full names. An entry at an even index is a short form and is swapped
        /// for the entry after it; an entry at an odd index is already the full form and is kept.
        /// </summary>
        private static readonly string[] SummaryAliases = { "DCount", "DistinctCount", "Min", "Minimum", "Max", "Maximum", "Avg", "Average", "StDev", "StandardDeviation", "Var", "Variance", "WeightedAvg", "WeightedAverage" };

        /// <summary>
        /// Set at the end of Dispose, so any later call returns at once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Frames the widget.
        /// </summary>
        public DashboardControlsContainer(FrameworkElement control)
        {
            this.IsInDesignMode = true;
            this.SelectedControl = control;
            // The widget goes into its own presenter. It is built before CreateFrame because the
            // frame adds this presenter to its dock panel. Focusable false keeps the presenter
            // itself out of keyboard focus.
            this.Control = new ContentControl { Content = control, Focusable = false };
            // There are two paddings. ContentPadding sits between the frame and the widget on the
            // inner presenter; ControlPadding, bound just below, sits around the whole frame on
            // the container.
            this.Control.SetBinding(PaddingProperty, new Binding("ContentPadding") { Source = this });
            this.Content = this.CreateFrame();
            this.SetBinding(PaddingProperty, new Binding("ControlPadding") { Source = this });
        }

        internal delegate void ApplyTemplateCompleteEventHandler(object sender, EventArgs args);

        /// <summary>
        /// Raised once the frame's template is applied, while the container is new.
        /// </summary>
        internal event ApplyTemplateCompleteEventHandler ApplyTemplateCompleted;

        /// <summary>
        /// The presenter that holds the widget.
        /// </summary>
        public ContentControl Control { get; private set; }

        /// <summary>
        /// The widget in the frame.
        /// </summary>
        public FrameworkElement SelectedControl { get; internal set; }

        /// <summary>
        /// Set while the frame holds a filter widget in its design tab, which shows the header
        /// text alone.
        /// </summary>
        public bool IsFilterControl { get; set; }

        /// <summary>
        /// Control type of the widget, as the widgets container names it.
        /// </summary>
        public string ControlName { get; set; }

        /// <summary>
        /// Set while the container stands on the design canvas rather than in a widget designer.
        /// </summary>
        public bool IsInDesignMode { get; set; }

        /// <summary>
        /// Data engine of the widget, null for widgets without data.
        /// </summary>
        public RelationalEngine DataEngine
        {
            // Read through IDashboardDataItem on each access, so it follows SelectedControl. It is
            // null for widgets without that interface and after Dispose clears the widget.
            get
            {
                var dataItem = this.SelectedControl as IDashboardDataItem;
                return dataItem != null ? dataItem.DataEngine : null;
            }
        }

        /// <summary>
        /// Dashboard of the widget.
        /// </summary>
        public DashboardReport CurrentDashboardReport
        {
            get
            {
                var dataItem = this.SelectedControl as IDashboardDataItem;
                return dataItem != null ? dataItem.CurrentDashboardReport : null;
            }
        }

        /// <summary>
        /// Name of the widget's data source.
        /// </summary>
        public string DataSource
        {
            // Null when the widget has no data engine.
            get { return this.DataEngine != null ? this.DataEngine.DataSourceName : null; }
        }

        public string HeaderText { get { return (string)GetValue(HeaderTextProperty); } set { SetValue(HeaderTextProperty, value); } }

        public string SubTitle { get { return (string)GetValue(SubTitleProperty); } set { SetValue(SubTitleProperty, value); } }

        public string Description { get { return (string)GetValue(DescriptionProperty); } set { SetValue(DescriptionProperty, value); } }

        public bool ShowHeader { get { return (bool)GetValue(ShowHeaderProperty); } set { SetValue(ShowHeaderProperty, value); } }

        public bool ShowDescription { get { return (bool)GetValue(ShowDescriptionProperty); } set { SetValue(ShowDescriptionProperty, value); } }

        public bool ShowBorder { get { return (bool)GetValue(ShowBorderProperty); } set { SetValue(ShowBorderProperty, value); } }

        public bool ShowMaximize { get { return (bool)GetValue(ShowMaximizeProperty); } set { SetValue(ShowMaximizeProperty, value); } }

        public bool ShowLinkIcon { get { return (bool)GetValue(ShowLinkIconProperty); } set { SetValue(ShowLinkIconProperty, value); } }

        public bool ShowDrillThroughIcon { get { return (bool)GetValue(ShowDrillThroughIconProperty); } set { SetValue(ShowDrillThroughIconProperty, value); } }

        public bool ViewData { get { return (bool)GetValue(ViewDataProperty); } set { SetValue(ViewDataProperty, value); } }

        public bool EnableCsvExport { get { return (bool)GetValue(EnableCsvExportProperty); } set { SetValue(EnableCsvExportProperty, value); } }

        public bool EnableExcelExport { get { return (bool)GetValue(EnableExcelExportProperty); } set { SetValue(EnableExcelExportProperty, value); } }

        public bool EnablePdfExport { get { return (bool)GetValue(EnablePdfExportProperty); } set { SetValue(EnablePdfExportProperty, value); } }

        public bool EnableImageExport { get { return (bool)GetValue(EnableImageExportProperty); } set { SetValue(EnableImageExportProperty, value); } }

        public bool EnableComment { get { return (bool)GetValue(EnableCommentProperty); } set { SetValue(EnableCommentProperty, value); } }

        public HorizontalAlignment LabelAlignment { get { return (HorizontalAlignment)GetValue(LabelAlignmentProperty); } set { SetValue(LabelAlignmentProperty, value); } }

        public double HeaderHeight { get { return (double)GetValue(HeaderHeightProperty); } set { SetValue(HeaderHeightProperty, value); } }

        public SolidColorBrush HeaderLabelForeground { get { return (SolidColorBrush)GetValue(HeaderLabelForegroundProperty); } set { SetValue(HeaderLabelForegroundProperty, value); } }

        public Color HeaderLabelBackground { get { return (Color)GetValue(HeaderLabelBackgroundProperty); } set { SetValue(HeaderLabelBackgroundProperty, value); } }

        public FontStyle HeaderFontStyle { get { return (FontStyle)GetValue(HeaderFontStyleProperty); } set { SetValue(HeaderFontStyleProperty, value); } }

        public FontWeight HeaderFontWeight { get { return (FontWeight)GetValue(HeaderFontWeightProperty); } set { SetValue(HeaderFontWeightProperty, value); } }

        public CornerRadius CornerRadius { get { return (CornerRadius)GetValue(CornerRadiusProperty); } set { SetValue(CornerRadiusProperty, value); } }

        public double CornerRadiusValue { get { return (double)GetValue(CornerRadiusValueProperty); } set { SetValue(CornerRadiusValueProperty, value); } }

        public Thickness ControlPadding { get { return (Thickness)GetValue(ControlPaddingProperty); } set { SetValue(ControlPaddingProperty, value); } }

        public Thickness ContentPadding { get { return (Thickness)GetValue(ContentPaddingProperty); } set { SetValue(ContentPaddingProperty, value); } }

        public string SelectedClickAction { get { return (string)GetValue(SelectedClickActionProperty); } set { SetValue(SelectedClickActionProperty, value); } }

        public string SelectedDoubleClickAction { get { return (string)GetValue(SelectedDoubleClickActionProperty); } set { SetValue(SelectedDoubleClickActionProperty, value); } }

        public bool IsDrillDown { get { return (bool)GetValue(IsDrillDownProperty); } set { SetValue(IsDrillDownProperty, value); } }

        public bool IsHyperlink { get { return (bool)GetValue(IsHyperlinkProperty); } set { SetValue(IsHyperlinkProperty, value); } }

        public bool IsMasterFilterForAction { get { return (bool)GetValue(IsMasterFilterForActionProperty); } set { SetValue(IsMasterFilterForActionProperty, value); } }

        public Visibility IsIconVisible { get { return (Visibility)GetValue(IsIconVisibleProperty); } set { SetValue(IsIconVisibleProperty, value); } }

        public Visibility IsTitleGridVisible { get { return (Visibility)GetValue(IsTitleGridVisibleProperty); } set { SetValue(IsTitleGridVisibleProperty, value); } }

        public Visibility IsTitleIconVisible { get { return (Visibility)GetValue(IsTitleIconVisibleProperty); } set { SetValue(IsTitleIconVisibleProperty, value); } }

        public Visibility IsClearFilterVisible { get { return (Visibility)GetValue(IsClearFilterVisibleProperty); } set { SetValue(IsClearFilterVisibleProperty, value); } }

        public bool IsNewDashboardControlsContainer { get { return (bool)GetValue(IsNewDashboardControlsContainerProperty); } set { SetValue(IsNewDashboardControlsContainerProperty, value); } }

        /// <summary>
        /// Reads the keyword of a header token, such as "Sum(" or "Year(". Returns true with the
        /// summary type for an aggregation, false with the date format for a date keyword.
        /// </summary>
        internal static bool SetDateOrSummaryType(out SummaryType summaryType, out DateTimeFormat dateFormat, string keyword)
        {
            // Both outputs start as None so every return path leaves them set. A keyword that
            // matches neither enum returns false with both left as None.
            summaryType = SummaryType.None;
            dateFormat = DateTimeFormat.None;
            // Null counts as empty. The text is trimmed, then any trailing '(' or '[' is cut and
            // it is trimmed again: "  Sum( " gives "Sum", and "Year[" gives "Year".
            var name = (keyword ?? string.Empty).Trim().TrimEnd('(', '[').Trim();
            // The alias lookup ignores case. "avg" is found at index 6, which is even, so name
            // becomes "Average"; "Maximum" is found at index 5, which is odd, so it stays as it
            // is.
            var alias = Array.FindIndex(SummaryAliases, i => string.Equals(i, name, StringComparison.OrdinalIgnoreCase));
            if (alias >= 0 && alias % 2 == 0)
            {
                name = SummaryAliases[alias + 1];
            }

            SummaryType summary;
            // None is excluded so that it never counts as an aggregation. IsDefined is needed
            // because TryParse also accepts numeric text such as "42" and returns a value that
            // names no member. A name valid in both enums is read as a summary, because this check
            // runs first.
            if (!string.Equals(name, "None", StringComparison.OrdinalIgnoreCase) && Enum.TryParse(name, true, out summary) && Enum.IsDefined(typeof(SummaryType), summary))
            {
                summaryType = summary;
                return true;
            }

            DateTimeFormat format;
            // Reached only when the name is not a summary. The result is still false, and
            // dateFormat stays None when the name is not a date format either.
            if (Enum.TryParse(name, true, out format) && Enum.IsDefined(typeof(DateTimeFormat), format))
            {
                dateFormat = format;
            }

            return false;
        }

        /// <summary>
        /// Returns the data source that prefixes a column of a header token, such as "ds" in
        /// "ds.Sales", or null when the column names no loaded data source.
        /// </summary>
        internal static string CheckIfKeyPresent(string columnName)
        {
            // Null or empty column text names no data source.
            if (string.IsNullOrEmpty(columnName))
            {
                return null;
            }

            // Ordinal, case-sensitive match on the key plus a dot. The longest key wins: with keys
            // "ds" and "ds.v2", the column "ds.v2.Sales" gives "ds.v2" rather than "ds". With no
            // match, FirstOrDefault gives null.
            return DataSourceWizardViewModel.RdbDictionary.Keys
                .Where(key => columnName.StartsWith(key + ".", StringComparison.Ordinal))
                .OrderByDescending(key => key.Length)
                .FirstOrDefault();
        }

        /// <summary>
        /// Refreshes the dashboard's parameter columns after the header of a container changed,
        /// and returns those that the given text uses.
        /// </summary>
        internal static List<ParameterColumn> UpdateHeaderText(string text, DashboardControlsContainer container, bool isFromCard)
        {
            var mainWindow = Application.Current.MainWindow as MainWindow;
            // Without a main window, designer or canvas, nothing is refreshed and an empty list is
            // returned.
            if (mainWindow == null || mainWindow.DashboardDesigner == null || mainWindow.DashboardDesigner.DesignCanvas == null)
            {
                return new List<ParameterColumn>();
            }

            // The refresh comes first, so the loop below reads parameter columns that match the
            // widgets now on the canvas.
            DashboardSerializer.RefreshParameterColumnsCollection(mainWindow.DashboardDesigner.DesignCanvas.Children);
            text = text ?? string.Empty;
            var dataSource = container != null ? container.DataSource : null;
            var columns = new List<ParameterColumn>();
            // A missing collection counts as empty.
            foreach (var parameterColumn in mainWindow.DashboardDesigner.ParameterColumns ?? new List<ParameterColumn>())
            {
                // Entries with no columns are skipped, and so are entries bound to a different
                // data source. An entry with no data source is kept, and so is any entry when the
                // container's widget has no data source.
                if (parameterColumn.Columns == null || (parameterColumn.DataSource != null && dataSource != null && parameterColumn.DataSource != dataSource))
                {
                    continue;
                }

                // Ordinal substring test of each column's match text against the text. With match
                // texts A and B and a text that contains only A, used holds just A.
                var used = parameterColumn.Columns.Where(i => i.MatchText != null && text.Contains(i.MatchText)).ToList();
                if (used.Count > 0)
                {
                    // The clone gets only the used columns, so the designer's own entry keeps its
                    // full list. Each returned item stands for one entry with at least one used
                    // column.
                    var column = (ParameterColumn)parameterColumn.Clone();
                    column.Columns = used;
                    columns.Add(column);
                }
            }

            return columns;
        }

        /// <summary>
        /// Refreshes the dashboard's parameter columns after the subtitle of a container changed.
        /// </summary>
        internal static List<ParameterColumn> UpdateSubTitle(string subTitle, DashboardControlsContainer container, bool isFromCard)
        {
            // Subtitles are matched the same way as headers.
            return UpdateHeaderText(subTitle, container, isFromCard);
        }

        public override void OnApplyTemplate()
        {
            // The base call runs first, so handlers see the applied template.
            base.OnApplyTemplate();
            // The flag is cleared only once a handler has seen the new container.
            if (this.ApplyTemplateCompleted != null)
            {
                // Raised on each template application while a handler is attached; after that the
                // flag stays false.
                this.ApplyTemplateCompleted(this, EventArgs.Empty);
                this.IsNewDashboardControlsContainer = false;
            }
        }

        public void Dispose()
        {
            // A second call does nothing.
            if (this.disposed)
            {
                return;
            }

            // Handlers are dropped first, so nothing reacts while the frame is torn down.
            this.ApplyTemplateCompleted = null;
            // Clears the bindings set on the container itself, such as Padding to ControlPadding.
            // The frame's parts keep their bindings but leave the container when Content is
            // cleared below.
            BindingOperations.ClearAllBindings(this);
            if (this.Control != null)
            {
                // Takes the widget out of its presenter, so it no longer has that parent and can
                // be placed in another element.
                this.Control.Content = null;
            }

            // Drops the frame. Control still refers to the presenter, which is now empty.
            this.Content = null;
            this.SelectedControl = null;
            this.disposed = true;
        }

        private static DependencyProperty Register(string name, Type type, object defaultValue)
        {
            // Plain metadata with no coercion, validation or change callback, so setting a value
            // only updates what binds to it.
            return DependencyProperty.Register(name, type, typeof(DashboardControlsContainer), new PropertyMetadata(defaultValue));
        }

        /// <summary>
        /// Border, title, subtitle and description above the widget, each following the
        /// container's settings.
        /// </summary>
        private UIElement CreateFrame()
        {
            // One converter serves both visibility bindings. False maps to Collapsed, so a hidden
            // header or description takes no room.
            var toVisibility = new BooleanToVisibilityConverter();
            // Title and subtitle stay on one line and trim with an ellipsis, while the description
            // wraps.
            var title = new TextBlock { TextTrimming = TextTrimming.CharacterEllipsis, Margin = new Thickness(4, 2, 4, 2) };
            title.SetBinding(TextBlock.TextProperty, new Binding("HeaderText") { Source = this });
            title.SetBinding(TextBlock.ForegroundProperty, new Binding("HeaderLabelForeground") { Source = this });
            title.SetBinding(TextBlock.FontStyleProperty, new Binding("HeaderFontStyle") { Source = this });
            title.SetBinding(TextBlock.FontWeightProperty, new Binding("HeaderFontWeight") { Source = this });
            title.SetBinding(HorizontalAlignmentProperty, new Binding("LabelAlignment") { Source = this });
            var subTitle = new TextBlock { TextTrimming = TextTrimming.CharacterEllipsis, Margin = new Thickness(4, 0, 4, 2), Opacity = 0.7 };
            subTitle.SetBinding(TextBlock.TextProperty, new Binding("SubTitle") { Source = this });
            subTitle.SetBinding(HorizontalAlignmentProperty, new Binding("LabelAlignment") { Source = this });
            var description = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(4, 0, 4, 2), Opacity = 0.7 };
            description.SetBinding(TextBlock.TextProperty, new Binding("Description") { Source = this });
            description.SetBinding(VisibilityProperty, new Binding("ShowDescription") { Source = this, Converter = toVisibility });

            var header = new StackPanel();
            header.Children.Add(title);
            header.Children.Add(subTitle);
            header.Children.Add(description);
            var headerBorder = new Border { Child = header };
            // ShowHeader hides the title, subtitle and description together; ShowDescription then
            // hides only the description.
            headerBorder.SetBinding(VisibilityProperty, new Binding("ShowHeader") { Source = this, Converter = toVisibility });
            headerBorder.SetBinding(Border.BackgroundProperty, new Binding("HeaderLabelBackground") { Source = this, Converter = new ColorToBrushConverter() });
            // HeaderHeight is a minimum: the header grows past it for taller content, and the
            // default of 0 lets it size to its content.
            headerBorder.SetBinding(MinHeightProperty, new Binding("HeaderHeight") { Source = this });
            // Docked at the top. The widget presenter, added last, fills the rest, because a dock
            // panel's last child fills by default.
            DockPanel.SetDock(headerBorder, Dock.Top);

            var panel = new DockPanel();
            panel.Children.Add(headerBorder);
            panel.Children.Add(this.Control);
            // The thickness of 1 set here is replaced by the ShowBorder binding below, which gives
            // 1 or 0. The border colour stays light gray.
            var frame = new Border { Child = panel, BorderThickness = new Thickness(1), BorderBrush = Brushes.LightGray };
            frame.SetBinding(Border.CornerRadiusProperty, new Binding("CornerRadius") { Source = this });
            // The frame paints the container's own Background.
            frame.SetBinding(Border.BackgroundProperty, new Binding("Background") { Source = this });
            frame.SetBinding(Border.BorderThicknessProperty, new Binding("ShowBorder") { Source = this, Converter = new BorderThicknessConverter() });
            return frame;
        }

        private sealed class ColorToBrushConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Makes a new brush for each conversion. Anything that is not a Color gives null,
                // which leaves the header without a background.
                return value is Color ? new SolidColorBrush((Color)value) : null;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                var brush = value as SolidColorBrush;
                // Null brushes and brushes that are not solid read back as Transparent.
                return brush != null ? brush.Color : Colors.Transparent;
            }
        }

        private sealed class BorderThicknessConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // True gives a 1-pixel border; false or a value that is not a bool gives none.
                return value is bool && (bool)value ? new Thickness(1) : new Thickness(0);
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Reads back true when the left edge is thicker than 0; the other edges are not
                // checked.
                return value is Thickness && ((Thickness)value).Left > 0;
            }
        }
    }
}
