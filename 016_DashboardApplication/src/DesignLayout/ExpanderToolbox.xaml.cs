/*
 * Builds a categorized catalogue of dashboard controls and shows it in a tree view that the user
 * can filter with a search box and drag from onto the designer. The constructor fills
 * GroupingCollection with categories of ControlsName entries. Each entry's Tag has the form
 * "Type/Name", and the mouse and touch handlers split it into a DragAndDroppedControls payload
 * with row and column spans before calling DragDrop.DoDragDrop. SetSelectedState keeps the last
 * highlighted panel in PreviousControl so that only one entry looks selected at a time. Typing in
 * the search box restarts a one-shot timer, and when it fires the tree view's ItemsSource is
 * swapped between the full catalogue and a filtered copy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Syncfusion.Dashboard.Serialization;
using System;
using System.Windows.Controls;
using System.Diagnostics;
using System.Globalization;
using System.Timers;
using System.Windows.Threading;
using DashboardApplication.Localization;
using Application = System.Windows.Application;


namespace DashboardApplication.DesignLayout
{
    /// <summary>
    /// Expander Tool Box help to show list of designer Component
    /// </summary>
    public partial class ExpanderToolbox : IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Set on touch down and cleared after one touch move or on touch leave, so a single touch
        /// gesture starts at most one drag.
        /// </summary>
        private bool _touchEnable;
        /// <summary>
        /// One-shot timer for the search box, created on the first text change and reused by every
        /// later change; Dispose releases it.
        /// </summary>
        private Timer _errorTimer;
        #endregion
        /// <summary>
        /// Panel highlighted by the last SetSelectedState call; it is null until the first
        /// selection, and SetSelectedState uses it to clear the old highlight.
        /// </summary>
        internal StackPanel PreviousControl { get; set; }

        #region public Fields
        /// <summary>
        /// Backing store for GroupingCollection; it always holds the full catalogue, because search
        /// results go straight to the tree view's ItemsSource and never replace this value.
        /// </summary>
        private ObservableCollection<GroupingCategory> _groupingCollection { get; set; }

        /// <summary>
        /// Selected SubControl
        /// </summary>
        public GroupingCategory SelectedItem { get; set; }

        /// <summary>
        /// List of Components and Controls available for Designer
        /// </summary>
        public ObservableCollection<GroupingCategory> GroupingCollection
        {
            // Returns the full catalogue, not whatever the tree view is showing at the moment,
            // which may be a filtered search result.
            get
            {
                return _groupingCollection;
            }
            set
            {
                // Replacing the collection does not rebind the tree view; the constructor assigns
                // toolboxTreeView.ItemsSource separately after setting this property.
                _groupingCollection = value;
                // Forces a layout pass on the toolbox after the catalogue reference changes.
                UpdateLayout();
            }
        }
        #endregion


        /// <summary>
        /// Initializes a new class of ExpanderToolbox
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        public ExpanderToolbox()
        {
            // Must run first, since toolboxTreeView and MeasureSearchBox, which are used below,
            // are created by the XAML load.
            InitializeComponent();
            // Lets the toolbox, which is also the drag source, receive the DragEnter and DragOver
            // events wired below.
            AllowDrop = true;
            // Eight categories, all expanded. Display names and keywords come from
            // ResourceWrapper, so both searching and the visible text follow the localized
            // resources, while the Tag strings stay fixed.
            GroupingCollection = new ObservableCollection<GroupingCategory>
            {
                new GroupingCategory
                {
                    // Each Tag must contain a '/' so that splitting it yields a type at index 0
                    // and a name at index 1. For example, "Chart/StackingBar100" gives ControlType
                    // "Chart" and ControlName "StackingBar100".
                    CategoryName = ResourceWrapper.ToolboxCategoryComparison, IsExpanded = true, SubControls = new ObservableCollection<ControlsName>
                    {
                        new ControlsName
                        {
                            // Keywords only match a search when the typed text equals one of them
                            // as a whole word, ignoring case; the display name also matches on any
                            // substring.
                            Name = ResourceWrapper.ToolboxBarControlName, Tag = "Chart/Bar",Keywords =  new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordBar,ResourceWrapper.ToolboxCategoryKeywordComparison,ResourceWrapper.ToolboxCategoryKeywordClustered}
                        },
                        new ControlsName
                        {
                            Tag = "Chart/Column",Name = ResourceWrapper.ToolboxColumnControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordColumn,ResourceWrapper.ToolboxCategoryKeywordComparison,ResourceWrapper.ToolboxCategoryKeywordClustered}
                        },
                        new ControlsName
                        {
                            Tag = "Chart/StackingBar",Name = ResourceWrapper.ToolboxStackedBarControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordBar,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordStacked,ResourceWrapper.ToolboxCategoryKeywordComparison}
                        },
                        new ControlsName
                        {
                            Tag = "Chart/StackingColumn",Name = ResourceWrapper.ToolboxStackedColumnControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordColumn,ResourceWrapper.ToolboxCategoryKeywordStacked,ResourceWrapper.ToolboxCategoryKeywordComparison}
                        },
                        new ControlsName
                        {
                            Tag = "Chart/StackingBar100",Name = ResourceWrapper.PropertiesWindowChartTypeStackedBar100,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordBar,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordStacked,ResourceWrapper.ToolboxCategoryKeywordComparison}
                        },
                        new ControlsName
                        {
                            Tag = "Chart/StackingColumn100",Name = ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordColumn,ResourceWrapper.ToolboxCategoryKeywordStacked,ResourceWrapper.ToolboxCategoryKeywordComparison}
                        }
                    }
                },
                new GroupingCategory
                {
                    CategoryName = ResourceWrapper.ToolboxCategoryRelationship, IsExpanded = true,SubControls = new ObservableCollection<ControlsName>
                    {
                        new ControlsName
                        {
                            // For these entries the type and name parts are the same, so
                            // "Grid/Grid" gives ControlType "Grid" and ControlName "Grid", and the
                            // span rules apply to the name.
                            Tag = "Grid/Grid",Name = ResourceWrapper.ControlTitleGrid ,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordTable,ResourceWrapper.ToolboxCategoryKeywordGrid,ResourceWrapper.ToolboxCategoryKeywordRelationship}
                        },
                        new ControlsName
                        {
                            Tag="PivotGrid/PivotGrid",Name =ResourceWrapper.ControlTitlePivotGrid,Keywords=new List<string>{ResourceWrapper.ToolboxCategoryKeywordPivot,ResourceWrapper.ToolboxCategoryKeywordPivotGrid,ResourceWrapper.ToolboxCategoryKeywordGrid,ResourceWrapper.ToolboxCategoryKeywordRelationship}
                        },
                        new ControlsName
                        {
                            Tag = "BubbleMap/BubbleMap",Name = ResourceWrapper.ControlTitleBubbleMap,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordBubble,ResourceWrapper.ToolboxCategoryKeywordMap,ResourceWrapper.ToolboxCategoryKeywordRelationship}
                        },
                        new ControlsName
                        {
                            Tag = "ChoroplethMap/ChoroplethMap",Name = ResourceWrapper.ControlTitleChoroplethMap,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordRange,ResourceWrapper.ToolboxCategoryKeywordMap,ResourceWrapper.ToolboxCategoryKeywordRelationship}
                        },
                        new ControlsName
                        {
                            Tag = "TreeMap/TreeMap",Name = ResourceWrapper.ControlTitleTreeMap,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordMap,ResourceWrapper.ToolboxCategoryKeywordTreeMap,ResourceWrapper.ToolboxCategoryKeywordRelationship}
                        },
                        new ControlsName
                        {
                            Tag = "Chart/Bubble",Name = ResourceWrapper.ToolboxBubbleControlName ,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordBubble,ResourceWrapper.ToolboxCategoryKeywordRelationship}
                        }
                    }
                },
                new GroupingCategory
                {
                    CategoryName = ResourceWrapper.ToolboxCategoryDeviation, IsExpanded = true, SubControls = new ObservableCollection<ControlsName>
                    {
                        new ControlsName
                        {
                            // Dragged with the mouse, "Card/Card" falls into the RowSpan 2 list
                            // and the ControlType "Card" rule sets ColSpan 2, which makes a 2×2
                            // tile. "Gauge/RadialGauge" yields ControlName "RadialGauge", which no
                            // span list names, so it keeps the default 3×3.
                            Tag = "Card/Card",Name = ResourceWrapper.ControlTitleCard,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordCard,ResourceWrapper.ToolboxCategoryKeywordDeviation}
                        },
                        new ControlsName
                        {
                            Tag = "Gauge/RadialGauge",Name = ResourceWrapper.ControlTitleGauge,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordGauge,ResourceWrapper.ToolboxCategoryKeywordCircularGauge,ResourceWrapper.ToolboxCategoryKeywordRadialGauge,ResourceWrapper.ToolboxCategoryKeywordCircular,ResourceWrapper.ToolboxCategoryKeywordRadial,ResourceWrapper.ToolboxCategoryKeywordDeviation}
                        }
                    }
                },
                new GroupingCategory
                {
                    CategoryName = ResourceWrapper.ToolboxCategoryProportion, IsExpanded = true, SubControls = new ObservableCollection<ControlsName>
                    {
                        new ControlsName
                        {
                            // These entries share the ControlType "ProportionChart" and differ
                            // only in the name part after the slash.
                            Tag = "ProportionChart/Pie",Name = ResourceWrapper.ToolboxPieControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordPie,ResourceWrapper.ToolboxCategoryKeywordProportion}
                        },
                        new ControlsName
                        {
                            Tag = "ProportionChart/Doughnut",Name = ResourceWrapper.ToolboxDoughnutControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordDonut,ResourceWrapper.ToolboxCategoryKeywordDoughnut,ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordProportion}
                        },
                        new ControlsName
                        {
                            Tag = "ProportionChart/Pyramid",Name = ResourceWrapper.ToolboxPyramidControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordShape,ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordPyramid,ResourceWrapper.ToolboxCategoryKeywordProportion}
                        },
                        new ControlsName
                        {
                            Tag = "ProportionChart/Funnel",Name = ResourceWrapper.ToolboxFunnelControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordShape,ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordFunnel,ResourceWrapper.ToolboxCategoryKeywordProportion}
                        }
                    }
                },
                new GroupingCategory
                {
                    CategoryName = ResourceWrapper.ToolboxCategoryDistribution, IsExpanded = true, SubControls = new ObservableCollection<ControlsName>
                    {
                        new ControlsName
                        {
                            // Plain "Chart" entries other than Bubble are spread across the
                            // Comparison and Distribution categories; only the category shown in
                            // the tree differs.
                            Tag = "Chart/Area",Name = ResourceWrapper.ToolboxAreaControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordArea,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordDistribution}
                        },
                        new ControlsName
                        {
                            Tag = "Chart/StackingArea",Name = ResourceWrapper.ToolboxStackedAreaControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordArea,ResourceWrapper.ToolboxCategoryKeywordStacked,ResourceWrapper.ToolboxCategoryKeywordDistribution}
                        },
                        new ControlsName
                        {
                            Tag = "Chart/StackingArea100",Name = ResourceWrapper.PropertiesWindowChartTypeStackedArea100,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordArea,ResourceWrapper.ToolboxCategoryKeywordStacked,ResourceWrapper.ToolboxCategoryKeywordDistribution}
                        },
                        new ControlsName
                        {
                            Tag = "Chart/Line",Name = ResourceWrapper.ToolboxLineControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordDistribution}
                        },
                        new ControlsName
                        {
                            Tag = "Chart/Spline",Name = ResourceWrapper.ToolboxSplineControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordDistribution,ResourceWrapper.ToolboxCategoryKeywordSpline,ResourceWrapper.ToolboxCategoryKeywordLine}
                        },
                        new ControlsName
                        {
                            Tag = "Chart/Scatter",Name = ResourceWrapper.ToolboxScatterControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordGraph,ResourceWrapper.ToolboxCategoryKeywordDistribution,ResourceWrapper.ToolboxCategoryKeywordScatter,ResourceWrapper.ToolboxCategoryKeywordPoint}
                        }
                    }
                },
                new GroupingCategory
                {
                    CategoryName = ResourceWrapper.ToolboxCategoryComposition, IsExpanded = true, SubControls = new ObservableCollection<ControlsName>
                    {
                        new ControlsName
                        {
                            // The name part "Column" is the same as in "Chart/Column", so only
                            // ControlType tells the combo chart apart in the drag payload.
                            Tag = "ComboChart/Column",Name = ResourceWrapper.ToolboxComboChartControlName,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordComparison,ResourceWrapper.ToolboxCategoryKeywordComposition,ResourceWrapper.ToolboxCategoryKeywordChart,ResourceWrapper.ToolboxCategoryKeywordGraph}
                        }
                    }
                },
                new GroupingCategory
                {
                    CategoryName = ResourceWrapper.ToolboxCategoryFilters, IsExpanded = true, SubControls = new ObservableCollection<ControlsName>
                    {
                        new ControlsName
                        {
                            // When dragged with the mouse, ComboBox, DatePicker and RangeSlider
                            // get RowSpan 1, and RangeNavigator, ListBox, CheckBox and RadioButton
                            // get RowSpan 2. All of them keep ColSpan 3.
                            Tag = "ComboBox/ComboBox",Name = ResourceWrapper.ControlTitleComboBox,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordFilter,ResourceWrapper.ToolboxCategoryKeywordDropDown,ResourceWrapper.ToolboxCategoryKeywordSelector,ResourceWrapper.ToolboxCategoryKeywordList,ResourceWrapper.ToolboxCategoryKeywordMultipleSelect}
                        },
                        new ControlsName
                        {
                            Tag = "RangeNavigator/RangeNavigator",Name = ResourceWrapper.ControlTitleRangeNavigator,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordFilter,ResourceWrapper.ToolboxCategoryKeywordSelector,ResourceWrapper.ToolboxCategoryKeywordRange,ResourceWrapper.ToolboxCategoryKeywordDate,ResourceWrapper.ToolboxCategoryKeywordNavigator,ResourceWrapper.ToolboxCategoryKeywordTime,ResourceWrapper.ToolboxCategoryKeywordDateTime}
                        },
                        new ControlsName
                        {
                            Tag = "ListBox/ListBox",Name = ResourceWrapper.ControlTitleListBox,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordFilter,ResourceWrapper.ToolboxCategoryKeywordList,ResourceWrapper.ToolboxCategoryKeywordSelector,ResourceWrapper.ToolboxCategoryKeywordCheckedList,ResourceWrapper.ToolboxCategoryKeywordMultipleSelect}
                        },
                        new ControlsName
                        {
                            Tag = "DatePicker/DatePicker",Name = ResourceWrapper.ControlTitleDatePicker,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordFilter,ResourceWrapper.ToolboxCategoryKeywordSelector,ResourceWrapper.ToolboxCategoryKeywordDate,ResourceWrapper.ToolboxCategoryKeywordDatePicker,ResourceWrapper.ToolboxCategoryKeywordRange}
                        },
                        new ControlsName
                        {
                            Tag = "RangeSlider/RangeSlider",Name = ResourceWrapper.ControlTitleRangeSlider,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordFilter,ResourceWrapper.ToolboxCategoryKeywordRange,ResourceWrapper.ToolboxCategoryKeywordSlider,ResourceWrapper.ToolboxCategoryKeywordSelector}
                        },
                        new ControlsName
                        {
                            Tag = "CheckBox/CheckBox",Name = ResourceWrapper.ControlTitleCheckBox,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordCheckedList,ResourceWrapper.ToolboxCategoryKeywordFilter,ResourceWrapper.ToolboxCategoryKeywordSelector,ResourceWrapper.ToolboxCategoryKeywordCheckBox}
                        },
                        new ControlsName
                        {
                            Tag = "CheckBox/RadioButton",Name = ResourceWrapper.ControlTitleRadioButton,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordRadio,ResourceWrapper.ToolboxCategoryKeywordFilter,ResourceWrapper.ToolboxCategoryKeywordSelector,ResourceWrapper.ToolboxCategoryKeywordOption}
                        }
                    }
                },
                new GroupingCategory
                {
                    CategoryName = ResourceWrapper.ToolboxCategoryMiscellaneous, IsExpanded = true, SubControls = new ObservableCollection<ControlsName>
                    {
                        new ControlsName
                        {
                            // Label and Image are the only names forced to a 1×1 span in the mouse
                            // path. That rule is applied after the row-span rules, so it overrides
                            // Label's earlier RowSpan 1 setting as well.
                            Tag = "Label/Label",Name = ResourceWrapper.ControlTitleLabel,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordLabel,ResourceWrapper.ToolboxCategoryKeywordText,ResourceWrapper.ToolboxCategoryKeywordRichText}
                        },
                        new ControlsName
                        {
                            Tag = "Image/Image",Name = ResourceWrapper.ControlTitleImage,Keywords = new List<string>{ResourceWrapper.ToolboxCategoryKeywordImage,ResourceWrapper.ToolboxCategoryKeywordIcon,ResourceWrapper.ToolboxCategoryKeywordBitmap}
                        }
                    }
                }
            };
            // Starts the view on the full catalogue; MeasureSearchBox_TextChanged later swaps this
            // between the full catalogue and filtered results.
            toolboxTreeView.ItemsSource = GroupingCollection;
            // The drag handlers collapse or hide the designer's placement hints while a drag is
            // over the toolbox itself.
            DragEnter += ExpanderToolBox_DragEnter;
            PreviewGiveFeedback += ExpanderToolBox_PreviewGiveFeedback;
            DragOver += ExpanderToolBox_DragOver;
            // Text changes are debounced through _errorTimer, not filtered on every keystroke.
            MeasureSearchBox.TextChanged += MeasureSearchBox_TextChanged;
            // Escape clears the text. That raises TextChanged, so the full catalogue comes back
            // after the debounce delay.
            MeasureSearchBox.PreviewKeyDown += MeasureSearchBox_PreviewKeyDown;
        }

        /// <summary>
        /// Function performed during touch down.
        /// </summary>
        /// <param name="sender">Represents sender.</param>
        /// <param name="e">Represents TouchEventArgs.</param>
        private void ExpanderToolBox_TouchDown(object sender, TouchEventArgs e)
        {
            // Arms the drag so that the next touch move on the toolbox starts a drag.
            _touchEnable = true;
            // The touch source is usually a child element, so the code walks up to the enclosing
            // StackPanel, which carries the "Type/Name" Tag and the icon and label children.
            StackPanel currentSourceElement = ResizingAdorner.FindParent<StackPanel>(e.OriginalSource as DependencyObject);
            // Highlights the touched entry at once, before any drag starts.
            SetSelectedState(currentSourceElement);
            e.Handled = true;
        }

        /// <summary>
        /// Function performed during touch move.
        /// </summary>
        /// <param name="sender">Represents sender.</param>
        /// <param name="e">Represents TouchEventArgs.</param>
        private void ExpanderToolBox_TouchMove(object sender, TouchEventArgs e)
        {
            // Without a preceding touch down, or after one drag has already started, moves are
            // ignored.
            if (_touchEnable)
            {
                var touchParentPanel = ResizingAdorner.FindParent<StackPanel>(e.OriginalSource as DependencyObject);
                var dragAndDroppedControls = new DragAndDroppedControls();
                // Panels with no Tag are not catalogue entries, so no drag starts from them.
                if (touchParentPanel.Tag != null)
                {
                    string[] space = touchParentPanel.Tag.ToString().Split('/');
                    dragAndDroppedControls.ControlType = space[0];
                    dragAndDroppedControls.ControlName = space[1];
                    // In the touch path every control gets one row. Controls listed in
                    // DesignPanel.FilterZoneControls get three columns and all others get one, and
                    // no ControlKey is set, unlike the mouse path.
                    dragAndDroppedControls.RowSpan = 1;
                    dragAndDroppedControls.ColSpan = DesignPanel.FilterZoneControls.Contains(dragAndDroppedControls.ControlName) ? 3 : 1;
                    // The first child of an entry panel is its icon button. Its border is cleared
                    // before the button is handed over as AdornerData.
                    var ico = touchParentPanel.Children[0] as Button;
                    ico.BorderThickness = new Thickness(0);
                    dragAndDroppedControls.AdornerData = ico;
                    // DoDragDrop runs the whole drag and returns only when the drop ends, so the
                    // flag reset below happens after the drag is over.
                    DragDrop.DoDragDrop(this, dragAndDroppedControls, DragDropEffects.Move);
                }
                e.Handled = true;
                _touchEnable = false;
            }
        }

        /// <summary>
        /// Function performed during touch leave.
        /// </summary>
        /// <param name="sender">Represents sender.</param>
        /// <param name="e">Represents TouchEventArgs.</param>
        void ExpanderToolBox_TouchLeave(object sender, TouchEventArgs e)
        {
            // Leaving the toolbox with a finger disarms the drag, so a later move that starts
            // outside an entry cannot begin a drag.
            _touchEnable = false;
            e.Handled = true;
        }

        private void MeasureSearchBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape is handled; marking it handled keeps the key from reaching other
            // handlers.
            if (e.Key.Equals(Key.Escape))
            {
                MeasureSearchBox.Text = string.Empty;
                e.Handled = true;
            }
        }

        private void ExpanderToolBox_DragOver(object sender, DragEventArgs e)
        {
            // The toolbox accepts a move while dragging over itself, so the cursor shows a move
            // instead of a no-drop effect.
            e.Effects = DragDropEffects.Move;
            // Placement indicators belong to the main window's design panel; any indicators left
            // over from the design surface are collapsed while the pointer is over the toolbox.
            var senderControlMap = Application.Current.MainWindow as MainWindow;
            senderControlMap.DashboardDesigner.DesignPanel.CollapsePlacementIndicators();
        }

        private void ExpanderToolBox_PreviewGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // An effect of None means the current target refuses the drop, so indicators shown by
            // an earlier target are collapsed.
            if (e.Effects == DragDropEffects.None)
            {
                var senderControlMap = Application.Current.MainWindow as MainWindow;
                senderControlMap.DashboardDesigner.DesignPanel.CollapsePlacementIndicators();
            }
        }

        /// <summary>
        /// Function to perform based on drag enter event is holded
        /// </summary>
        /// <param name="sender">Represents the object which has been sent the request</param>
        /// <param name="e">Represents the parameter of the drag events</param>
        private void ExpanderToolBox_DragEnter(object sender, DragEventArgs e)
        {
            // Guards against the main window not being set yet; the cast result itself is used
            // without a further check.
            if (Application.Current.MainWindow != null)
            {
                var senderControlMap = Application.Current.MainWindow as MainWindow;
                senderControlMap.DashboardDesigner.DesignPanel.ControlPlacementContent.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// If OnPreviewLeftButtonDown cliked it will grab control name from the Tag of StackPanel and drop on Design Panel, Drop Control name would
        /// be string fromat "Grid/Grid"
        /// </summary>
        /// <param name="sender">Represents the object which has been sent the request</param>
        /// <param name="e">Represents the parameter of the mouse events</param>
        private void Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The handler is attached to each entry panel, so sender is the panel whose Tag and
            // children describe the control.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var currentSourceElement = sender as StackPanel;
                // Highlighting happens before the drag because DoDragDrop blocks until the drop
                // ends.
                SetSelectedState(currentSourceElement);
                // The icon button's Tag is expected to hold a Guid, which becomes ControlKey; any
                // other value makes the unboxing cast throw.
                Guid key = (Guid)(((Button)currentSourceElement.Children[0]).Tag);
                var dragAndDroppedControls = new DragAndDroppedControls();
                if (currentSourceElement != null)
                {
                    // Splits "Type/Name". For example, "CheckBox/RadioButton" gives ControlType
                    // "CheckBox" and ControlName "RadioButton".
                    string[] space = currentSourceElement.Tag.ToString().Split('/');
                    dragAndDroppedControls.ControlType = space[0];
                    dragAndDroppedControls.ControlName = space[1];
                    dragAndDroppedControls.ControlKey = key;
                }
                // Default size is 3×3 grid cells; the rules below only shrink it.
                dragAndDroppedControls.RowSpan = 3;
                dragAndDroppedControls.ColSpan = 3;
                // Row rules compare ControlName, the part after the slash. "ComboBox/ComboBox"
                // becomes 1 row by 3 columns.
                if (dragAndDroppedControls.ControlName == "ComboBox" || dragAndDroppedControls.ControlName == "RangeSlider" || dragAndDroppedControls.ControlName == "DatePicker" || dragAndDroppedControls.ControlName == "Label")
                {
                    dragAndDroppedControls.RowSpan = 1;
                }
                else if (dragAndDroppedControls.ControlName == "RangeNavigator" || dragAndDroppedControls.ControlName == "ListBox" || dragAndDroppedControls.ControlName == "RadioButton" || dragAndDroppedControls.ControlName == "CheckBox"
                         || dragAndDroppedControls.ControlName == "Gauge" || dragAndDroppedControls.ControlName == "CustomWidget" || dragAndDroppedControls.ControlName == "Card")
                {
                    // "CheckBox/RadioButton" lands here through its name "RadioButton", giving 2
                    // rows by 3 columns.
                    dragAndDroppedControls.RowSpan = 2;
                }
                // This runs after the row rules, so Label first gets RowSpan 1 above and then ends
                // at 1×1 here, as Image does.
                if (dragAndDroppedControls.ControlName == "Label" || dragAndDroppedControls.ControlName == "Image")
                {
                    dragAndDroppedControls.ColSpan = 1;
                    dragAndDroppedControls.RowSpan = 1;
                }
                else if (dragAndDroppedControls.ControlType == "Card")
                {
                    // This rule tests ControlType, not ControlName, so any Tag of the form
                    // "Card/…" gets two columns.
                    dragAndDroppedControls.ColSpan = 2;
                }
                //logger
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Control", dragAndDroppedControls.ControlName);
                // The parameters are added to the shared logger dictionary before LogEvent, which
                // records them with a Debug-level message for this module.
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Type", dragAndDroppedControls.ControlType);
                // ControlKey is the Guid read from the icon button's Tag, written in its default
                // string form.
                DesignerLogManager.EventLogger.ParameterDictionary.Add("key", dragAndDroppedControls.ControlKey.ToString());
                DesignerLogManager.EventLogger.ParameterDictionary.Add("RowSpan", dragAndDroppedControls.RowSpan.ToString());
                DesignerLogManager.EventLogger.ParameterDictionary.Add("ColSpan", dragAndDroppedControls.ColSpan.ToString());
                DesignerLogManager.EventLogger.LogEvent("A control is selected in the Expander tool box", DesignerLogManager.EventLogger.Module.ExpanderToolBox, DesignerLogManager.EventLogger.LogLevel.Debug);
                // Passes the icon button with its border cleared as AdornerData, the same way the
                // touch path does.
                if (currentSourceElement != null)
                {
                    var ico = currentSourceElement.Children[0] as Button;
                    ico.BorderThickness = new Thickness(0);
                    dragAndDroppedControls.AdornerData = ico;
                }
                // Blocks until the drop finishes or is cancelled; the designer reads the spans,
                // type, name and key from this payload.
                DragDrop.DoDragDrop(this, dragAndDroppedControls, DragDropEffects.Move);
                // Marking the press handled keeps the button inside the panel from processing it
                // after the drag returns.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Function to perform based on mouse leaves the toolbox
        /// </summary>
        /// <param name="sender">Represents the object which has been sent the request</param>
        /// <param name="e">Represents the parameter of the mouse events</param>
        private void ToolBoxMouseLeave(object sender, MouseEventArgs e)
        {
            ((((sender as StackPanel).Children[1]) as TextBlock).Foreground) = (Brush)new BrushConverter().ConvertFrom("#FF414141");
        }

        /// <summary>
        /// Function to perform based on mouse moves the toolbox
        /// </summary>
        /// <param name="sender">Represents the object which has been sent the request</param>
        /// <param name="e">Represents the parameter of the mouse events</param>
        private void ToolBoxMouseMove(object sender, MouseEventArgs e)
        {
            // The pointer position is measured relative to the whole toolbox, not the entry, so
            // the tooltip offset depends on where the entry sits across the toolbox.
            Point position = e.GetPosition(this);
            var source = sender as StackPanel;
            if (source != null)
            {
                // The second child of an entry panel is its label; it is recoloured while the
                // pointer moves over it and reset in ToolBoxMouseLeave.
                var sourceElement = (source.Children[1]) as TextBlock;
               if (sourceElement != null) sourceElement.Foreground = (Brush)new BrushConverter().ConvertFrom("#FF000000");
            }
            if (source != null)
            {
                var toolTip = source.ToolTip as ToolTip;
                // For example, at X = 100 the offset is 25, and at X = 78 or less it is 102. The
                // value is set on every move, so it follows the pointer.
                if (toolTip != null) toolTip.HorizontalOffset = (int)(position.X > 78 ? 25 : 102);
            }
        }

        /// <summary>
        /// Function used to change the state of selected controls in ExpanderToolBox during design time
        /// </summary>
        /// <param name="selectedButton">Represents type of control which is clicked in ExpanderToolBox</param>
        internal void SetSelectedState(StackPanel selectedButton)
        {
            // With no earlier selection, the else branch only adds the highlight; here the old
            // highlight is removed first.
            if (PreviousControl != null)
            {
                // Selection identity is the panel's Name, so selecting the same entry again, or
                // any panel with an equal Name, changes nothing.
                if (!(selectedButton.Name.Equals(PreviousControl.Name)))
                {
                    // The old panel's background and icon are reset to transparent before the new
                    // icon gets a translucent brush, so only one entry appears selected.
                    if (PreviousControl.Children[1] is TextBlock && selectedButton.Children[0] is Button)
                    {
                        PreviousControl.Background = Brushes.Transparent;
                        var previousButton = PreviousControl.Children[0] as Button;
                        if (previousButton != null) previousButton.Background = Brushes.Transparent;
                        // Each call creates a new brush and sets its opacity to 0.2, so the
                        // highlight is translucent over whatever is behind the button.
                        Brush brush1 = (Brush)new BrushConverter().ConvertFrom("#FF2B2424");
                        brush1.Opacity = 0.2;
                        ((PreviousControl.Children[1]) as TextBlock).Foreground = (Brush)new BrushConverter().ConvertFrom("#FF414141");
                        ((selectedButton.Children[0]) as Button).Background = brush1;
                        ((selectedButton.Children[1]) as TextBlock).Foreground = (Brush)new BrushConverter().ConvertFrom("#FF414141");
                    }
                    // PreviousControl moves to the new panel even when the child-type check above
                    // fails and no colours change.
                    PreviousControl = selectedButton;
                }
            }
            else
            {
                // On the first selection, PreviousControl is recorded only if the panel has the
                // expected button and label children.
                if (selectedButton.Children[0] is Button && selectedButton.Children[1] is TextBlock)
                {
                    Brush brush1 = (Brush)new BrushConverter().ConvertFrom("#FF2B2424");
                    brush1.Opacity = 0.2;
                    ((selectedButton.Children[0]) as Button).Background = brush1;
                    ((selectedButton.Children[1]) as TextBlock).Foreground = (Brush)new BrushConverter().ConvertFrom("#FF414141");
                    PreviousControl = selectedButton;
                }
            }
        }

        /// <summary>
        /// Function performed for searching all controls that are specified in the Toolbox.
        /// </summary>
        /// <param name="text">Represents typed controls's text.</param>
        /// <returns>Represents Grouping Category.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private List<GroupingCategory> SearchControlText(string text)
        {
            // Builds a filtered copy rather than changing GroupingCollection, so clearing the
            // search can restore the full catalogue unchanged.
            List<GroupingCategory> temp = new List<GroupingCategory>();
            for (int i = 0; i < GroupingCollection.Count; i++)
            {
                ObservableCollection<ControlsName> tempSubControl = new ObservableCollection<ControlsName>();
                foreach (var subControl in GroupingCollection[i].SubControls)
                {
                    // The name matches on a case-insensitive substring. With the text "ar", a name
                    // containing "Ar" or "ar" anywhere passes, while a keyword would have to be
                    // exactly "ar".
                    if (subControl.Name.ToLower(CultureInfo.InvariantCulture).Contains(text.ToLower(CultureInfo.InvariantCulture)))
                    {
                        // Each match is a new ControlsName that shares the original Keywords list
                        // and copies ControlKey, so the catalogue entries themselves are never put
                        // into the results.
                        tempSubControl.Add(new ControlsName { Name = subControl.Name, Tag = subControl.Tag, Keywords = subControl.Keywords, ControlKey = subControl.ControlKey });
                    }
                    else
                    {
                        // Keywords are checked only when the name fails to match. The break stops
                        // after the first equal keyword, so an entry is never added twice.
                        foreach (var keyword in subControl.Keywords)
                        {
                            if (keyword.ToLower(CultureInfo.InvariantCulture).Equals(text.ToLower(CultureInfo.InvariantCulture)))
                            {
                                tempSubControl.Add(new ControlsName { Name = subControl.Name, Tag = subControl.Tag, Keywords = subControl.Keywords, ControlKey = subControl.ControlKey });
                                break;
                            }
                        }
                    }
                }
                // Categories with no matching entries are left out. The ones kept are always
                // expanded, whatever the original category's IsExpanded was, so every hit is
                // visible.
                if (tempSubControl.Count != 0)
                {
                    temp.Add(new GroupingCategory
                    {
                        CategoryName = GroupingCollection[i].CategoryName,
                        SubControls = tempSubControl,
                        IsExpanded = true
                    });
                }
            }
            // An empty list means nothing matched, and the tree view then shows no categories.
            return temp;
        }

        /// <summary>
        /// Search Box to display at top of Expander toolbox and search for various controls by key words and name
        /// </summary>
        /// <param name="sender">Represents the object which has been sent the request</param>
        /// <param name="e">Represents the parameter of the text changed events</param>
        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
        private void MeasureSearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The timer is created on the first text change only. Its lambda captures the sender
            // from that first call and keeps reading its text, so later calls only restart the
            // timer.
            if (_errorTimer == null)
            {
                // 500 ms with AutoReset off: the filter runs once, half a second after the last
                // keystroke.
                _errorTimer = new Timer(500);
                _errorTimer.AutoReset = false;
                // Elapsed is raised on a thread-pool thread, so touching the tree view and the
                // TextBox must go through the application dispatcher.
                _errorTimer.Elapsed += (Schema, eventArgs) =>
                {
                    // Invoke waits for the UI thread, at Background priority, so the search runs
                    // after pending input and rendering work.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                    {
                        // Empty or null text shows the full catalogue; any other text shows
                        // SearchControlText results built from GroupingCollection at that moment.
                        toolboxTreeView.ItemsSource = string.IsNullOrEmpty((sender as TextBox).Text) ? (IEnumerable<GroupingCategory>)GroupingCollection : SearchControlText((sender as TextBox).Text);
                    }));
                };
            }
            else
                if (_errorTimer.Enabled) { _errorTimer.Stop(); }
            // Stopping first and then starting restarts the 500 ms countdown, so quick typing
            // keeps pushing the search back until the user pauses.
            _errorTimer.Start();
        }

        /// <summary>
        /// Disposes this instance
        /// </summary>
        public void Dispose()
        {
            // The timer is the only resource released here.
            Dispose(true);
            // Tells the garbage collector not to run a finalizer for this instance, since Dispose
            // has already released the timer.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all the unmanaged resources
        /// </summary>
        private void Dispose(bool disposing)
        {
            // With disposing false nothing is released, because the timer is a managed object.
            if (disposing)
            {
                if (_errorTimer != null)
                {
                    // Disposing the timer stops further Elapsed callbacks, so no search result is
                    // applied after disposal.
                    _errorTimer.Dispose();
                }
            }
        }

        internal delegate void ControlSelectedEventHandler(object sender, ToolboxEventArgs args);
    }
}
