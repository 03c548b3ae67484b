namespace DashboardApplication.Localization
{

    #region Using NameSpace

    using System.Globalization;

    #endregion

    /// <summary>
    /// Resource manager wrapper used in language selection.
    /// </summary>
    public static partial class ResourceWrapper
    {
        #region Resources

        /// <summary>
        /// Gets the Expression Editor Functions Description Or.
        /// </summary>
        /// <value> The Expression Editor Functions Description Or. </value>
        public static string ExpressionEditorFunctionDescriptionOr
        {
            get
            {
                // The culture is read on every access rather than stored, so a change to the
                // current UI culture shows up the next time this property is read. Nothing here
                // needs a restart or a cache reset.
                return SR.GetString("ExpressionEditorFunctionDescriptionOr", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description PI.
        /// </summary>
        /// <value> The expression editor function description PI. </value>
        public static string ExpressionEditorFunctionDescriptionPI
        {
            get
            {
                // The key string is identical to the property name. A rename-refactor updates the
                // name but not the literal, so both must be edited together or the lookup key
                // drifts away from the resource entry.
                return SR.GetString("ExpressionEditorFunctionDescriptionPI", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Pow.
        /// </summary>
        /// <value> The expression editor function description POW. </value>
        public static string ExpressionEditorFunctionDescriptionPow
        {
            get
            {
                // This property and ExpressionEditorFunctionDescriptionPower use separate keys, so
                // each needs its own entry in every language's resources.
                return SR.GetString("ExpressionEditorFunctionDescriptionPow", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the expression editor function description power.
        /// </summary>
        /// <value> The expression editor function description power. </value>
        public static string ExpressionEditorFunctionDescriptionPower
        {
            get
            {
                // This reads the current UI culture, which belongs to the calling thread. A caller
                // on a worker thread gets that thread's culture, not necessarily the one the
                // interface thread uses.
                return SR.GetString("ExpressionEditorFunctionDescriptionPower", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Radians.
        /// </summary>
        /// <value> The expression editor function description radians. </value>
        public static string ExpressionEditorFunctionDescriptionRadians
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionRadians", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Right.
        /// </summary>
        /// <value> The expression editor function description right. </value>
        public static string ExpressionEditorFunctionDescriptionRight
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionRight", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Round.
        /// </summary>
        /// <value> The expression editor function description round. </value>
        public static string ExpressionEditorFunctionDescriptionRound
        {
            get
            {
                // Each read performs a fresh lookup and returns whatever the resources hold for
                // the culture at that moment. A caller that keeps the result keeps the old
                // language after a switch.
                return SR.GetString("ExpressionEditorFunctionDescriptionRound", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description RowNumber.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionRowNumber
        {
            // The key is a case-sensitive literal copied from the property name. "RowNumber" here
            // must match the resource entry letter for letter.
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionRowNumber", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets  the Expression Editor Functions Description RTrim.
        /// </summary>
        /// <value> The Expression Editor Functions Description RTrim. </value>
        public static string ExpressionEditorFunctionDescriptionRTrim
        {
            get
            {
                // The "RTrim" casing in the key must be kept exactly as written. Changing it to
                // "Rtrim" would point at a different entry.
                return SR.GetString("ExpressionEditorFunctionDescriptionRTrim", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description RunningAvg.
        /// </summary>
        /// <value> The Expression Editor Functions Description RunningAvg. </value>
        public static string ExpressionEditorFunctionDescriptionRunningAvg
        {
            get
            {
                // The running-aggregate descriptions (Avg, Count, Sum, Max, Min, Stdev, Var) each
                // use their own key. Adding another running function means adding both a property
                // here and a resource entry per language.
                return SR.GetString("ExpressionEditorFunctionDescriptionRunningAvg", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description RunningCount.
        /// </summary>
        /// <value> The Expression Editor Functions Description RunningCount. </value>
        public static string ExpressionEditorFunctionDescriptionRunningCount
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionRunningCount", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description RunningSum.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionRunningSum
        {
            get
            {
                // This property has no value tag in its documentation, unlike some of its
                // neighbours. Its behaviour is still the same single lookup by the literal key
                // below.
                return SR.GetString("ExpressionEditorFunctionDescriptionRunningSum", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description RunningMax.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionRunningMax
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionRunningMax", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description RunningMin.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionRunningMin
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionRunningMin", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description RunningStdev.
        /// </summary>
        /// <value> The Expression Editor Functions Description RunningStdev. </value>
        public static string ExpressionEditorFunctionDescriptionRunningStdev
        {
            get
            {
                // "RunningStdev" in this key differs from "StandardDeviation" used by the plain
                // aggregate further down. The two keys are not interchangeable.
                return SR.GetString("ExpressionEditorFunctionDescriptionRunningStdev", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description RunningVar.
        /// </summary>
        /// <value> The Expression Editor Functions Description RunningVar. </value>
        public static string ExpressionEditorFunctionDescriptionRunningVar
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionRunningVar", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Sign.
        /// </summary>
        /// <value> The expression editor function description sign. </value>
        public static string ExpressionEditorFunctionDescriptionSign
        {
            get
            {
                // Every getter in this class has the same shape: one lookup by a fixed key with
                // the current UI culture. Apart from the key, nothing distinguishes one property
                // from another.
                return SR.GetString("ExpressionEditorFunctionDescriptionSign", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Sin.
        /// </summary>
        /// <value> The expressionEditorFunctionDescriptionSin. </value>
        public static string ExpressionEditorFunctionDescriptionSin
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionSin", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description SquareRoot.
        /// </summary>
        /// <value> The expression editor function description square root. </value>
        public static string ExpressionEditorFunctionDescriptionSquareRoot
        {
            get
            {
                // "SquareRoot" and "Square" are two separate keys. Neither is a prefix lookup, so
                // each must exist on its own in the resources.
                return SR.GetString("ExpressionEditorFunctionDescriptionSquareRoot", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Square.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionSquare
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionSquare", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description StartsWith.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionStartsWith
        {
            get
            {
                // This returns a description text for display. It plays no part in evaluating the
                // function it describes.
                return SR.GetString("ExpressionEditorFunctionDescriptionStartsWith", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description StandardDeviation.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionStandardDeviation
        {
            get
            {
                // The key reads "StandardDeviation", spelled out in full. Resource files must use
                // this exact spelling and not the abbreviated running-form name.
                return SR.GetString("ExpressionEditorFunctionDescriptionStandardDeviation", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Substring.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionSubstring
        {
            get
            {
                // Reading this property has no side effects. It can be called repeatedly from
                // bindings without changing any state in this class.
                return SR.GetString("ExpressionEditorFunctionDescriptionSubstring", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Sum.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionSum
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionSum", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Current DateTime.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionSystemDateTime
        {
            get
            {
                // The documentation speaks of the current date and time, but the key is
                // "SystemDateTime". Translators must add the entry under the key name shown here.
                return SR.GetString("ExpressionEditorFunctionDescriptionSystemDateTime", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Tan.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionTan
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionTan", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Today.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionToday
        {
            get
            {
                // Today and TodayDate are distinct keys. Both need entries for every language the
                // tool ships.
                return SR.GetString("ExpressionEditorFunctionDescriptionToday", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Today Date.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionTodayDate
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionTodayDate", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Tomorrow.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionTomorrow
        {
            get
            {
                // Being static, this property is reachable from anywhere without an instance. The
                // class holds no state of its own, so concurrent reads share nothing inside it.
                return SR.GetString("ExpressionEditorFunctionDescriptionTomorrow", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Upper.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionUpper
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionUpper", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Var.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionVar
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionVar", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Week.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionWeek
        {
            get
            {
                // The key is fixed at compile time. Adding a language means only adding resources,
                // with no code change here.
                return SR.GetString("ExpressionEditorFunctionDescriptionWeek", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Total.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionTotal
        {
            get
            {
                // The Total description, its example description and the example itself are three
                // separate keys. Keep them in step when the function's wording changes.
                return SR.GetString("ExpressionEditorFunctionDescriptionTotal", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Total Function Example Description.
        /// </summary>
        public static string ExpressionEditorTotalFunctionExampleDescription
        {
            get
            {
                // This is the explanatory text that goes with the example returned by
                // ExpressionEditorTotalFunctionExample.
                return SR.GetString("ExpressionEditorTotalFunctionExampleDescription", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This property returns the example expression for the Total function in the current UI
        /// language. It is read fresh on each access, like every other property here.
        /// </summary>
        public static string ExpressionEditorTotalFunctionExample
        {
            get
            {
                // The example is looked up per culture as well, so any expression syntax in it may
                // be written differently in each language's resources.
                return SR.GetString("ExpressionEditorTotalFunctionExample", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Year.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionYear
        {
            get
            {
                // Like every property in this class, this only fetches text. Which function the
                // text describes is settled by the key alone.
                return SR.GetString("ExpressionEditorFunctionDescriptionYear", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description Invalid Expression.
        /// </summary>
        public static string ExpressionEditorInvalidExpression
        {
            get
            {
                // This message is shown when an expression is rejected. Its wording comes entirely
                // from the resource entry for the current culture.
                return SR.GetString("ExpressionEditorInvalidExpression", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description IsNumericFunctionAlertMessage.
        /// </summary>
        public static string ExpressionEditorIsNumericFunctionAlertMessage
        {
            get
            {
                // The key name ends in "AlertMessage". The text is meant for an alert about the
                // IsNumeric function, and the resource entry must be kept under this exact name.
                return SR.GetString("ExpressionEditorIsNumericFunctionAlertMessage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Editor Functions Description MultipleExpressionDeletionAlertMessage.
        /// </summary>
        public static string ExpressionEditorMultipleExpressionDeletionAlertMessage
        {
            get
            {
                // This text is used when several expressions are deleted at once. Any placeholder
                // it contains must be kept consistent across languages by whoever formats it.
                return SR.GetString("ExpressionEditorMultipleExpressionDeletionAlertMessage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Expression Fields ColumnName In Its Expression AlertMessage.
        /// </summary>
        public static string ExpressionFieldsColumnNameInItsExpressionAlertMessage
        {
            get
            {
                // This key is unusually long and descriptive. Copy it exactly when adding
                // translations, since a single changed letter gives a different key.
                return SR.GetString("ExpressionFieldsColumnNameInItsExpressionAlertMessage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the file path which should not be empty.
        /// </summary>
        public static string FilePathShouldNotEmpty
        {
            get
            {
                // The key is "FilePathShouldNotEmpty", with no "Be". The resource entry must use
                // this exact form.
                return SR.GetString("FilePathShouldNotEmpty", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the filter windowremove tooltip.
        /// </summary>
        public static string FilterWindowRemoveToolTip
        {
            get
            {
                // The key contains "ToolTip" with a capital T in "Tip". Other tooltip keys in this
                // class use "Tooltip", so the casing varies from key to key and must be matched
                // per key.
                return SR.GetString("FilterWindowRemoveToolTip", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the following table will be removed.
        /// </summary>
        public static string FollowingTableWillBeRemoved
        {
            get
            {
                // This caption comes before a list of tables, so its translation should read
                // correctly when table names follow it.
                return SR.GetString("FollowingTableWillBeRemoved", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid column settings header.
        /// </summary>
        public static string GridColumnSettingsHeader
        {
            get
            {
                // The grid captions from here on follow the same pattern: one key per visible
                // label, looked up under the current UI culture.
                return SR.GetString("GridColumnSettingsHeader", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid edit table column name header.
        /// </summary>
        public static string GridEditTableColumnNameHeader
        {
            get
            {
                return SR.GetString("GridEditTableColumnNameHeader", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid edit table column names button content.
        /// </summary>
        public static string GridEditTableColumnNamesButtonContent
        {
            get
            {
                return SR.GetString("GridEditTableColumnNamesButtonContent", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid linking column settings.
        /// </summary>
        public static string GridLinkingColumnSettings
        {
            get
            {
                return SR.GetString("GridLinkingColumnSettings", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid properties add new kpi tooltip.
        /// </summary>
        public static string GridPropertiesAddNewKpiTooltip
        {
            get
            {
                // "Tooltip" is spelled with a lowercase t in this key, unlike
                // FilterWindowRemoveToolTip. Translators must match the casing of each key
                // individually.
                return SR.GetString("GridPropertiesAddNewKpiTooltip", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid properties delete kpi tooltip.
        /// </summary>
        public static string GridPropertiesDeleteKpiTooltip
        {
            get
            {
                return SR.GetString("GridPropertiesDeleteKpiTooltip", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid properties edit kpi tooltip.
        /// </summary>
        public static string GridPropertiesEditKpiTooltip
        {
            get
            {
                return SR.GetString("GridPropertiesEditKpiTooltip", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid properties filter kpi.
        /// </summary>
        public static string GridPropertiesFilterKpi
        {
            get
            {
                return SR.GetString("GridPropertiesFilterKpi", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid properties format kpi.
        /// </summary>
        public static string GridPropertiesFormatKpi
        {
            get
            {
                // The filter and format KPI captions are separate keys, even though the labels are
                // related.
                return SR.GetString("GridPropertiesFormatKpi", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid sort button content.
        /// </summary>
        public static string GridSortButtonContent
        {
            get
            {
                return SR.GetString("GridSortButtonContent", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid template button content.
        /// </summary>
        public static string GridTemplateButtonContent
        {
            get
            {
                return SR.GetString("GridTemplateButtonContent", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Column Type.
        /// </summary>
        public static string GridColumnType
        {
            get
            {
                // Column type and row type are separate entries. They are not derived from a
                // shared key.
                return SR.GetString("GridColumnType", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Row Type.
        /// </summary>
        public static string GridRowType
        {
            get
            {
                return SR.GetString("GridRowType", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Condition.
        /// </summary>
        public static string GridCustomizationConditionalFormattingCondition
        {
            get
            {
                // The conditional-formatting keys form a long family that shares the prefix
                // "GridCustomizationConditionalFormatting". Each item still needs its own full
                // key.
                return SR.GetString("GridCustomizationConditionalFormattingCondition", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Condition Between.
        /// </summary>
        public static string GridCustomizationConditionalFormattingConditionBetween
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingConditionBetween", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Background.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextBackground
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextBackground", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Condition Type.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextConditionType
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextConditionType", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets Grid Customization Conditional formatting Header Text ConditionType Values Equals.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals
        {
            get
            {
                // The condition-type labels (Equals, GreaterThan and the rest) are display texts.
                // Matching a condition depends on whatever stores the condition, not on these
                // translated strings.
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets Grid Customization Conditional formatting Header Text ConditionType Values GreaterThan.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Condition Type Values Greater Than Or Equal.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThanOrEqual
        {
            get
            {
                // This key is "GreaterThanOrEqual". The separate "GreaterThan" entry above does
                // not stand in for it.
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThanOrEqual", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Condition Type Values LessThan.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThan
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThan", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Condition Type Values Less Than Or Equal.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThanOrEqual
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThanOrEqual", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Condition Type Values Not Contains.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotContains
        {
            get
            {
                // "NotContains" has no positive "Contains" counterpart among the keys here, so
                // only the entries that are present can be looked up.
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotContains", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Condition Type Values Not Equals.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Foreground.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextForeground
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextForeground", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Formatting Type.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextFormattingType
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextFormattingType", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Formating Type Values Column.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextFormattingTypeValuesColumn
        {
            get
            {
                // The documentation says "Formating" with one t, but the key uses "Formatting".
                // The key is what the lookup uses.
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextFormattingTypeValuesColumn", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Formating Type Values Indication.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextFormattingTypeValuesIndication
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextFormattingTypeValuesIndication", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Formating Type Values Row.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextFormattingTypeValuesRow
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextFormattingTypeValuesRow", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Gradient Color.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextGradientColor
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextGradientColor", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Grid Conditional Formatting.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextGridConditionalFormatting
        {
            get
            {
                // The key repeats "ConditionalFormatting" twice. It must be copied exactly.
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextGridConditionalFormatting", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Conditional Formatting.
        /// </summary>
        public static string GridConditionalFormatting
        {
            get
            {
                // GridConditionalFormatting, EditGridConditionalFormatting and
                // AddGridConditionalFormatting are three independent keys. Each is translated on
                // its own.
                return SR.GetString("GridConditionalFormatting", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Edit Grid Conditional Formatting.
        /// </summary>
        public static string EditGridConditionalFormatting
        {
            get
            {
                return SR.GetString("EditGridConditionalFormatting", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Add Grid Conditional Formatting.
        /// </summary>
        public static string AddGridConditionalFormatting
        {
            get
            {
                return SR.GetString("AddGridConditionalFormatting", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Data Source Container Collapse.
        /// </summary>
        public static string DataSourceContainerCollapse
        {
            get
            {
                // The data source and dashboard collapse captions are separate keys for two
                // different containers.
                return SR.GetString("DataSourceContainerCollapse", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Dashboard Container Collapse.
        /// </summary>
        public static string DashboardContainerCollapse
        {
            get
            {
                return SR.GetString("DashboardContainerCollapse", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Conditional Formatting Case Sensitive.
        /// </summary>
        public static string ConditionalFormattingCaseSensitive
        {
            get
            {
                return SR.GetString("ConditionalFormattingCaseSensitive", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Conditional Formatting Strikethrough.
        /// </summary>
        public static string ConditionalFormattingStrikethrough
        {
            get
            {
                return SR.GetString("ConditionalFormattingStrikethrough", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+N.
        /// </summary>
        public static string InputGestureTextCtrlN
        {
            get
            {
                // The shortcut captions are looked up per culture, so a language may show modifier
                // keys with local names. Only the caption text changes here.
                return SR.GetString("InputGestureTextCtrlN", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+O.
        /// </summary>
        public static string InputGestureTextCtrlO
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlO", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+W.
        /// </summary>
        public static string InputGestureTextCtrlW
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlW", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+T.
        /// </summary>
        public static string InputGestureTextCtrlT
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlT", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+S.
        /// </summary>
        public static string InputGestureTextCtrlS
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlS", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+Alt+S.
        /// </summary>
        public static string InputGestureTextCtrlAltS
        {
            get
            {
                // Ctrl+Alt+S and Ctrl+Shift+S differ only in the modifier inside the key name.
                // Mixing them up would show the wrong caption.
                return SR.GetString("InputGestureTextCtrlAltS", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+Shift+S.
        /// </summary>
        public static string InputGestureTextCtrlShiftS
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlShiftS", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Alt+F4.
        /// </summary>
        public static string InputGestureTextAltF4
        {
            get
            {
                // Like every caption key here, "AltF4" drops the plus sign that appears in the
                // documentation. The key name leaves out the separators.
                return SR.GetString("InputGestureTextAltF4", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+C.
        /// </summary>
        public static string InputGestureTextCtrlC
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlC", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+Z.
        /// </summary>
        public static string InputGestureTextCtrlZ
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlZ", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+Y.
        /// </summary>
        public static string InputGestureTextCtrlY
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlY", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+V.
        /// </summary>
        public static string InputGestureTextCtrlV
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlV", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Del.
        /// </summary>
        public static string InputGestureTextDel
        {
            get
            {
                // "Del" is the key suffix as written. It must not be expanded when adding
                // resources.
                return SR.GetString("InputGestureTextDel", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text F5.
        /// </summary>
        public static string InputGestureTextF5
        {
            get
            {
                return SR.GetString("InputGestureTextF5", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+F.
        /// </summary>
        public static string InputGestureTextCtrlF
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlF", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+Shift+N.
        /// </summary>
        public static string InputGestureTextCtrlShiftN
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlShiftN", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+Shift+I.
        /// </summary>
        public static string InputGestureTextCtrlShiftI
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlShiftI", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+Alt+P.
        /// </summary>
        public static string InputGestureTextCtrlAltP
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlAltP", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Shift+Alt+P.
        /// </summary>
        public static string InputGestureTextShiftAltP
        {
            get
            {
                // "ShiftAltP" puts Shift before Alt, while "CtrlAltP" above has no Shift. The
                // modifier order in each key must be kept as written.
                return SR.GetString("InputGestureTextShiftAltP", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+Shift+O.
        /// </summary>
        public static string InputGestureTextCtrlShiftO
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlShiftO", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text Ctrl+Alt+O.
        /// </summary>
        public static string InputGestureTextCtrlAltO
        {
            get
            {
                return SR.GetString("InputGestureTextCtrlAltO", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Input Gesture Text F1.
        /// </summary>
        public static string InputGestureTextF1
        {
            get
            {
                return SR.GetString("InputGestureTextF1", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Designer Layout Fit To Design Layout.
        /// </summary>
        public static string DesignerLayoutFitToDesignLayout
        {
            get
            {
                // This caption belongs to the layout commands and not to the grid, but it follows
                // the same per-access lookup.
                return SR.GetString("DesignerLayoutFitToDesignLayout", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Delete Grid Conditional Formatting.
        /// </summary>
        public static string DeleteGridConditionalFormatting
        {
            get
            {
                // Delete sits apart from Add and Edit in this list, but it uses the same key
                // pattern.
                return SR.GetString("DeleteGridConditionalFormatting", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Single Color.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextSingleColor
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextSingleColor", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Dimension Value.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextDimensionValue
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextDimensionValue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization Conditional formatting Header Text Value.
        /// </summary>
        public static string GridCustomizationConditionalFormattingHeaderTextValue
        {
            get
            {
                return SR.GetString("GridCustomizationConditionalFormattingHeaderTextValue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid color saturation settings settings header text.
        /// </summary>
        public static string GridCustomizationGridColorSaturationSettingsHeaderText
        {
            get
            {
                // The color saturation keys share a long prefix. Each label (header, column title,
                // palette) remains a distinct entry.
                return SR.GetString("GridCustomizationGridColorSaturationSettingsHeaderText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid color saturation settings settings Header Text Enter Column Title.
        /// </summary>
        public static string GridCustomizationGridColorSaturationSettingsHeaderTextEnterColumnTitle
        {
            get
            {
                return SR.GetString("GridCustomizationGridColorSaturationSettingsHeaderTextEnterColumnTitle", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid color saturation settings settings Header Text Select Color Palette.
        /// </summary>
        public static string GridCustomizationGridColorSaturationSettingsHeaderTextSelectColorPalette
        {
            get
            {
                return SR.GetString("GridCustomizationGridColorSaturationSettingsHeaderTextSelectColorPalette", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Header Text Delta Background.
        /// </summary>
        public static string GridCustomizationGridDeltaHeaderTextDeltaBackground
        {
            get
            {
                // The delta keys cover headers, result directions and value types. Each option
                // shown in a list needs its own translated entry.
                return SR.GetString("GridCustomizationGridDeltaHeaderTextDeltaBackground", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Header Text Grid Delta Expression.
        /// </summary>
        public static string GridCustomizationGridDeltaHeaderTextGridDeltaExpression
        {
            get
            {
                return SR.GetString("GridCustomizationGridDeltaHeaderTextGridDeltaExpression", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Header Text Remove Delta Column.
        /// </summary>
        public static string GridCustomizationGridDeltaHeaderTextRemoveDeltaColumn
        {
            get
            {
                return SR.GetString("GridCustomizationGridDeltaHeaderTextRemoveDeltaColumn", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Header Text Result.
        /// </summary>
        public static string GridCustomizationGridDeltaHeaderTextResult
        {
            get
            {
                return SR.GetString("GridCustomizationGridDeltaHeaderTextResult", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Header Text Target Value.
        /// </summary>
        public static string GridCustomizationGridDeltaHeaderTextTargetValue
        {
            get
            {
                return SR.GetString("GridCustomizationGridDeltaHeaderTextTargetValue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Header Text Value.
        /// </summary>
        public static string GridCustomizationGridDeltaHeaderTextValue
        {
            get
            {
                return SR.GetString("GridCustomizationGridDeltaHeaderTextValue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Header Text Value Type.
        /// </summary>
        public static string GridCustomizationGridDeltaHeaderTextValueType
        {
            get
            {
                return SR.GetString("GridCustomizationGridDeltaHeaderTextValueType", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Result Values Greater Is Good.
        /// </summary>
        public static string GridCustomizationGridDeltaResultValuesGreaterIsGood
        {
            get
            {
                // "GreaterIsGood" and "LessIsGood" are labels for the two result directions. Only
                // the display text comes from here.
                return SR.GetString("GridCustomizationGridDeltaResultValuesGreaterIsGood", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Result Values Less Is Good.
        /// </summary>
        public static string GridCustomizationGridDeltaResultValuesLessIsGood
        {
            get
            {
                return SR.GetString("GridCustomizationGridDeltaResultValuesLessIsGood", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Value Type Values Actual Value.
        /// </summary>
        public static string GridCustomizationGridDeltaValueTypeValuesActualValue
        {
            get
            {
                return SR.GetString("GridCustomizationGridDeltaValueTypeValuesActualValue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Value Type Values Actual Variation.
        /// </summary>
        public static string GridCustomizationGridDeltaValueTypeValuesActualVariation
        {
            get
            {
                return SR.GetString("GridCustomizationGridDeltaValueTypeValuesActualVariation", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Value Type Values PercentageOf Target.
        /// </summary>
        public static string GridCustomizationGridDeltaValueTypeValuesPercentageOfTarget
        {
            get
            {
                // The percentage-of-target and percentage-variation labels are different keys with
                // similar wording. Keep the translations distinct so users can tell them apart.
                return SR.GetString("GridCustomizationGridDeltaValueTypeValuesPercentageOfTarget", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Value Type Values Percentage Variation.
        /// </summary>
        public static string GridCustomizationGridDeltaValueTypeValuesPercentageVariation
        {
            get
            {
                return SR.GetString("GridCustomizationGridDeltaValueTypeValuesPercentageVariation", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid delta Value Type Values Value And Percentage.
        /// </summary>
        public static string GridCustomizationGridDeltaValueTypeValuesValueAndPercentage
        {
            get
            {
                // This key is "ValueAndPercentage", naming a combined display option. It is a
                // single entry, not built from the value and percentage keys.
                return SR.GetString("GridCustomizationGridDeltaValueTypeValuesValueAndPercentage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid icon template settings header text.
        /// </summary>
        public static string GridCustomizationGridIconTemplateSettingsHeaderText
        {
            get
            {
                return SR.GetString("GridCustomizationGridIconTemplateSettingsHeaderText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid icon template settings header Text Closed.
        /// </summary>
        public static string GridCustomizationGridIconTemplateSettingsHeaderTextClosed
        {
            get
            {
                return SR.GetString("GridCustomizationGridIconTemplateSettingsHeaderTextClosed", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid icon template settings header Text ColumnName.
        /// </summary>
        public static string GridCustomizationGridIconTemplateSettingsHeaderTextColumnName
        {
            get
            {
                return SR.GetString("GridCustomizationGridIconTemplateSettingsHeaderTextColumnName", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid icon template settings header Text Custom Icon Settings.
        /// </summary>
        public static string GridCustomizationGridIconTemplateSettingsHeaderTextCustomIconSettings
        {
            get
            {
                return SR.GetString("GridCustomizationGridIconTemplateSettingsHeaderTextCustomIconSettings", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid icon template settings header Text InProgress.
        /// </summary>
        public static string GridCustomizationGridIconTemplateSettingsHeaderTextInProgress
        {
            get
            {
                return SR.GetString("GridCustomizationGridIconTemplateSettingsHeaderTextInProgress", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid icon template settings header Text Open.
        /// </summary>
        public static string GridCustomizationGridIconTemplateSettingsHeaderTextOpen
        {
            get
            {
                return SR.GetString("GridCustomizationGridIconTemplateSettingsHeaderTextOpen", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid icon template settings header Text Others.
        /// </summary>
        public static string GridCustomizationGridIconTemplateSettingsHeaderTextOthers
        {
            get
            {
                return SR.GetString("GridCustomizationGridIconTemplateSettingsHeaderTextOthers", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid icon template settings header Text Select IconType.
        /// </summary>
        public static string GridCustomizationGridIconTemplateSettingsHeaderTextSelectIconType
        {
            get
            {
                return SR.GetString("GridCustomizationGridIconTemplateSettingsHeaderTextSelectIconType", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid icon template settings header Text Icon Type value status Icon.
        /// </summary>
        public static string GridCustomizationGridIconTemplateSettingsIconTypeValuesStatusIcon
        {
            get
            {
                // This key uses "IconTypeValues", while the next one uses "IconTypes". The two key
                // stems really differ and each must be matched exactly.
                return SR.GetString("GridCustomizationGridIconTemplateSettingsIconTypeValuesStatusIcon", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Grid Customization grid icon template settings header Text Icon Types Priority Icon.
        /// </summary>
        public static string GridCustomizationGridIconTemplateSettingsIconTypesPriorityIcon
        {
            get
            {
                // The key is "IconTypesPriorityIcon", without "Values", unlike the status-icon key
                // just above.
                return SR.GetString("GridCustomizationGridIconTemplateSettingsIconTypesPriorityIcon", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid properties conditional formatting color palette selection label.
        /// </summary>
        public static string GridPropertiesConditionalFormattingColorPaletteSelectionLabel
        {
            get
            {
                return SR.GetString("GridPropertiesConditionalFormattingColorPaletteSelectionLabel", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid properties conditional formatting based on label content.
        /// </summary>
        public static string GridPropertiesConditionalFormattingBasedOnLabelContent
        {
            get
            {
                return SR.GetString("GridPropertiesConditionalFormattingBasedOnLabelContent", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid properties conditional formatting color settings.
        /// </summary>
        public static string GridPropertiesConditionalFormattingColorSetting
        {
            get
            {
                // The key ends in singular "Setting", although the documentation says "settings".
                return SR.GetString("GridPropertiesConditionalFormattingColorSetting", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid properties conditional formatting grid column title label content.
        /// </summary>
        public static string GridPropertiesConditionalFormattingColumnTitleLabelContent
        {
            get
            {
                return SR.GetString("GridPropertiesConditionalFormattingColumnTitleLabelContent", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the grid properties conditional formatting Foreground Color label.
        /// </summary>
        public static string GridPropertiesConditionalFormattingForegroundColorLabel
        {
            get
            {
                return SR.GetString("GridPropertiesConditionalFormattingForegroundColorLabel", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the HiveThrift Base Errors.
        /// </summary>
        public static string HiveThriftBaseErrors
        {
            get
            {
                // The error captions are looked up like any other label. The wording of a service
                // error shown to the user depends on the current UI culture at the moment it is
                // read.
                return SR.GetString("HiveThriftBaseErrors", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Dashboard Service ErrorMessage.
        /// </summary>
        public static string DashboardServiceErrorMessage
        {
            get
            {
                // The service error message and its detail are separate keys, so each can be
                // translated and shown on its own.
                return SR.GetString("DashboardServiceErrorMessage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Dashboard Service ErrorDetail.
        /// </summary>
        public static string DashboardServiceErrorDetail
        {
            get
            {
                return SR.GetString("DashboardServiceErrorDetail", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Image Toolbar Mode Default.
        /// </summary>
        public static string ImageToolBarModeDefault
        {
            get
            {
                // The image toolbar mode captions (Default and Fill) are display texts only. The
                // mode itself is chosen elsewhere.
                return SR.GetString("ImageToolBarModeDefault", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Image Toolbar Mode Fill.
        /// </summary>
        public static string ImageToolBarModeFill
        {
            get
            {
                return SR.GetString("ImageToolBarModeFill", CultureInfo.CurrentUICulture);
            }
        }
        #endregion
    }
}
