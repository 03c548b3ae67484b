namespace DashboardApplication.Modules.Controls
{
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Html.ModelClasses;
    using log4net;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Enums;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.ThriftHive.Base;
    using Syncfusion.DashboardDesigner.Security;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Runtime.Serialization.Json;
    using System.ServiceModel.Channels;
    using System.Web;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interactivity;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Syncfusion.Dashboard.JavaScript.DataVisualization;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    using System.Windows.Interop;
    using System.Security.Cryptography;
    using CefSharp;
    using CefSharp.Wpf;
    using Tables = Base.Tables;
    using System.Media;

    /// <summary>
    ///   This class is used to arrange the child EJ Card dynamically within a grid control.
    /// </summary>
    public partial class DashboardEjCard : DashboardDataControl
    {
        /// <summary>
        ///   The HasSeriesField Dependency property is used to determine whether the series field is configured.
        /// </summary>
        public static readonly DependencyProperty HasSeriesFieldProperty =
            DependencyProperty.Register(
                "HasSeriesField",
                typeof(bool),
                typeof(DashboardEjCard),
                new PropertyMetadata(false, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                    if (dashboardEJCard != null && args.NewValue != null)
                    {
                        // A card without a series field cannot act as a master filter, so the
                        // filter role is turned off when the series field goes away.
                        if (!(bool)args.NewValue && dashboardEJCard.IsMasterFilter)
                        {
                            dashboardEJCard.IsMasterFilter = false;
                        }

                        // While a series field is set, the custom header is not sent to the
                        // browser. It is re-sent here once the series field is removed, together
                        // with its visibility.
                        if (!(bool)args.NewValue && !string.IsNullOrEmpty(dashboardEJCard.CustomHeaderText))
                        {
                            dashboardEJCard.CustomHeaderVisibility = !string.IsNullOrEmpty(dashboardEJCard.CustomHeaderText);
                            dashboardEJCard.InjectPropertyToBrowser("CustomHeaderText", ToScriptLiteral(dashboardEJCard.CustomHeaderText));
                            // Booleans are lower-cased because .NET prints True and False, while
                            // the script expects true and false.
                            dashboardEJCard.InjectPropertyToBrowser("CustomHeaderVisibility", dashboardEJCard.CustomHeaderVisibility.ToString().ToLowerInvariant());
                        }

                        // Without a series field, the container header goes back to the plain
                        // header text.
                        if (!((bool)args.NewValue) && dashboardEJCard.HeaderText != dashboardEJCard.ContainerHeader)
                        {
                            dashboardEJCard.ContainerHeader = dashboardEJCard.HeaderText;
                        }
                    }
                }));

        /// <summary>
        ///   The ContainerHeader Dependency property is used to Represent the ContainerHeader depending on the Custom Header Text.
        /// </summary>
        public static readonly DependencyProperty ContainerHeaderProperty =
            DependencyProperty.Register(
                "ContainerHeader",
                typeof(string),
                typeof(DashboardEjCard),
                new PropertyMetadata(string.Empty, delegate (DependencyObject obj,
                DependencyPropertyChangedEventArgs args)
                {
                    DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                    if (dashboardEJCard != null)
                    {
                        DashboardControlsContainer controlsContainer = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEJCard);
                        if (controlsContainer != null && !string.IsNullOrEmpty(controlsContainer.ControlName))
                        {
                            // The comparison trims both sides, so a header that equals the
                            // container's control name, give or take spaces, is stored as an empty
                            // custom header instead of a custom one.
                            var isEqual = Convert.ToString(args.NewValue, CultureInfo.InvariantCulture).Trim() == controlsContainer.ControlName.Trim();
                            // Setting CustomHeaderText can set ContainerHeader again through its
                            // callback. WPF raises no callback when the value is unchanged, so
                            // this does not recurse without end.
                            dashboardEJCard.CustomHeaderText = isEqual ? "" : Convert.ToString(args.NewValue, CultureInfo.InvariantCulture);
                        }
                    }
                }));

        /// <summary>
        ///   The HighIsGood Dependency property is used to Represent the IsHighGood as per the Measure Setting.
        /// </summary>
        public static readonly DependencyProperty HighIsGoodProperty =
            DependencyProperty.Register(
                "HighIsGood",
                typeof(bool),
                typeof(DashboardEjCard),
                new PropertyMetadata(true, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                {
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null && Args.NewValue != null)
                    {
                        // High-is-good marks the card dirty before recording undo. The prefix,
                        // ShowHeader, SecondaryValueType and IsCustomRange callbacks record undo
                        // without setting IsDirty.
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "HighIsGood", Args.OldValue, Args.NewValue);
                        dashboardEJCard.InjectPropertyToBrowser("HigherValueGood", Args.NewValue.ToString().ToLowerInvariant());
                    }
                }));

        /// <summary>
        ///   The SecondaryValueType Dependency property is used to Represent the SecondaryValue Type either variance or target.
        /// </summary>
        public static readonly DependencyProperty SecondaryValueTypeProperty =
            DependencyProperty.Register("SecondaryValueType", typeof(TargetValueType), typeof(DashboardEjCard),
            new PropertyMetadata(TargetValueType.Variance, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
                DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                if (dashboardEJCard != null)
                {
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "SecondaryValueType", args.OldValue, args.NewValue);
                    // Only Variance maps to 'variance'. Every other TargetValueType value is sent
                    // as 'target'.
                    dashboardEJCard.InjectPropertyToBrowser("SecondaryValueType", "'" + (((TargetValueType)args.NewValue == TargetValueType.Variance) ? "variance" : "target") + "'");
                }
            }));

        /// <summary>
        ///   The ActualValuePrefix Dependency property is used to Represent the ActualValuePrefix.
        /// </summary>
        public static readonly DependencyProperty ActualValuePrefixProperty =
            DependencyProperty.Register(
                "ActualValuePrefix",
                typeof(string),
                typeof(DashboardEjCard),
                new PropertyMetadata(string.Empty, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                    if (dashboardEJCard != null && args.NewValue != null)
                    {
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "ActualValuePrefix", args.OldValue, args.NewValue);
                        // Prefixes go through ToScriptLiteral because they are free text typed by
                        // the user.
                        dashboardEJCard.InjectPropertyToBrowser("ActualValuePrefix", ToScriptLiteral(args.NewValue.ToString()));
                    }
                }));

        /// <summary>
        ///   The TargetValuePrefix Dependency property is used to Represent the TargetValuePrefix.
        /// </summary>
        public static readonly DependencyProperty TargetValuePrefixProperty =
            DependencyProperty.Register(
                "TargetValuePrefix",
                typeof(string),
                typeof(DashboardEjCard),
                new PropertyMetadata(string.Empty, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                    if (dashboardEJCard != null && args.NewValue != null)
                    {
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "TargetValuePrefix", args.OldValue, args.NewValue);
                        dashboardEJCard.InjectPropertyToBrowser("TargetValuePrefix", ToScriptLiteral(args.NewValue.ToString()));
                    }
                }));

        /// <summary>
        ///   The ShowHeader Dependency property is used to Represent the ShowHeader or hides the whole top header section in card.
        /// </summary>
        public static readonly DependencyProperty ShowHeaderProperty =
            DependencyProperty.Register(
                "ShowHeader",
                typeof(bool),
                typeof(DashboardEjCard),
                new PropertyMetadata(true, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                    if (dashboardEJCard != null && args.NewValue != null)
                    {
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "ShowHeader", args.OldValue, args.NewValue);
                        dashboardEJCard.InjectPropertyToBrowser("ShowHeader", args.NewValue.ToString().ToLowerInvariant());
                    }
                }));

        /// <summary>
        /// CustomRangeSettings is the set of <see cref="CustomRangeSettings"/> object.
        /// </summary>
        public static readonly DependencyProperty CustomRangeSettingsProperty =
            DependencyProperty.Register(
                "CustomRangeSettings",
                typeof(Syncfusion.Dashboard.Base.Serialization.CustomRangeSettings),
                typeof(DashboardEjCard),
                new PropertyMetadata(null));

        /// <summary>
        /// CardRangeSettings is the set of <see cref="CardRangeSettings"/> object.
        /// </summary>
        public static readonly DependencyProperty CardRangeSettingsProperty =
           DependencyProperty.Register(
               "CardRangeSettings",
               typeof(ObservableCollection<CardRangeSettings>),
               typeof(DashboardEjCard),
               new PropertyMetadata(null));

        /// <summary>
        ///   The RangeType Dependency property is used to Represent the CustomRange's type.
        /// </summary>
        public static readonly DependencyProperty RangeTypeProperty =
            DependencyProperty.Register("RangeType", typeof(RangeType), typeof(DashboardEjCard),
            new PropertyMetadata(RangeType.Actual));

        /// <summary>
        ///   The IsCustomRange Dependency property is used to represent the IsCustomRange or not.
        /// </summary>
        public static readonly DependencyProperty IsCustomRangeProperty =
            DependencyProperty.Register(
                "IsCustomRange",
                typeof(bool),
                typeof(DashboardEjCard),
                new PropertyMetadata(
                    false,
                    delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
                    {
                        DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                        if (dashboardEJCard != null && args.NewValue != null)
                        {
                            dashboardEJCard.AddToUndoStack(dashboardEJCard, "IsCustomRange", args.OldValue, args.NewValue);
                            dashboardEJCard.InjectPropertyToBrowser("IsCustomRange", args.NewValue.ToString().ToLowerInvariant());
                        }
                    }));

        /// <summary>
        ///   The LinkedReport Dependency property is used to Represent the LinkedReport of Report.
        /// </summary>
        public static readonly DependencyProperty LinkedReportProperty =
                DependencyProperty.Register(
                    "LinkedReport",
                    typeof(string),
                    typeof(DashboardEjCard),
                    new PropertyMetadata(string.Empty));

        /// <summary>
        ///   The IsReportLinked Dependency property is used to Represent the LinkedReport or not.
        /// </summary>
        public static readonly DependencyProperty IsReportLinkedProperty =
                DependencyProperty.Register(
                    "IsReportLinked",
                    typeof(bool),
                    typeof(DashboardEjCard),
                    new PropertyMetadata(true));

        /// <summary>
        ///   The CardWidth Dependency property is used to Represent the CardWidth.
        /// </summary>
        public static readonly DependencyProperty CardWidthProperty =
                    DependencyProperty.Register(
                    "CardWidth",
                    typeof(double),
                    typeof(DashboardEjCard),
                    new PropertyMetadata(150.0));

        /// <summary>
        ///   The CardHeight Dependency property is used to Represent the CardHeight.
        /// </summary>
        public static readonly DependencyProperty CardHeightProperty =
                    DependencyProperty.Register(
                    "CardHeight",
                    typeof(double),
                    typeof(DashboardEjCard),
                    new PropertyMetadata(300.0));

        /// <summary>
        ///   The ActualValueAlignment Dependency property is used to Represent and align the ActualValueContainer.
        /// </summary>
        public static readonly DependencyProperty ActualValueAlignmentProperty =
            DependencyProperty.Register(
                "ActualValueAlignment",
                typeof(string),
                typeof(DashboardEjCard),
                new PropertyMetadata("right", delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                {
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null && Args.NewValue != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        // Alignment edits mark the layout as user-set, separate from the dirty
                        // flag.
                        dashboardEJCard.IsUserSet = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "ActualValueAlignment", Args.OldValue, Args.NewValue);
                        // Alignment values are lower-cased for the browser and sent under a
                        // Position key, not the property name.
                        dashboardEJCard.InjectPropertyToBrowser("ActualValuePosition", ToScriptLiteral(Args.NewValue.ToString().ToLowerInvariant()));
                    }
                }));

        /// <summary>
        ///   The PrimaryValueAlignment Dependency property is used to Represent and align the PrimaryValueContainer.
        /// </summary>
        public static readonly DependencyProperty PrimaryValueAlignmentProperty =
            DependencyProperty.Register(
                "PrimaryValueAlignment",
                typeof(string),
                typeof(DashboardEjCard),
                new PropertyMetadata("right", delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                    if (dashboardEJCard != null && args.NewValue != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.IsUserSet = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "PrimaryValueAlignment", args.OldValue, args.NewValue);
                        dashboardEJCard.InjectPropertyToBrowser("PrimaryValuePosition", ToScriptLiteral(args.NewValue.ToString().ToLowerInvariant()));
                    }
                }));

        /// <summary>
        ///   The SecondaryValueAlignment Dependency property is used to Represent and align the SecondaryValueContainer.
        /// </summary>
        public static readonly DependencyProperty SecondaryValueAlignmentProperty =
            DependencyProperty.Register(
                "SecondaryValueAlignment",
                typeof(string),
                typeof(DashboardEjCard),
                new PropertyMetadata("right", delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                    if (dashboardEJCard != null && args.NewValue != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.IsUserSet = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "SecondaryValueAlignment", args.OldValue, args.NewValue);
                        dashboardEJCard.InjectPropertyToBrowser("SecondaryValuePosition", ToScriptLiteral(args.NewValue.ToString().ToLowerInvariant()));
                    }
                }));

        /// <summary>
        ///   The AdditionalValueAlignment Dependency property is used to Represent and align the AdditionalValueContainer.
        /// </summary>
        public static readonly DependencyProperty AdditionalValueAlignmentProperty =
            DependencyProperty.Register(
                "AdditionalValueAlignment",
                typeof(string),
                typeof(DashboardEjCard),
                new PropertyMetadata("right", delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                    if (dashboardEJCard != null && args.NewValue != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.IsUserSet = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "AdditionalValueAlignment", args.OldValue, args.NewValue);
                        dashboardEJCard.InjectPropertyToBrowser("AdditionalValuePosition", ToScriptLiteral(args.NewValue.ToString().ToLowerInvariant()));
                    }
                }));

        /// <summary>
        ///   The IsUniformFontSize Dependency property is used to Represent that all three containers should have equal font size.
        /// </summary>
        public static readonly DependencyProperty IsUniformFontSizeProperty =
                        DependencyProperty.Register(
                            "IsUniformFontSize",
                            typeof(bool),
                            typeof(DashboardEjCard),
                            new PropertyMetadata(true, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
                            {
                                DashboardEjCard dashboardEJCard = obj as DashboardEjCard;

                                if (dashboardEJCard != null && args.NewValue != null)
                                {
                                    dashboardEJCard.IsDirty = true;
                                    dashboardEJCard.IsUserSet = true;

                                    // Remembers that compact view was already off when uniform
                                    // font size was switched off. Without the flag, switching
                                    // uniform back on would also switch compact view on.
                                    if (!dashboardEJCard.isCompactViewChanged && !dashboardEJCard.EnableCompactView && !(bool)args.NewValue)
                                    {
                                        dashboardEJCard.isCompactViewChanged = true;
                                    }

                                    // Compact view follows the uniform-font setting. Each
                                    // assignment runs the EnableCompactView callback, which
                                    // records its own undo entry and injects its own value.
                                    dashboardEJCard.EnableCompactView = (bool)args.NewValue;

                                    // When the flag is set, uniform turned back on restores
                                    // compact view to off and clears the flag. So if compact view
                                    // was off before, toggling uniform off and on leaves it off.
                                    if (dashboardEJCard.isCompactViewChanged && dashboardEJCard.EnableCompactView)
                                    {
                                        dashboardEJCard.isCompactViewChanged = false;
                                        dashboardEJCard.EnableCompactView = false;
                                    }

                                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "IsUniformFontSize", args.OldValue, args.NewValue);
                                    // Uniform font size changes the layout of every value block,
                                    // so the card is fully refreshed rather than patched through
                                    // one injected property.
                                    dashboardEJCard.Refresh();
                                }
                            }));

        /// <summary>
        ///   The ActualValueForeground Dependency property is used to Represent the ActualValueForeground color.
        /// </summary>
        public static readonly DependencyProperty ActualValueForegroundProperty =
            DependencyProperty.Register(
                "ActualValueForeground",
                typeof(SolidColorBrush),
                typeof(DashboardEjCard),
                new PropertyMetadata(new BrushConverter().ConvertFromString("#FF686262") as SolidColorBrush, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                {
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null && Args.NewValue != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "ActualValueForeground", Args.OldValue, Args.NewValue);
                        // Brush.ToString() gives #AARRGGBB, and Remove(1, 2) drops the two alpha
                        // digits so the browser gets #RRGGBB. For example, #FF686262 becomes
                        // #686262. Any transparency in the brush is not passed to the card.
                        dashboardEJCard.InjectPropertyToBrowser("ActualValueForeground", "'" + Args.NewValue.ToString().Remove(1, 2) + "'");
                    }
                }));

        /// <summary>
        ///   The ActualValueFontSize Dependency property is used to Represent the ActualValueFontSize.
        /// </summary>
        public static readonly DependencyProperty ActualValueFontSizeProperty =
                    DependencyProperty.Register(
                    "ActualValueFontSize",
                    typeof(String),
                    typeof(DashboardEjCard),
                    new PropertyMetadata("28", delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                    {
                        DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                        if (dashboardEJCard != null)
                        {
                            dashboardEJCard.IsDirty = true;
                            // Font sizes are stored as strings, for example the default "28". A
                            // change triggers a full refresh instead of a single browser
                            // injection.
                            dashboardEJCard.Refresh();
                        }
                    }));

        /// <summary>
        ///   The HeaderForeground Dependency property is used to Represent the Header Textbox color.
        /// </summary>
        public static readonly DependencyProperty HeaderForegroundProperty =
            DependencyProperty.Register(
                "HeaderForeground",
                typeof(SolidColorBrush),
                typeof(DashboardEjCard),
                new PropertyMetadata(new BrushConverter().ConvertFromString("#FF686262") as SolidColorBrush, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                {
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null && Args.NewValue != null)
                    {
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "HeaderForeground", Args.OldValue, Args.NewValue);
                        dashboardEJCard.IsDirty = true;
                        // Same #AARRGGBB to #RRGGBB trim as the actual value colour, so header
                        // alpha is dropped too.
                        dashboardEJCard.InjectPropertyToBrowser("HeaderForeground", "'" + Args.NewValue.ToString().Remove(1, 2) + "'");
                    }
                }));

        /// <summary>
        ///   The HeaderFontSize Dependency property is used to Represent the Header Textbox fontsize.
        /// </summary>
        public static readonly DependencyProperty HeaderFontSizeProperty =
            DependencyProperty.Register(
                "HeaderFontSize",
                typeof(String),
                typeof(DashboardEjCard),
                new PropertyMetadata("28", delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                {
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.Refresh();
                    }
                }));

        /// <summary>
        ///   The HeaderPosition Dependency property is used to Represent the HeaderPosition.
        /// </summary>
        public static readonly DependencyProperty HeaderPositionProperty =
            DependencyProperty.Register(
                "HeaderPosition",
                typeof(string),
                typeof(DashboardEjCard),
                new PropertyMetadata("left", delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                {
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null && Args.NewValue != null)
                    {
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "HeaderPosition", Args.OldValue, Args.NewValue);
                        dashboardEJCard.IsDirty = true;
                        // Unlike the value alignments, header position is sent upper-cased.
                        dashboardEJCard.InjectPropertyToBrowser("HeaderPosition", ToScriptLiteral(Args.NewValue.ToString().ToUpperInvariant()));
                    }
                }));

        /// <summary>
        ///   The SubtitleForeground Dependency property is used to Represent the Subtitle Textbox color.
        /// </summary>
        public static readonly DependencyProperty SubtitleForegroundProperty =
            DependencyProperty.Register(
                "SubtitleForeground",
                typeof(SolidColorBrush),
                typeof(DashboardEjCard),
                new PropertyMetadata(new BrushConverter().ConvertFromString("#FF686262") as SolidColorBrush, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                {
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null && Args.NewValue != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "SubtitleForeground", Args.OldValue, Args.NewValue);
                        // Alpha is dropped here as well, so the subtitle colour reaches the
                        // browser as #RRGGBB.
                        dashboardEJCard.InjectPropertyToBrowser("SubtitleForeground", "'" + Args.NewValue.ToString().Remove(1, 2) + "'");
                    }
                }));

        /// <summary>
        ///   The SubtitleText Dependency property is used to Represent the Subtitle Text.
        /// </summary>
        public static readonly DependencyProperty SubtitleTextProperty =
        DependencyProperty.Register(
            "SubtitleText",
            typeof(string),
            typeof(DashboardEjCard),
            new PropertyMetadata(string.Empty, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
            {
                DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                if (dashboardEJCard != null && Args.NewValue != null)
                {
                    dashboardEJCard.IsDirty = true;
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "SubtitleText", Args.OldValue, Args.NewValue);
                    // Parameter columns are injected before the subtitle text, so parameter
                    // references in it can resolve.
                    dashboardEJCard.InjectParaColumns();
                    dashboardEJCard.InjectPropertyToBrowser("SubtitleText", ToScriptLiteral(Args.NewValue.ToString()));
                }
            }));

        /// <summary>
        ///   The SubtitleVisibility Dependency property is used to Represent the SubtitleVisibility.
        /// </summary>
        public static readonly DependencyProperty SubtitleVisibilityProperty =
        DependencyProperty.Register(
            "SubtitleVisibility",
            typeof(bool),
            typeof(DashboardEjCard),
            new PropertyMetadata(false, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
            {
                DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                if (dashboardEJCard != null && Args.NewValue != null)
                {
                    dashboardEJCard.IsDirty = true;
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "SubtitleVisibility", Args.OldValue, Args.NewValue);
                    dashboardEJCard.InjectParaColumns();
                    // The current subtitle text is re-sent when visibility changes, so the browser
                    // has the text before it is shown.
                    dashboardEJCard.InjectPropertyToBrowser("SubtitleText", ToScriptLiteral(dashboardEJCard.SubtitleText));
                    dashboardEJCard.InjectPropertyToBrowser("SubtitleVisibility", Args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>
        ///   The HeaderText Dependency property is used to Represent the Header Text.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty =
                    DependencyProperty.Register(
                        "HeaderText",
                        typeof(string),
                        typeof(DashboardEjCard),
                        new PropertyMetadata(string.Empty, delegate (DependencyObject sender, DependencyPropertyChangedEventArgs args)
                        {
                            DashboardEjCard dashboardEJCard = sender as DashboardEjCard;
                            if (dashboardEJCard != null && args.NewValue != null)
                            {
                                // The new header becomes the container header only when there is
                                // no custom header text, no series field, and the text is not the
                                // generated "Actual vs Target" label. That check is
                                // case-insensitive and ignores spaces, so "Actual VS Target" also
                                // matches.
                                dashboardEJCard.ContainerHeader = string.IsNullOrEmpty(dashboardEJCard.CustomHeaderText) && args.NewValue != null && Convert.ToString(args.NewValue, CultureInfo.InvariantCulture).Replace(" ", "").ToLower(CultureInfo.InvariantCulture) != "actualvstarget" && !dashboardEJCard.HasSeriesField ? (string)args.NewValue : dashboardEJCard.HeaderText;
                            }
                        }));

        /// <summary>
        ///   The CustomHeaderText Dependency property is used to Represent the Custom Header Text.
        /// </summary>
        public static readonly DependencyProperty CustomHeaderTextProperty =
        DependencyProperty.Register(
            "CustomHeaderText",
            typeof(string),
            typeof(DashboardEjCard),
            new PropertyMetadata(string.Empty, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
            {
                DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                if (dashboardEJCard != null && Args.NewValue != null)
                {
                    dashboardEJCard.IsDirty = true;
                    // Only an edit made after initial load, while the custom header is showing,
                    // counts as a change of the custom header text.
                    dashboardEJCard.isCustomHeaderTextChanged = !dashboardEJCard.isInitiaLoad && dashboardEJCard.CustomHeaderVisibility ? true : false;
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "CustomHeaderText", Args.OldValue, Args.NewValue);
                    // The card's Tag is used as the key of its report in the current dashboard
                    // report. The ?. only covers a missing dashboard report, not a null Tag.
                    var report = dashboardEJCard.CurrentDashboardReport?.Reports[dashboardEJCard.Tag.ToString()];
                    if (report != null)
                    {
                        // The custom header is shown only when it is non-empty and differs from
                        // the header the report would generate. Typing the generated text back in
                        // hides it.
                        dashboardEJCard.CustomHeaderVisibility = !string.IsNullOrEmpty((string)Args.NewValue) && dashboardEJCard.GenerateHeaderText(report) != (string)Args.NewValue;
                    }

                    // With a series field the header comes from the series, so the custom header
                    // is not pushed to the container or the browser.
                    if (!dashboardEJCard.HasSeriesField)
                    {
                        dashboardEJCard.ContainerHeader = Convert.ToString(Args.NewValue, CultureInfo.InvariantCulture);
                        // Parameter columns are injected first, so the header text sent next can
                        // refer to them.
                        dashboardEJCard.InjectParaColumns();
                        dashboardEJCard.InjectPropertyToBrowser("CustomHeaderText", ToScriptLiteral(Args.NewValue.ToString()));
                        dashboardEJCard.InjectPropertyToBrowser("CustomHeaderVisibility", dashboardEJCard.CustomHeaderVisibility.ToString().ToLowerInvariant());
                    }
                }
            }));

        /// <summary>
        ///   The CustomHeaderVisibilty Dependency property is used to Represent the Custom Header Text.
        /// </summary>
        public static readonly DependencyProperty CustomHeaderVisibilityProperty =
            DependencyProperty.Register(
                "CustomHeaderVisibility",
                typeof(bool),
                typeof(DashboardEjCard),
                new PropertyMetadata(false, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                {
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null && Args.NewValue != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "CustomHeaderVisibility", Args.OldValue, Args.NewValue);
                        dashboardEJCard.InjectPropertyToBrowser("CustomHeaderVisibility", Args.NewValue.ToString().ToLowerInvariant());
                    }
                }));

        /// <summary>
        ///   The SubtitleFontSize Dependency property is used to Represent the SubtitleFontSize.
        /// </summary>
        public static readonly DependencyProperty SubtitleFontSizeProperty =
                    DependencyProperty.Register(
                    "SubtitleFontSize",
                    typeof(String),
                    typeof(DashboardEjCard),
                    new PropertyMetadata("25", delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                    {
                        DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                        if (dashboardEJCard != null)
                        {
                            dashboardEJCard.IsDirty = true;
                            dashboardEJCard.Refresh();
                        }
                    }));

        /// <summary>
        ///  The CardArrangement Dependency property is used to Represent how the arrangement of child Cards should be.
        /// </summary>
        public static readonly DependencyProperty CardArrangementProperty =
            DependencyProperty.Register(
                "CardArrangement",
                typeof(CardOrientation),
                typeof(DashboardEjCard),
                new PropertyMetadata(
                    CardOrientation.AutoArrange,
                    delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                    {
                        DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                        if (dashboardEJCard != null)
                        {
                            dashboardEJCard.IsDirty = true;
                            dashboardEJCard.Refresh();
                        }
                    }));

        /// <summary>
        ///  The ArrangementCount Dependency property is used to Represent the ArrangementCount.
        /// </summary>
        public static readonly DependencyProperty ArrangementCountProperty =
            DependencyProperty.Register(
                "ArrangementCount",
                typeof(int),
                typeof(DashboardEjCard),
                new PropertyMetadata(3, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                {
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        // Assigning the value the property already holds raises no new callback in
                        // WPF, so this does not loop.
                        dashboardEJCard.ArrangementCount = (int)Args.NewValue;
                        dashboardEJCard.Refresh();
                    }
                }));

        /// <summary>
        ///  The ShowMarker Dependency property is used to show Marker of Card.
        /// </summary>
        public static readonly DependencyProperty ShowMarkerProperty =
        DependencyProperty.Register(
            "ShowMarker",
            typeof(bool),
            typeof(DashboardEjCard),
            new PropertyMetadata(true, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
                DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                if (dashboardEJCard != null)
                {
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "ShowMarker", args.OldValue, args.NewValue);
                    dashboardEJCard.IsDirty = true;
                    dashboardEJCard.InjectPropertyToBrowser("ShowMarker", args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>
        ///   The LowValueColor Dependency property is used to Represent the LowvalueColor of Chart.
        /// </summary>
        public static readonly DependencyProperty LowValueColorProperty =
                    DependencyProperty.Register(
                        "SparklineLowValueColor",
                        typeof(System.Windows.Media.SolidColorBrush),
                        typeof(DashboardEjCard),
                        new PropertyMetadata(new BrushConverter().ConvertFromString("#FF1F497D") as System.Windows.Media.SolidColorBrush, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                        {
                            DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                            if (dashboardEJCard != null && Args.NewValue != null)
                            {
                                dashboardEJCard.IsDirty = true;
                                dashboardEJCard.AddToUndoStack(dashboardEJCard, "SparklineLowValueColor", Args.OldValue, Args.NewValue);
                                // Alpha is dropped. This property is registered as
                                // "SparklineLowValueColor", not under its field name, so bindings
                                // and the undo entry use that name.
                                dashboardEJCard.InjectPropertyToBrowser("SparklineLowValueColor", "'" + Args.NewValue.ToString().Remove(1, 2) + "'");
                            }
                        }));

        /// <summary>
        ///   The HighValueColor Dependency property is used to Represent the HighValueColor of Chart.
        /// </summary>
        public static readonly DependencyProperty HighValueColorProperty =
                    DependencyProperty.Register(
                        "SparklineHighValueColor",
                        typeof(System.Windows.Media.SolidColorBrush),
                        typeof(DashboardEjCard),
                        new PropertyMetadata(new BrushConverter().ConvertFromString("#FFFFC000") as System.Windows.Media.SolidColorBrush, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                        {
                            DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                            if (dashboardEJCard != null && Args.NewValue != null)
                            {
                                dashboardEJCard.IsDirty = true;
                                dashboardEJCard.AddToUndoStack(dashboardEJCard, "SparklineHighValueColor", Args.OldValue, Args.NewValue);
                                // Alpha is dropped. The registered name is
                                // "SparklineHighValueColor", which is also the key used for undo
                                // and for the browser.
                                dashboardEJCard.InjectPropertyToBrowser("SparklineHighValueColor", "'" + Args.NewValue.ToString().Remove(1, 2) + "'");
                            }
                        }));

        /// <summary>
        ///   The SparklineOpacity Dependency property is used to Represent the RangeOpacitiy of Chart.
        /// </summary>
        public static readonly DependencyProperty SparklineOpacityProperty =
                    DependencyProperty.Register(
                        "SparklineOpacity",
                        typeof(double),
                        typeof(DashboardEjCard),
                        new PropertyMetadata(1.000, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                        {
                            DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                            if (dashboardEJCard != null && Args.NewValue != null)
                            {
                                dashboardEJCard.IsDirty = true;
                                dashboardEJCard.AddToUndoStack(dashboardEJCard, "SparklineOpacity", Args.OldValue, Args.NewValue);
                                // Opacity is sent as a quoted string. The default 1.000 is written
                                // as '1'.
                                dashboardEJCard.InjectPropertyToBrowser("SparklineOpacity", "'" + Args.NewValue.ToString() + "'");
                            }
                        }));

        /// <summary>
        ///   The SparklineType Dependency property is used to Represent the SparklineType of Chart.
        /// </summary>
        public static readonly DependencyProperty SparklineTypeProperty =
            DependencyProperty.Register("SparklineType", typeof(SparklineType), typeof(DashboardEjCard), new PropertyMetadata(SparklineType.line, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
            {
                DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                if (dashboardEJCard != null)
                {
                    dashboardEJCard.IsDirty = true;
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "SparklineType", Args.OldValue, Args.NewValue);
                    // The enum name is sent as it stands, so the default is sent as 'line'.
                    dashboardEJCard.InjectPropertyToBrowser("SparklineType", "'" + Args.NewValue.ToString() + "'");
                }
            }));

        /// <summary>
        ///   The IsCrossDataSourceFilter Dependency property is used to Represent ability for this report to be filtered when any other EJ report is working as a filter.
        /// </summary>
        public static readonly DependencyProperty IsCrossDataSourceFilterProperty =
                    DependencyProperty.Register(
                        "IsCrossDataSourceFilter",
                        typeof(bool),
                        typeof(DashboardEjCard),
                        new PropertyMetadata(true, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                        {
                            DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;

                            if (dashboardEJCard != null)
                            {
                                // This flag only marks the card dirty. It is neither injected nor
                                // recorded for undo.
                                dashboardEJCard.IsDirty = true;
                            }
                        }));

        /// <summary>
        ///   The NumberOfDecimals Dependency property is used to Represent NumberOfDecimals according to the card number format.
        /// </summary>
        public static readonly DependencyProperty NumberOfDecimalsProperty =
        DependencyProperty.Register(
        "NumberOfDecimals",
        typeof(string),
        typeof(DashboardEjCard),
        new PropertyMetadata("2", delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
        {
            DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
            if (dashboardEJCard != null)
            {
                dashboardEJCard.IsDirty = true;
                // Number formatting values are only stored and marked dirty here. They reach the
                // card on its next refresh, not through injection.
                dashboardEJCard.NumberOfDecimals = (string)Args.NewValue;
            }
        }));

        /// <summary>
        ///   The HasTarget Dependency property is used to determine whether the target field is configured.
        /// </summary>
        public static readonly DependencyProperty HasTargetProperty =
        DependencyProperty.Register(
        "HasTarget",
        typeof(bool),
        typeof(DashboardEjCard),
        new PropertyMetadata(false));

        /// <summary>
        ///   The DataConfigured Dependency property is used to determine whether the fields are configured.
        /// </summary>
        public static readonly DependencyProperty DataConfiguredtProperty =
        DependencyProperty.Register(
        "DataConfigured",
        typeof(bool),
        typeof(DashboardEjCard),
        new PropertyMetadata(false));

        /// <summary>
        ///   The HasSparkline Dependency property is used to determine whether the sparkline field is configured.
        /// </summary>
        public static readonly DependencyProperty HasSparklineProperty =
        DependencyProperty.Register(
        "HasSparkline",
        typeof(bool),
        typeof(DashboardEjCard),
        new PropertyMetadata(false));

        /// <summary>
        ///  The AbbreviationType Dependency property is used to Represent AbbreviationType according to the card number format.
        /// </summary>
        public static readonly DependencyProperty AbbreviationTypeProperty =
           DependencyProperty.Register(
           "AbbreviationType",
           typeof(string),
           typeof(DashboardEjCard),
           new PropertyMetadata("auto", delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
           {
               DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
               if (dashboardEJCard != null)
               {
                   dashboardEJCard.IsDirty = true;
                   dashboardEJCard.AbbreviationType = (string)Args.NewValue;
               }
           }));

        /// <summary>
        ///   The Culture Dependency property is used to Represent Culture according to the card number format.
        /// </summary>
        public static readonly DependencyProperty CultureProperty =
                               DependencyProperty.Register(
                               "Culture",
                               typeof(string),
                               typeof(DashboardEjCard),
                               new PropertyMetadata("en-US", delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                               {
                                   DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                                   if (dashboardEJCard != null)
                                   {
                                       dashboardEJCard.IsDirty = true;
                                       dashboardEJCard.Culture = (string)Args.NewValue;
                                   }
                               }));

        /// <summary>
        ///   The Format Dependency property is used to Represent Chart NumberFormat.
        /// </summary>
        public static readonly DependencyProperty FormatProperty =
                               DependencyProperty.Register(
                               "Format",
                               typeof(string),
                               typeof(DashboardEjCard),
                               new PropertyMetadata("number", delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                               {
                                   DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;

                                   if (dashboardEJCard != null)
                                   {
                                       dashboardEJCard.IsDirty = true;
                                       dashboardEJCard.Format = (string)Args.NewValue;
                                   }
                               }));

        /// <summary>
        ///   The CustomTextProperties Dependency property is used to Represent the Custom text properties for header text.
        /// </summary>
        public static readonly DependencyProperty CustomHeaderPropertiesProperty =
                               DependencyProperty.Register(
                               "CustomHeaderProperties",
                               typeof(TextProperties),
                               typeof(DashboardEjCard),
                               new PropertyMetadata(null, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                               {
                                   DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;

                                   if (dashboardEJCard != null)
                                   {
                                       dashboardEJCard.IsDirty = true;
                                       dashboardEJCard.CustomHeaderProperties = (TextProperties)Args.NewValue;
                                       dashboardEJCard.Refresh();
                                   }
                               }));

        /// <summary>
        ///   The VariationType Dependency property is used to Represent the card's Range type.
        /// </summary>
        public static readonly DependencyProperty VariationTypeProperty =
                               DependencyProperty.Register(
                               "VariationType",
                               typeof(string),
                               typeof(DashboardEjCard),
                               new PropertyMetadata("percentoftarget", delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                               {
                                   DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;

                                   if (dashboardEJCard != null)
                                   {
                                       dashboardEJCard.IsDirty = true;

                                       if (!dashboardEJCard.IsApplied)
                                       {
                                           // The range type is derived only while no range has
                                           // been applied. Any variation type containing
                                           // "percent", such as the default "percentoftarget",
                                           // gives Percentage; anything else gives Actual. This
                                           // needs CustomRangeSettings to be set.
                                           dashboardEJCard.CustomRangeSettings.RangeType = Args.NewValue.ToString().Contains("percent") ? RangeType.Percentage : RangeType.Actual;
                                       }

                                       // The variation type changes the figures the card shows, so
                                       // a full refresh follows.
                                       dashboardEJCard.Refresh();
                                   }
                               }));

        /// <summary>
        ///   The CardBGProperties Dependency property is used to Represent the Custom Background properties for card background.
        /// </summary>
        public static readonly DependencyProperty CardBGPropertiesProperty =
                       DependencyProperty.Register(
                       "CardBGProperties",
                       typeof(BackgroundProperties),
                       typeof(DashboardEjCard),
                       new PropertyMetadata(null, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                       {
                           DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;

                           if (dashboardEJCard != null)
                           {
                               dashboardEJCard.IsDirty = true;
                               dashboardEJCard.CardBGProperties = (BackgroundProperties)Args.NewValue;
                               dashboardEJCard.Refresh();
                           }
                       }));

        /// <summary>
        ///   The ActualValueProperties Dependency property is used to Represent the Custom text properties for ActualValue.
        /// </summary>
        public static readonly DependencyProperty ActualValuePropertiesProperty =
                              DependencyProperty.Register(
                              "ActualValueProperties",
                              typeof(CardInput),
                              typeof(DashboardEjCard),
                              new PropertyMetadata(null, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                              {
                                  DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;

                                  if (dashboardEJCard != null)
                                  {
                                      dashboardEJCard.IsDirty = true;
                                      dashboardEJCard.ActualValueProperties = (CardInput)Args.NewValue;

                                      // The first assignment, where the old value is null, does
                                      // not refresh. Only later replacements redraw the card.
                                      if (Args.OldValue != null)
                                      {
                                          dashboardEJCard.Refresh();
                                      }
                                  }
                              }));

        /// <summary>
        ///   The TargetValueProperties Dependency property is used to Represent the Custom text properties for TargetValue.
        /// </summary>
        public static readonly DependencyProperty TargetValuePropertiesProperty =
                             DependencyProperty.Register(
                             "TargetValueProperties",
                             typeof(CardInput),
                             typeof(DashboardEjCard),
                             new PropertyMetadata(null, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                             {
                                 DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;

                                 if (dashboardEJCard != null)
                                 {
                                     dashboardEJCard.IsDirty = true;
                                     dashboardEJCard.TargetValueProperties = (CardInput)Args.NewValue;

                                     // Same rule as for the actual value: the initial assignment
                                     // from null skips the refresh.
                                     if (Args.OldValue != null)
                                     {
                                         dashboardEJCard.Refresh();
                                     }
                                 }
                             }));

        /// <summary>
        ///   The SubtitleProperties Dependency property is used to Represent the Custom text properties for Subtitle.
        /// </summary>
        public static readonly DependencyProperty SubtitlePropertiesProperty =
                           DependencyProperty.Register(
                           "SubtitleProperties",
                           typeof(TextProperties),
                           typeof(DashboardEjCard),
                           new PropertyMetadata(null, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                           {
                               DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;

                               if (dashboardEJCard != null)
                               {
                                   dashboardEJCard.IsDirty = true;
                                   dashboardEJCard.SubtitleProperties = (TextProperties)Args.NewValue;

                                   // Unlike the value inputs, subtitle properties refresh even on
                                   // their first assignment.
                                   dashboardEJCard.Refresh();
                               }
                           }));

        /// <summary>
        ///   The ShowIndicatorOnly Dependency property is used to to determine to show indicator only.
        /// </summary>
        public static readonly DependencyProperty ShowIndicatorOnlyProperty =
                                       DependencyProperty.Register(
                                       "ShowIndicatorOnly",
                                       typeof(bool),
                                       typeof(DashboardEjCard),
                                       new PropertyMetadata(false, delegate (DependencyObject Obj, DependencyPropertyChangedEventArgs Args)
                                       {
                                           DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                                           if (dashboardEJCard != null && Args.NewValue != null)
                                           {
                                               dashboardEJCard.AddToUndoStack(dashboardEJCard, "ShowIndicatorOnly", Args.OldValue, Args.NewValue);
                                               dashboardEJCard.IsDirty = true;
                                               // The property is ShowIndicatorOnly, but the browser
                                               // key is "ShowIndicator".
                                               dashboardEJCard.InjectPropertyToBrowser("ShowIndicator", Args.NewValue.ToString().ToLowerInvariant());
                                           }
                                       }));

        /// <summary>
        ///   The ActualValueVisibility Dependency property is used to Represent the ActualValue visibility.
        /// </summary>
        public static readonly DependencyProperty ActualValueVisibilityProperty =
        DependencyProperty.Register(
            "ActualValueVisibility",
            typeof(bool),
            typeof(DashboardEjCard),
            new PropertyMetadata(true, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
                DashboardEjCard dashboardEJCard = obj as DashboardEjCard;

                if (dashboardEJCard != null && args.NewValue != null)
                {
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "ActualValueVisibility", args.OldValue, args.NewValue);
                    dashboardEJCard.IsDirty = true;
                    // The remaining blocks are repositioned before the browser is told about the
                    // visibility change, so a hidden block does not leave a gap.
                    dashboardEJCard.ApplyPosition();
                    dashboardEJCard.InjectPropertyToBrowser("ActualValueVisibility", args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>
        ///   The PrimaryValueVisibility Dependency property is used to Represent the PrimaryValue visibility.
        /// </summary>
        public static readonly DependencyProperty PrimaryValueVisibilityProperty =
        DependencyProperty.Register(
            "PrimaryValueVisibility",
            typeof(bool),
            typeof(DashboardEjCard),
            new PropertyMetadata(true, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
                DashboardEjCard dashboardEJCard = obj as DashboardEjCard;

                if (dashboardEJCard != null && args.NewValue != null)
                {
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "PrimaryValueVisibility", args.OldValue, args.NewValue);
                    dashboardEJCard.IsDirty = true;
                    dashboardEJCard.ApplyPosition();
                    dashboardEJCard.InjectPropertyToBrowser("PrimaryValueVisibility", args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>
        ///   The SecondaryValueVisibility Dependency property is used to Represent the SecondaryValue visibility.
        /// </summary>
        public static readonly DependencyProperty SecondaryValueVisibilityProperty =
        DependencyProperty.Register(
            "SecondaryValueVisibility",
            typeof(bool),
            typeof(DashboardEjCard),
            new PropertyMetadata(true, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
                DashboardEjCard dashboardEJCard = obj as DashboardEjCard;

                if (dashboardEJCard != null && args.NewValue != null)
                {
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "SecondaryValueVisibility", args.OldValue, args.NewValue);
                    dashboardEJCard.IsDirty = true;
                    dashboardEJCard.ApplyPosition();
                    dashboardEJCard.InjectPropertyToBrowser("SecondaryValueVisibility", args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>
        ///   The IndicatorVisibility Dependency property is used to Represent the Indicator visibility.
        /// </summary>
        public static readonly DependencyProperty IndicatorPropertyVisibility =
           DependencyProperty.Register(
               "IndicatorVisibility",
               typeof(bool),
               typeof(DashboardEjCard),
               new PropertyMetadata(true, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
               {
                   DashboardEjCard dashboardEJCard = obj as DashboardEjCard;

                   if (dashboardEJCard != null && args.NewValue != null)
                   {
                       dashboardEJCard.AddToUndoStack(dashboardEJCard, "IndicatorVisibility", args.OldValue, args.NewValue);
                       dashboardEJCard.IsDirty = true;
                       dashboardEJCard.ApplyPosition();
                       dashboardEJCard.InjectPropertyToBrowser("IndicatorVisibility", args.NewValue.ToString().ToLowerInvariant());
                   }
               }));

        /// <summary>
        ///   The EnableCompactView Dependency property is used to Represent whether the compact view is enabled.
        /// </summary>
        public static readonly DependencyProperty EnableCompactViewVisibility =
        DependencyProperty.Register(
            "EnableCompactView",
            typeof(bool),
            typeof(DashboardEjCard),
            new PropertyMetadata(true, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
                // The field is named EnableCompactViewVisibility, but the registered name is
                // "EnableCompactView". Undo and injection use the registered name.
                DashboardEjCard dashboardEJCard = obj as DashboardEjCard;

                if (dashboardEJCard != null && args.NewValue != null)
                {
                    // Changes that come from the IsUniformFontSize callback also land here, so one
                    // uniform toggle can add several undo entries.
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "EnableCompactView", args.OldValue, args.NewValue);
                    dashboardEJCard.IsDirty = true;
                    dashboardEJCard.InjectPropertyToBrowser("EnableCompactView", args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>
        ///   The IsAdditional Dependency property is used to Represent the AdditionalValue visibility.
        /// </summary>
        public static readonly DependencyProperty IsAdditionalProperty =
        DependencyProperty.Register(
            "IsAdditional",
            typeof(bool),
            typeof(DashboardEjCard),
            new PropertyMetadata(false));

        /// <summary>
        ///  Gets or sets the Selected Filter Field Info.
        /// </summary>
        public static readonly DependencyProperty SelectedFilterInfoProperty =
                DependencyProperty.Register(
            "SelectedFilterInfo",
            typeof(List<SelectedFilterValue>),
            typeof(DashboardEjCard),
            new PropertyMetadata(null));

        /// <summary>
        ///   Writes the text as a single-quoted script string literal.
        /// </summary>
        private static string ToScriptLiteral(string text)
        {
            // Emits a single-quoted script string literal with quotes, backslashes and control
            // characters escaped, so a value can't end the literal early. A null becomes the empty
            // literal ''. For example, it's becomes 'it\'s'.
            return JsonConvert.ToString(text ?? string.Empty, '\'');
        }
    }
}
