/*
 * Holds the WPF dependency properties of a dashboard card control. These cover header, subtitle,
 * value alignment, colours, visibility, sparkline, range and number-format settings. Most change
 * callbacks follow one pattern: they mark the card dirty, record the old and new value with
 * AddToUndoStack, and pass a ready-formatted value string to InjectPropertyToBrowser. Font sizes,
 * arrangement and the style-object properties call Refresh instead and record no undo entry.
 * HasSeriesField, HeaderText, CustomHeaderText and ContainerHeader write to one another from their
 * callbacks, so the header that ends up set depends on which of them changed and whether a series
 * field is configured. Booleans go out as lower-case words, brushes as #RRGGBB in quotes, and free
 * text as single-quoted literals built by ToScriptLiteral.
 */
namespace DashboardApplication.Modules.Controls
{
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Html.ModelClasses;
    using log4net;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Base;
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
                    // The callback is static and shared by every card, so the changed object is
                    // cast back to the card type. The null test skips the body when the sender is
                    // any other type.
                    DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                    if (dashboardEJCard != null && args.NewValue != null)
                    {
                        // Switching the series field off also switches master filtering off.
                        // Switching it on leaves IsMasterFilter as it was, so a card only stops
                        // being a master filter here, never starts.
                        if (!(bool)args.NewValue && dashboardEJCard.IsMasterFilter)
                        {
                            dashboardEJCard.IsMasterFilter = false;
                        }

                        // Once the series field is removed, an existing custom header is shown
                        // again and its text and visibility are pushed out once more. When no
                        // custom text exists this block is skipped and the header is left to the
                        // HeaderText fallback below.
                        if (!(bool)args.NewValue && !string.IsNullOrEmpty(dashboardEJCard.CustomHeaderText))
                        {
                            // The text is known to be non-empty here, so visibility becomes true.
                            // Assigning it runs the CustomHeaderVisibility callback (dirty flag,
                            // undo entry, injection) only if the value actually changes, because
                            // WPF does not raise a change for an equal value.
                            dashboardEJCard.CustomHeaderVisibility = !string.IsNullOrEmpty(dashboardEJCard.CustomHeaderText);
                            // The header text is user-entered, so it goes through ToScriptLiteral.
                            // A text such as Sales 'Q1' is sent as 'Sales \'Q1\'' and cannot break
                            // out of the literal.
                            dashboardEJCard.InjectPropertyToBrowser("CustomHeaderText", ToScriptLiteral(dashboardEJCard.CustomHeaderText));
                            // Boolean.ToString gives True or False; lower-casing turns these into
                            // the script words true and false.
                            dashboardEJCard.InjectPropertyToBrowser("CustomHeaderVisibility", dashboardEJCard.CustomHeaderVisibility.ToString().ToLowerInvariant());
                        }

                        // Without a series field the container header falls back to the card's own
                        // HeaderText. Assigning ContainerHeader runs that property's callback,
                        // which may in turn rewrite CustomHeaderText.
                        if (!((bool)args.NewValue) && dashboardEJCard.HeaderText != dashboardEJCard.ContainerHeader)
                        {
                            dashboardEJCard.ContainerHeader = dashboardEJCard.HeaderText;
                        }
                    }
                }));

        /// <summary>Gets or sets the HasSeriesField dependency property.</summary>
        public bool HasSeriesField
        {
            get { return (bool)this.GetValue(HasSeriesFieldProperty); }
            set { this.SetValue(HasSeriesFieldProperty, value); }
        }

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
                    // ContainerHeader has no undo entry or dirty flag of its own. Its only effect
                    // is to derive CustomHeaderText from the new header.
                    DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                    if (dashboardEJCard != null)
                    {
                        // Looks up the enclosing DashboardControlsContainer through
                        // ResizingAdorner.FindParent. When no container is found, or it has no
                        // ControlName, the new header is not mirrored into CustomHeaderText at
                        // all.
                        DashboardControlsContainer controlsContainer = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEJCard);
                        if (controlsContainer != null && !string.IsNullOrEmpty(controlsContainer.ControlName))
                        {
                            // Both sides are trimmed before comparing, and Convert.ToString turns
                            // a null new value into an empty string. Example: ControlName "Card1 "
                            // and header " Card1" both trim to Card1, so they count as equal.
                            var isEqual = Convert.ToString(args.NewValue, CultureInfo.InvariantCulture).Trim() == controlsContainer.ControlName.Trim();
                            // A header equal to the container's name is treated as no custom
                            // header and stored as empty. Any other header is stored untrimmed,
                            // e.g. " Revenue " stays " Revenue ". Setting CustomHeaderText runs
                            // its own callback, which can set ContainerHeader again.
                            dashboardEJCard.CustomHeaderText = isEqual ? "" : Convert.ToString(args.NewValue, CultureInfo.InvariantCulture);
                        }
                    }
                }));

        /// <summary>Gets or sets the ContainerHeader dependency property.</summary>
        public string ContainerHeader
        {
            get { return (string)this.GetValue(ContainerHeaderProperty); }
            set { this.SetValue(ContainerHeaderProperty, value); }
        }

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
                    // Unlike most boolean settings here, HighIsGood marks the card dirty before
                    // recording undo. The value reaches the script side under the key
                    // HigherValueGood, not under the property's name.
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null && Args.NewValue != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        // The undo entry is keyed by the property name HighIsGood. The injection
                        // below uses a different key, so the two names have to be kept apart when
                        // either is renamed.
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "HighIsGood", Args.OldValue, Args.NewValue);
                        dashboardEJCard.InjectPropertyToBrowser("HigherValueGood", Args.NewValue.ToString().ToLowerInvariant());
                    }
                }));

        /// <summary>Gets or sets the HighIsGood dependency property.</summary>
        public bool HighIsGood
        {
            get { return (bool)this.GetValue(HighIsGoodProperty); }
            set { this.SetValue(HighIsGoodProperty, value); }
        }

        /// <summary>
        ///   The SecondaryValueType Dependency property is used to Represent the SecondaryValue Type either variance or target.
        /// </summary>
        public static readonly DependencyProperty SecondaryValueTypeProperty =
            DependencyProperty.Register("SecondaryValueType", typeof(TargetValueType), typeof(DashboardEjCard),
            new PropertyMetadata(TargetValueType.Variance, delegate (DependencyObject obj, DependencyPropertyChangedEventArgs args)
            {
                // This callback has no null test on the new value. The enum property always
                // carries a value, so the comparison below always has something to compare.
                DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                if (dashboardEJCard != null)
                {
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "SecondaryValueType", args.OldValue, args.NewValue);
                    // Only Variance maps to 'variance'; every other TargetValueType member is sent
                    // as 'target'. The quotes are added by hand rather than through
                    // ToScriptLiteral, which is enough because both words contain no quote.
                    dashboardEJCard.InjectPropertyToBrowser("SecondaryValueType", "'" + (((TargetValueType)args.NewValue == TargetValueType.Variance) ? "variance" : "target") + "'");
                }
            }));

        /// <summary>Gets or sets the SecondaryValueType dependency property.</summary>
        public TargetValueType SecondaryValueType
        {
            get { return (TargetValueType)this.GetValue(SecondaryValueTypeProperty); }
            set { this.SetValue(SecondaryValueTypeProperty, value); }
        }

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
                    // Prefix changes are recorded for undo and injected, but unlike the alignment
                    // and colour settings they do not set IsDirty here.
                    DashboardEjCard dashboardEJCard = obj as DashboardEjCard;
                    if (dashboardEJCard != null && args.NewValue != null)
                    {
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "ActualValuePrefix", args.OldValue, args.NewValue);
                        // The prefix is free text, so it is escaped into a single-quoted literal.
                        // A prefix of $ is sent as '$', and an empty prefix as ''.
                        dashboardEJCard.InjectPropertyToBrowser("ActualValuePrefix", ToScriptLiteral(args.NewValue.ToString()));
                    }
                }));

        /// <summary>Gets or sets the ActualValuePrefix dependency property.</summary>
        public string ActualValuePrefix
        {
            get { return (string)this.GetValue(ActualValuePrefixProperty); }
            set { this.SetValue(ActualValuePrefixProperty, value); }
        }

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
                        // Mirrors the actual-value prefix: an undo entry keyed TargetValuePrefix,
                        // then the escaped text injected under the same key. A prefix such as USD
                        // goes out as 'USD'.
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "TargetValuePrefix", args.OldValue, args.NewValue);
                        dashboardEJCard.InjectPropertyToBrowser("TargetValuePrefix", ToScriptLiteral(args.NewValue.ToString()));
                    }
                }));

        /// <summary>Gets or sets the TargetValuePrefix dependency property.</summary>
        public string TargetValuePrefix
        {
            get { return (string)this.GetValue(TargetValuePrefixProperty); }
            set { this.SetValue(TargetValuePrefixProperty, value); }
        }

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
                        // Hiding or showing the whole header section is undoable and injected as
                        // true or false. No Refresh is done, so the change reaches the card only
                        // through the injected value.
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "ShowHeader", args.OldValue, args.NewValue);
                        dashboardEJCard.InjectPropertyToBrowser("ShowHeader", args.NewValue.ToString().ToLowerInvariant());
                    }
                }));

        /// <summary>Gets or sets the ShowHeader dependency property.</summary>
        public bool ShowHeader
        {
            get { return (bool)this.GetValue(ShowHeaderProperty); }
            set { this.SetValue(ShowHeaderProperty, value); }
        }

        /// <summary>
        /// CustomRangeSettings is the set of <see cref="CustomRangeSettings"/> object.
        /// </summary>
        public static readonly DependencyProperty CustomRangeSettingsProperty =
            DependencyProperty.Register(
                "CustomRangeSettings",
                typeof(Syncfusion.Dashboard.Base.Serialization.CustomRangeSettings),
                typeof(DashboardEjCard),
                new PropertyMetadata(null));

        /// <summary>Gets or sets the CustomRangeSettings dependency property.</summary>
        public Syncfusion.Dashboard.Base.Serialization.CustomRangeSettings CustomRangeSettings
        {
            // The default is null, so no range settings object exists until one is assigned. The
            // VariationType callback writes CustomRangeSettings.RangeType, so this must be set
            // before VariationType changes while IsApplied is false.
            get { return (Syncfusion.Dashboard.Base.Serialization.CustomRangeSettings)this.GetValue(CustomRangeSettingsProperty); }
            set { this.SetValue(CustomRangeSettingsProperty, value); }
        }

        /// <summary>
        /// CardRangeSettings is the set of <see cref="CardRangeSettings"/> object.
        /// </summary>
        public static readonly DependencyProperty CardRangeSettingsProperty =
           DependencyProperty.Register(
               "CardRangeSettings",
               typeof(ObservableCollection<CardRangeSettings>),
               typeof(DashboardEjCard),
               new PropertyMetadata(null));

        /// <summary>Gets or sets the CardRangeSettings dependency property.</summary>
        public ObservableCollection<CardRangeSettings> CardRangeSettings
        {
            // Starts as null rather than an empty collection. It has no change callback, so
            // replacing the collection neither marks the card dirty nor records undo; changes
            // inside the collection are not observed here either.
            get { return (ObservableCollection<CardRangeSettings>)this.GetValue(CardRangeSettingsProperty); }
            set { this.SetValue(CardRangeSettingsProperty, value); }
        }

        /// <summary>
        ///   The RangeType Dependency property is used to Represent the CustomRange's type.
        /// </summary>
        public static readonly DependencyProperty RangeTypeProperty =
            DependencyProperty.Register("RangeType", typeof(RangeType), typeof(DashboardEjCard),
            new PropertyMetadata(RangeType.Actual));

        /// <summary>Gets or sets the RangeType dependency property.</summary>
        public RangeType RangeType
        {
            // Defaults to Actual and has no change callback. Setting it does not mark the card
            // dirty, record undo or inject anything.
            get { return (RangeType)this.GetValue(RangeTypeProperty); }
            set { this.SetValue(RangeTypeProperty, value); }
        }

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
                            // Switching custom ranges on or off is undoable and injected as a
                            // lower-case boolean. The range details themselves live in
                            // CustomRangeSettings and CardRangeSettings, which inject nothing from
                            // this class.
                            dashboardEJCard.AddToUndoStack(dashboardEJCard, "IsCustomRange", args.OldValue, args.NewValue);
                            dashboardEJCard.InjectPropertyToBrowser("IsCustomRange", args.NewValue.ToString().ToLowerInvariant());
                        }
                    }));

        /// <summary>Gets or sets the IsCustomRange dependency property.</summary>
        public bool IsCustomRange
        {
            get { return (bool)this.GetValue(IsCustomRangeProperty); }
            set { this.SetValue(IsCustomRangeProperty, value); }
        }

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

        /// <summary>Gets or sets the CardWidth dependency property.</summary>
        public double CardWidth
        {
            // Defaults to 150 and has no change callback. A new width takes effect only where
            // other code reads CardWidth.
            get { return (double)this.GetValue(CardWidthProperty); }
            set { this.SetValue(CardWidthProperty, value); }
        }

        /// <summary>
        ///   The CardHeight Dependency property is used to Represent the CardHeight.
        /// </summary>
        public static readonly DependencyProperty CardHeightProperty =
                    DependencyProperty.Register(
                    "CardHeight",
                    typeof(double),
                    typeof(DashboardEjCard),
                    new PropertyMetadata(300.0));

        /// <summary>Gets or sets the CardHeight dependency property.</summary>
        public double CardHeight
        {
            // Defaults to 300, twice the default width, and like CardWidth it has no change
            // callback.
            get { return (double)this.GetValue(CardHeightProperty); }
            set { this.SetValue(CardHeightProperty, value); }
        }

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
                    // Every alignment setting follows this pattern. It sets IsDirty and also
                    // IsUserSet, records undo under the property name, and injects under a
                    // different key ending in Position.
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null && Args.NewValue != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.IsUserSet = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "ActualValueAlignment", Args.OldValue, Args.NewValue);
                        // The alignment is lower-cased before quoting, so Right and RIGHT both go
                        // out as 'right'. The registered default "right" is already in that form.
                        dashboardEJCard.InjectPropertyToBrowser("ActualValuePosition", ToScriptLiteral(Args.NewValue.ToString().ToLowerInvariant()));
                    }
                }));

        /// <summary>Gets or sets the ActualValueAlignment dependency property.</summary>
        public string ActualValueAlignment
        {
            get { return (string)this.GetValue(ActualValueAlignmentProperty); }
            set { this.SetValue(ActualValueAlignmentProperty, value); }
        }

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
                        // IsUserSet is raised on every primary alignment change, including when
                        // undo sets the value back. The flag only ever goes to true in this class.
                        dashboardEJCard.IsUserSet = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "PrimaryValueAlignment", args.OldValue, args.NewValue);
                        // The script key is PrimaryValuePosition while the undo key is
                        // PrimaryValueAlignment. A value of Left is sent as 'left'.
                        dashboardEJCard.InjectPropertyToBrowser("PrimaryValuePosition", ToScriptLiteral(args.NewValue.ToString().ToLowerInvariant()));
                    }
                }));

        /// <summary>Gets or sets the PrimaryValueAlignment dependency property.</summary>
        public string PrimaryValueAlignment
        {
            get { return (string)this.GetValue(PrimaryValueAlignmentProperty); }
            set { this.SetValue(PrimaryValueAlignmentProperty, value); }
        }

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
                        // Sent under SecondaryValuePosition and lower-cased first. For example
                        // Center becomes 'center'; any text is accepted, since the property is a
                        // plain string with no validation.
                        dashboardEJCard.InjectPropertyToBrowser("SecondaryValuePosition", ToScriptLiteral(args.NewValue.ToString().ToLowerInvariant()));
                    }
                }));

        /// <summary>Gets or sets the SecondaryValueAlignment dependency property.</summary>
        public string SecondaryValueAlignment
        {
            get { return (string)this.GetValue(SecondaryValueAlignmentProperty); }
            set { this.SetValue(SecondaryValueAlignmentProperty, value); }
        }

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
                        // The additional value's alignment goes out under AdditionalValuePosition.
                        // It is injected regardless of IsAdditional, which governs whether that
                        // value is shown.
                        dashboardEJCard.InjectPropertyToBrowser("AdditionalValuePosition", ToScriptLiteral(args.NewValue.ToString().ToLowerInvariant()));
                    }
                }));

        /// <summary>Gets or sets the AdditionalValueAlignment dependency property.</summary>
        public string AdditionalValueAlignment
        {
            get { return (string)this.GetValue(AdditionalValueAlignmentProperty); }
            set { this.SetValue(AdditionalValueAlignmentProperty, value); }
        }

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
                                // Uniform font size and compact view are linked. This callback
                                // drives EnableCompactView and uses the isCompactViewChanged field
                                // to remember one case across calls.
                                DashboardEjCard dashboardEJCard = obj as DashboardEjCard;

                                if (dashboardEJCard != null && args.NewValue != null)
                                {
                                    dashboardEJCard.IsDirty = true;
                                    dashboardEJCard.IsUserSet = true;

                                    // The flag is raised only when uniform sizing is switched off
                                    // while compact view is already off and the flag is clear.
                                    // Example: EnableCompactView false, flag false, new value
                                    // false makes the flag true.
                                    if (!dashboardEJCard.isCompactViewChanged && !dashboardEJCard.EnableCompactView && !(bool)args.NewValue)
                                    {
                                        dashboardEJCard.isCompactViewChanged = true;
                                    }

                                    // Compact view follows the new uniform-size value: false turns
                                    // it off and true turns it on. Each actual change runs the
                                    // EnableCompactView callback, with its own undo entry and
                                    // injection.
                                    dashboardEJCard.EnableCompactView = (bool)args.NewValue;

                                    // This restores compact view to off when the earlier case was
                                    // recorded. Trace: flag true, new value true sets
                                    // EnableCompactView to true at the line above, then here both
                                    // are reset to false. That briefly switches compact view on
                                    // and off, so its callback runs twice.
                                    if (dashboardEJCard.isCompactViewChanged && dashboardEJCard.EnableCompactView)
                                    {
                                        dashboardEJCard.isCompactViewChanged = false;
                                        dashboardEJCard.EnableCompactView = false;
                                    }

                                    // The undo entry for IsUniformFontSize is recorded after any
                                    // compact-view entries raised above, so those sit beneath it
                                    // in the undo history.
                                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "IsUniformFontSize", args.OldValue, args.NewValue);
                                    // Font sizing is not injected as a single value. The whole
                                    // card is refreshed so every container's size is recomputed.
                                    dashboardEJCard.Refresh();
                                }
                            }));

        /// <summary>Gets or sets the IsUniformFontSize dependency property.</summary>
        public bool IsUniformFontSize
        {
            get { return (bool)this.GetValue(IsUniformFontSizeProperty); }
            set { this.SetValue(IsUniformFontSizeProperty, value); }
        }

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
                    // The default brush is built once, when the class's static fields are
                    // initialised, from #FF686262. That same instance is the default for every
                    // card.
                    DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                    if (dashboardEJCard != null && Args.NewValue != null)
                    {
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "ActualValueForeground", Args.OldValue, Args.NewValue);
                        // Brush.ToString gives #AARRGGBB, and Remove(1, 2) drops the two alpha
                        // digits after #. For example #FF686262 becomes #686262 and is sent quoted
                        // as '#686262'. Any transparency in the chosen colour is therefore not
                        // passed on.
                        dashboardEJCard.InjectPropertyToBrowser("ActualValueForeground", "'" + Args.NewValue.ToString().Remove(1, 2) + "'");
                    }
                }));

        /// <summary>Gets or sets the ActualValueForeground dependency property.</summary>
        public SolidColorBrush ActualValueForeground
        {
            get { return (SolidColorBrush)this.GetValue(ActualValueForegroundProperty); }
            set { this.SetValue(ActualValueForegroundProperty, value); }
        }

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
                        // Font sizes are strings, such as the default "28", not numbers. A change
                        // only sets the dirty flag and refreshes, and records no undo entry.
                        DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                        if (dashboardEJCard != null)
                        {
                            dashboardEJCard.IsDirty = true;
                            dashboardEJCard.Refresh();
                        }
                    }));

        /// <summary>Gets or sets the ActualValueFontSize dependency property.</summary>
        public String ActualValueFontSize
        {
            get { return (String)this.GetValue(ActualValueFontSizeProperty); }
            set { this.SetValue(ActualValueFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets the font size of the variation value: the card draws it with the actual value's
        /// size.
        /// </summary>
        public String VariationValueFontSize
        {
            get { return ActualValueFontSize; }
        }

        /// <summary>
        /// Gets the colour of the variation value ("#RRGGBB"): the card draws it with the actual
        /// value's colour.
        /// </summary>
        public String VariationValueForeground
        {
            // For the default brush #FF686262 this returns #686262, the same text that is injected
            // for ActualValueForeground.
            get { return ActualValueForeground.ToString().Remove(1, 2); }
        }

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
                        // Same colour handling as the actual value: an undo entry, then the
                        // alpha-stripped colour, e.g. #FF0000FF is sent as '#0000FF'.
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "HeaderForeground", Args.OldValue, Args.NewValue);
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.InjectPropertyToBrowser("HeaderForeground", "'" + Args.NewValue.ToString().Remove(1, 2) + "'");
                    }
                }));

        /// <summary>Gets or sets the HeaderForeground dependency property.</summary>
        public SolidColorBrush HeaderForeground
        {
            get { return (SolidColorBrush)this.GetValue(HeaderForegroundProperty); }
            set { this.SetValue(HeaderForegroundProperty, value); }
        }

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
                        // Like the other font sizes, a header size change triggers a full Refresh
                        // instead of an injected value, with "28" as the starting size.
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.Refresh();
                    }
                }));

        /// <summary>Gets or sets the HeaderFontSize dependency property.</summary>
        public String HeaderFontSize
        {
            get { return (String)this.GetValue(HeaderFontSizeProperty); }
            set { this.SetValue(HeaderFontSizeProperty, value); }
        }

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
                        // Header position is upper-cased before quoting, unlike the alignments,
                        // which are lower-cased. The default left is sent as 'LEFT'.
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "HeaderPosition", Args.OldValue, Args.NewValue);
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.InjectPropertyToBrowser("HeaderPosition", ToScriptLiteral(Args.NewValue.ToString().ToUpperInvariant()));
                    }
                }));

        /// <summary>Gets or sets the HeaderPosition dependency property.</summary>
        public string HeaderPosition
        {
            get { return (string)this.GetValue(HeaderPositionProperty); }
            set { this.SetValue(HeaderPositionProperty, value); }
        }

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
                        // Subtitle colour uses the same #AARRGGBB to #RRGGBB trimming. The default
                        // #FF686262 matches the header and actual value colours.
                        dashboardEJCard.InjectPropertyToBrowser("SubtitleForeground", "'" + Args.NewValue.ToString().Remove(1, 2) + "'");
                    }
                }));

        /// <summary>Gets or sets the SubtitleForeground dependency property.</summary>
        public SolidColorBrush SubtitleForeground
        {
            get { return (SolidColorBrush)this.GetValue(SubtitleForegroundProperty); }
            set { this.SetValue(SubtitleForegroundProperty, value); }
        }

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
                    // InjectParaColumns runs before the text itself is injected, so it happens
                    // first on every subtitle text change.
                    dashboardEJCard.InjectParaColumns();
                    // The subtitle is free text and is escaped as a single-quoted literal; an
                    // empty subtitle is sent as ''.
                    dashboardEJCard.InjectPropertyToBrowser("SubtitleText", ToScriptLiteral(Args.NewValue.ToString()));
                }
            }));

        /// <summary>Gets or sets the SubtitleText dependency property.</summary>
        public string SubtitleText
        {
            get { return (string)this.GetValue(SubtitleTextProperty); }
            set { this.SetValue(SubtitleTextProperty, value); }
        }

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
                    // Showing or hiding the subtitle re-runs InjectParaColumns and injects the
                    // current subtitle text before the visibility flag. The text is therefore
                    // already set when the flag is applied.
                    dashboardEJCard.InjectParaColumns();
                    dashboardEJCard.InjectPropertyToBrowser("SubtitleText", ToScriptLiteral(dashboardEJCard.SubtitleText));
                    dashboardEJCard.InjectPropertyToBrowser("SubtitleVisibility", Args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>Gets or sets the SubtitleVisibility dependency property.</summary>
        public bool SubtitleVisibility
        {
            get { return (bool)this.GetValue(SubtitleVisibilityProperty); }
            set { this.SetValue(SubtitleVisibilityProperty, value); }
        }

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
                                // The header text becomes the container header only when three
                                // things hold: no custom header text exists, no series field is
                                // configured, and the text is not actual vs target in some spacing
                                // or case. Example: "Actual Vs Target" has its spaces removed and
                                // is lower-cased to actualvstarget, so it is rejected. When
                                // rejected, ContainerHeader is assigned its own value, which WPF
                                // treats as no change.
                                dashboardEJCard.ContainerHeader = string.IsNullOrEmpty(dashboardEJCard.CustomHeaderText) && args.NewValue != null && Convert.ToString(args.NewValue, CultureInfo.InvariantCulture).Replace(" ", "").ToLower(CultureInfo.InvariantCulture) != "actualvstarget" && !dashboardEJCard.HasSeriesField ? (string)args.NewValue : dashboardEJCard.ContainerHeader;
                            }
                        }));

        /// <summary>Gets or sets the HeaderText dependency property.</summary>
        public string HeaderText
        {
            get { return (string)this.GetValue(HeaderTextProperty); }
            set { this.SetValue(HeaderTextProperty, value); }
        }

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
                    // Marks the custom header as changed by the user only after initial load and
                    // only while the custom header is currently visible. Otherwise the field is
                    // reset to false on each change.
                    dashboardEJCard.isCustomHeaderTextChanged = !dashboardEJCard.isInitiaLoad && dashboardEJCard.CustomHeaderVisibility ? true : false;
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "CustomHeaderText", Args.OldValue, Args.NewValue);
                    // The report is looked up by the card's Tag text in the current dashboard
                    // report. The null-conditional operator leaves report null when there is no
                    // current dashboard report.
                    var report = dashboardEJCard.CurrentDashboardReport?.Reports[dashboardEJCard.Tag.ToString()];
                    if (report != null)
                    {
                        // The custom header is shown only when it is non-empty and differs from
                        // the header GenerateHeaderText builds for the report. Typing the
                        // generated header back in therefore hides it. Without a report,
                        // visibility is left unchanged.
                        dashboardEJCard.CustomHeaderVisibility = !string.IsNullOrEmpty((string)Args.NewValue) && dashboardEJCard.GenerateHeaderText(report) != (string)Args.NewValue;
                    }

                    // With a series field configured, the custom text is stored and recorded for
                    // undo, but it is neither mirrored to ContainerHeader nor injected. The
                    // HasSeriesField callback pushes it out once series is removed.
                    if (!dashboardEJCard.HasSeriesField)
                    {
                        // Assigning ContainerHeader runs its callback, which compares the text
                        // with the container's ControlName and may write CustomHeaderText again.
                        dashboardEJCard.ContainerHeader = Convert.ToString(Args.NewValue, CultureInfo.InvariantCulture);
                        dashboardEJCard.InjectParaColumns();
                        dashboardEJCard.InjectPropertyToBrowser("CustomHeaderText", ToScriptLiteral(Args.NewValue.ToString()));
                        // The visibility computed above is sent after the text. The
                        // CustomHeaderVisibility callback may already have sent it when the value
                        // changed.
                        dashboardEJCard.InjectPropertyToBrowser("CustomHeaderVisibility", dashboardEJCard.CustomHeaderVisibility.ToString().ToLowerInvariant());
                    }
                }
            }));

        /// <summary>Gets or sets the CustomHeaderText dependency property.</summary>
        public string CustomHeaderText
        {
            get { return (string)this.GetValue(CustomHeaderTextProperty); }
            set { this.SetValue(CustomHeaderTextProperty, value); }
        }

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
                        // Visibility changes are undoable on their own. This callback also runs
                        // when CustomHeaderText or HasSeriesField assign visibility, so those
                        // changes leave separate undo entries.
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.AddToUndoStack(dashboardEJCard, "CustomHeaderVisibility", Args.OldValue, Args.NewValue);
                        dashboardEJCard.InjectPropertyToBrowser("CustomHeaderVisibility", Args.NewValue.ToString().ToLowerInvariant());
                    }
                }));

        /// <summary>Gets or sets the CustomHeaderVisibility dependency property.</summary>
        public bool CustomHeaderVisibility
        {
            get { return (bool)this.GetValue(CustomHeaderVisibilityProperty); }
            set { this.SetValue(CustomHeaderVisibilityProperty, value); }
        }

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
                            // The subtitle size defaults to "25", smaller than the "28" header and
                            // actual-value sizes. A change refreshes the card without recording
                            // undo.
                            dashboardEJCard.IsDirty = true;
                            dashboardEJCard.Refresh();
                        }
                    }));

        /// <summary>Gets or sets the SubtitleFontSize dependency property.</summary>
        public String SubtitleFontSize
        {
            get { return (String)this.GetValue(SubtitleFontSizeProperty); }
            set { this.SetValue(SubtitleFontSizeProperty, value); }
        }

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
                        // Changing between arrangement modes, AutoArrange by default, only marks
                        // the card dirty and refreshes it. Arrangement is not undoable from this
                        // callback.
                        DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                        if (dashboardEJCard != null)
                        {
                            dashboardEJCard.IsDirty = true;
                            dashboardEJCard.Refresh();
                        }
                    }));

        /// <summary>Gets or sets the CardArrangement dependency property.</summary>
        public CardOrientation CardArrangement
        {
            get { return (CardOrientation)this.GetValue(CardArrangementProperty); }
            set { this.SetValue(CardArrangementProperty, value); }
        }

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
                        // The default is 3 cards per arrangement. Writing the new value back is
                        // equal to the current value, so WPF raises no second change, and the card
                        // is then refreshed.
                        dashboardEJCard.IsDirty = true;
                        dashboardEJCard.ArrangementCount = (int)Args.NewValue;
                        dashboardEJCard.Refresh();
                    }
                }));

        /// <summary>Gets or sets the ArrangementCount dependency property.</summary>
        public int ArrangementCount
        {
            get { return (int)this.GetValue(ArrangementCountProperty); }
            set { this.SetValue(ArrangementCountProperty, value); }
        }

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
                    // ShowMarker has no null test. It records undo before setting the dirty flag,
                    // then injects the marker flag as true or false.
                    dashboardEJCard.AddToUndoStack(dashboardEJCard, "ShowMarker", args.OldValue, args.NewValue);
                    dashboardEJCard.IsDirty = true;
                    dashboardEJCard.InjectPropertyToBrowser("ShowMarker", args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>Gets or sets the ShowMarker dependency property.</summary>
        public bool ShowMarker
        {
            get { return (bool)this.GetValue(ShowMarkerProperty); }
            set { this.SetValue(ShowMarkerProperty, value); }
        }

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
                            // The low-point colour is registered as SparklineLowValueColor, not by
                            // the field's name. That registered name is also the undo and script
                            // key.
                            DashboardEjCard dashboardEJCard = Obj as DashboardEjCard;
                            if (dashboardEJCard != null && Args.NewValue != null)
                            {
                                dashboardEJCard.IsDirty = true;
                                dashboardEJCard.AddToUndoStack(dashboardEJCard, "SparklineLowValueColor", Args.OldValue, Args.NewValue);
                                // The default #FF1F497D is sent as '#1F497D' once the alpha digits
                                // are removed.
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
                                // The high-point colour defaults to #FFFFC000 and is sent as
                                // '#FFC000'. Its handling matches the low-value colour.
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
                                // The opacity is converted with the invariant culture so the
                                // decimal separator is always a dot. For example 0.5 is sent as
                                // '0.5' and never '0,5'; it is sent quoted, as a string, not as a
                                // bare number.
                                dashboardEJCard.InjectPropertyToBrowser("SparklineOpacity", "'" + Convert.ToString(Args.NewValue, CultureInfo.InvariantCulture) + "'");
                            }
                        }));

        /// <summary>Gets or sets the SparklineOpacity dependency property.</summary>
        public double SparklineOpacity
        {
            get { return (double)this.GetValue(SparklineOpacityProperty); }
            set { this.SetValue(SparklineOpacityProperty, value); }
        }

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
                    // The enum member's name is sent in quotes, so the default SparklineType.line
                    // goes out as 'line'. Renaming an enum member changes what the script side
                    // receives.
                    dashboardEJCard.InjectPropertyToBrowser("SparklineType", "'" + Args.NewValue.ToString() + "'");
                }
            }));

        /// <summary>Gets or sets the SparklineType dependency property.</summary>
        public SparklineType SparklineType
        {
            get { return (SparklineType)this.GetValue(SparklineTypeProperty); }
            set { this.SetValue(SparklineTypeProperty, value); }
        }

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
                                // Cross-data-source filtering is only flagged as a pending change.
                                // Nothing is injected, refreshed or added to undo when it toggles.
                                dashboardEJCard.IsDirty = true;
                            }
                        }));

        /// <summary>Gets or sets the IsCrossDataSourceFilter dependency property.</summary>
        public bool IsCrossDataSourceFilter
        {
            get { return (bool)this.GetValue(IsCrossDataSourceFilterProperty); }
            set { this.SetValue(IsCrossDataSourceFilterProperty, value); }
        }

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
                // The decimal count is a string, "2" by default. Assigning the new value back
                // causes no further change notification because the value is equal.
                dashboardEJCard.IsDirty = true;
                dashboardEJCard.NumberOfDecimals = (string)Args.NewValue;
            }
        }));

        /// <summary>Gets or sets the NumberOfDecimals dependency property.</summary>
        public string NumberOfDecimals
        {
            get { return (string)this.GetValue(NumberOfDecimalsProperty); }
            set { this.SetValue(NumberOfDecimalsProperty, value); }
        }

        /// <summary>
        ///   The HasTarget Dependency property is used to determine whether the target field is configured.
        /// </summary>
        public static readonly DependencyProperty HasTargetProperty =
        DependencyProperty.Register(
        "HasTarget",
        typeof(bool),
        typeof(DashboardEjCard),
        new PropertyMetadata(false));

        /// <summary>Gets or sets the HasTarget dependency property.</summary>
        public bool HasTarget
        {
            // Has no change callback and defaults to false, so setting it has no side effect in
            // this class.
            get { return (bool)this.GetValue(HasTargetProperty); }
            set { this.SetValue(HasTargetProperty, value); }
        }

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

        /// <summary>Gets or sets the HasSparkline dependency property.</summary>
        public bool HasSparkline
        {
            // Like HasTarget, this has no callback, so marking a sparkline as configured does not
            // by itself refresh or inject anything.
            get { return (bool)this.GetValue(HasSparklineProperty); }
            set { this.SetValue(HasSparklineProperty, value); }
        }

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
                   // The abbreviation mode starts as "auto". A change only sets IsDirty; the
                   // assignment back is the same value and does not re-enter the callback.
                   dashboardEJCard.IsDirty = true;
                   dashboardEJCard.AbbreviationType = (string)Args.NewValue;
               }
           }));

        /// <summary>Gets or sets the AbbreviationType dependency property.</summary>
        public string AbbreviationType
        {
            get { return (string)this.GetValue(AbbreviationTypeProperty); }
            set { this.SetValue(AbbreviationTypeProperty, value); }
        }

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
                                       // The culture is kept as a name string, "en-US" by default.
                                       // It is not parsed here, so an invalid name is not caught
                                       // at this point.
                                       dashboardEJCard.IsDirty = true;
                                       dashboardEJCard.Culture = (string)Args.NewValue;
                                   }
                               }));

        /// <summary>Gets or sets the Culture dependency property.</summary>
        public string Culture
        {
            get { return (string)this.GetValue(CultureProperty); }
            set { this.SetValue(CultureProperty, value); }
        }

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
                                       // The number format, "number" by default, is stored as
                                       // text. A change marks the card dirty without a refresh.
                                       dashboardEJCard.IsDirty = true;
                                       dashboardEJCard.Format = (string)Args.NewValue;
                                   }
                               }));

        /// <summary>Gets or sets the Format dependency property.</summary>
        public string Format
        {
            get { return (string)this.GetValue(FormatProperty); }
            set { this.SetValue(FormatProperty, value); }
        }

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
                                       // Assigning a new TextProperties object always refreshes
                                       // the card, including when it is set to null. Changes made
                                       // inside the existing object do not reach this callback.
                                       dashboardEJCard.IsDirty = true;
                                       dashboardEJCard.CustomHeaderProperties = (TextProperties)Args.NewValue;
                                       dashboardEJCard.Refresh();
                                   }
                               }));

        /// <summary>Gets or sets the CustomHeaderProperties dependency property.</summary>
        public TextProperties CustomHeaderProperties
        {
            get { return (TextProperties)this.GetValue(CustomHeaderPropertiesProperty); }
            set { this.SetValue(CustomHeaderPropertiesProperty, value); }
        }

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

                                       // Unless IsApplied is set, the variation type drives the
                                       // custom range type. Any value containing percent, such as
                                       // the default percentoftarget, selects Percentage; any
                                       // other value selects Actual.
                                       if (!dashboardEJCard.IsApplied)
                                       {
                                           dashboardEJCard.CustomRangeSettings.RangeType = Args.NewValue.ToString().Contains("percent") ? RangeType.Percentage : RangeType.Actual;
                                       }

                                       // The refresh runs whether or not the range type was
                                       // updated, so the card always redraws on a variation type
                                       // change.
                                       dashboardEJCard.Refresh();
                                   }
                               }));

        /// <summary>Gets or sets the VariationType dependency property.</summary>
        public string VariationType
        {
            get { return (string)this.GetValue(VariationTypeProperty); }
            set { this.SetValue(VariationTypeProperty, value); }
        }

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
                               // A new background settings object marks the card dirty and
                               // refreshes it. Like the other style objects, this records no undo
                               // entry.
                               dashboardEJCard.IsDirty = true;
                               dashboardEJCard.CardBGProperties = (BackgroundProperties)Args.NewValue;
                               dashboardEJCard.Refresh();
                           }
                       }));

        /// <summary>Gets or sets the CardBGProperties dependency property.</summary>
        public BackgroundProperties CardBGProperties
        {
            get { return (BackgroundProperties)this.GetValue(CardBGPropertiesProperty); }
            set { this.SetValue(CardBGPropertiesProperty, value); }
        }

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

                                      // The refresh is skipped when the old value was null, so the
                                      // first assignment, such as during load, only marks the card
                                      // dirty. Later replacements redraw the card.
                                      if (Args.OldValue != null)
                                      {
                                          dashboardEJCard.Refresh();
                                      }
                                  }
                              }));

        /// <summary>Gets or sets the ActualValueProperties dependency property.</summary>
        public CardInput ActualValueProperties
        {
            get { return (CardInput)this.GetValue(ActualValuePropertiesProperty); }
            set { this.SetValue(ActualValuePropertiesProperty, value); }
        }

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

                                     // Same rule as for the actual value: replacing one CardInput
                                     // with another refreshes the card, but assigning the first
                                     // one from null does not.
                                     if (Args.OldValue != null)
                                     {
                                         dashboardEJCard.Refresh();
                                     }
                                 }
                             }));

        /// <summary>Gets or sets the TargetValueProperties dependency property.</summary>
        public CardInput TargetValueProperties
        {
            get { return (CardInput)this.GetValue(TargetValuePropertiesProperty); }
            set { this.SetValue(TargetValuePropertiesProperty, value); }
        }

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
                                   // Unlike the value inputs, subtitle styling refreshes on every
                                   // change, the first assignment from null included.
                                   dashboardEJCard.SubtitleProperties = (TextProperties)Args.NewValue;

                                   dashboardEJCard.Refresh();
                               }
                           }));

        /// <summary>Gets or sets the SubtitleProperties dependency property.</summary>
        public TextProperties SubtitleProperties
        {
            get { return (TextProperties)this.GetValue(SubtitlePropertiesProperty); }
            set { this.SetValue(SubtitlePropertiesProperty, value); }
        }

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
                                               // The script key is ShowIndicator, shorter than the
                                               // property's name ShowIndicatorOnly, which is what
                                               // the undo entry uses.
                                               dashboardEJCard.AddToUndoStack(dashboardEJCard, "ShowIndicatorOnly", Args.OldValue, Args.NewValue);
                                               dashboardEJCard.IsDirty = true;
                                               dashboardEJCard.InjectPropertyToBrowser("ShowIndicator", Args.NewValue.ToString().ToLowerInvariant());
                                           }
                                       }));

        /// <summary>Gets or sets the ShowIndicatorOnly dependency property.</summary>
        public bool ShowIndicatorOnly
        {
            get { return (bool)this.GetValue(ShowIndicatorOnlyProperty); }
            set { this.SetValue(ShowIndicatorOnlyProperty, value); }
        }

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
                    // ApplyPosition runs after the dirty flag and before the injection, so
                    // positions are recomputed with the new visibility already stored. The same
                    // order is used for all four visibility settings.
                    dashboardEJCard.ApplyPosition();
                    dashboardEJCard.InjectPropertyToBrowser("ActualValueVisibility", args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>Gets or sets the ActualValueVisibility dependency property.</summary>
        public bool ActualValueVisibility
        {
            get { return (bool)this.GetValue(ActualValueVisibilityProperty); }
            set { this.SetValue(ActualValueVisibilityProperty, value); }
        }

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
                    // Hiding or showing the primary value is undoable, triggers ApplyPosition, and
                    // then sends the flag as true or false.
                    dashboardEJCard.ApplyPosition();
                    dashboardEJCard.InjectPropertyToBrowser("PrimaryValueVisibility", args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>Gets or sets the PrimaryValueVisibility dependency property.</summary>
        public bool PrimaryValueVisibility
        {
            get { return (bool)this.GetValue(PrimaryValueVisibilityProperty); }
            set { this.SetValue(PrimaryValueVisibilityProperty, value); }
        }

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
                    // The secondary value follows the same sequence: undo entry, dirty flag,
                    // ApplyPosition, then injection under the property's own name.
                    dashboardEJCard.ApplyPosition();
                    dashboardEJCard.InjectPropertyToBrowser("SecondaryValueVisibility", args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>Gets or sets the SecondaryValueVisibility dependency property.</summary>
        public bool SecondaryValueVisibility
        {
            get { return (bool)this.GetValue(SecondaryValueVisibilityProperty); }
            set { this.SetValue(SecondaryValueVisibilityProperty, value); }
        }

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
                       // Registered as IndicatorVisibility with a field named
                       // IndicatorPropertyVisibility. The undo and script keys use the registered
                       // name.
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
                DashboardEjCard dashboardEJCard = obj as DashboardEjCard;

                if (dashboardEJCard != null && args.NewValue != null)
                {
                    // EnableCompactView defaults to true. Besides direct assignment it is set from
                    // the IsUniformFontSize callback, so a uniform-size change can add
                    // compact-view undo entries too.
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

        /// <summary>Gets or sets the IsAdditional dependency property.</summary>
        public bool IsAdditional
        {
            // Has no change callback, so toggling the additional value does not inject or refresh
            // from here.
            get { return (bool)this.GetValue(IsAdditionalProperty); }
            set { this.SetValue(IsAdditionalProperty, value); }
        }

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
            // A null text is treated as empty and gives ''. Otherwise Json.NET escapes the text
            // with a single quote as the delimiter, so It's becomes 'It\'s' and a line break
            // becomes \n inside the quotes.
            return JsonConvert.ToString(text ?? string.Empty, '\'');
        }
    }
}
