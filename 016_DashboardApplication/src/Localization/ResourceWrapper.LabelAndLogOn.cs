#pragma warning disable 1591

namespace DashboardApplication.Localization
{
    public static partial class ResourceWrapper
    {
        /// <summary>
        /// Each getter in this class builds its lookup afresh on every read: the key literal and
        /// CultureInfo.CurrentUICulture are passed again each time, so a UI culture change on the
        /// calling thread shows up on the next read with no reset or reload step in this code.
        /// </summary>
        public static string ImageToolBarModeFillDescription
        {
            // Only a getter is declared, so callers cannot assign these properties; translated
            // text can change only through the resources that SR.GetString reads, never through
            // this class.
            get
            {
                // The key literal is the only link between this property and its resource entry.
                // Renaming the property leaves the lookup unchanged, while editing only the
                // literal points the property at a different entry. The compiler checks neither
                // side.
                return global::DashboardApplication.Localization.SR.GetString("ImageToolBarModeFillDescription", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The Description keys sit beside short mode keys that share their stem, such as
        /// ImageToolBarModeUniform and ImageToolBarModeUniformDescription. Each pair is read as two
        /// separate lookups, so one entry can be translated or changed without touching the other.
        /// </summary>
        public static string ImageToolBarModeNoneDescription
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImageToolBarModeNoneDescription", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The culture is passed explicitly and is the UI culture, not CultureInfo.CurrentCulture.
        /// The language shown therefore follows the thread's display-language setting, not its
        /// number and date formatting setting. A thread with an English UI culture and a German
        /// formatting culture gets the English entry.
        /// </summary>
        public static string ImageToolBarModeUniform
        {
            get
            {
                // The global:: prefix makes SR and CultureInfo resolve from the root namespace. A
                // nested namespace or type named System or DashboardApplication somewhere else in
                // the program cannot then capture these names and change which lookup runs.
                return global::DashboardApplication.Localization.SR.GetString("ImageToolBarModeUniform", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Like its neighbours, this getter holds no local state. Two threads reading it at once
        /// each pass their own CurrentUICulture, so each can get text in a different language from
        /// the same property.
        /// </summary>
        public static string ImageToolBarModeUniformDescription
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImageToolBarModeUniformDescription", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// UniformToFill is its own key and is not built from Uniform plus another word. Changing
        /// the ImageToolBarModeUniform entry has no effect on the text returned here.
        /// </summary>
        public static string ImageToolBarModeUniformToFill
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImageToolBarModeUniformToFill", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This is the description counterpart of ImageToolBarModeUniformToFill. The two are
        /// separate lookups, so they can be present in a resource set independently and are matched
        /// only by the literals written here.
        /// </summary>
        public static string ImageToolBarModeUniformToFillDescription
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImageToolBarModeUniformToFillDescription", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }     
        /// <summary>
        /// Nothing is stored after the lookup. A caller that copies the returned string into its
        /// own field or control keeps the earlier language after a culture switch until it reads
        /// this property again.
        /// </summary>
        public static string ImageToolBarSetImage
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImageToolBarSetImage", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The key is spelled exactly as the property name, ImportBrowsPath. The resource entry
        /// must carry this same spelling for the lookup to match it, and changing the spelling on
        /// only one side separates the property from its entry.
        /// </summary>
        public static string ImportBrowsPath
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportBrowsPath", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Reading this property twice under the same culture makes two lookups. A caller in a loop
        /// that needs the same text many times can read it once into a local variable, and the
        /// result is the same as long as the culture does not change in between.
        /// </summary>
        public static string ImportButtonContentImport
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportButtonContentImport", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The trailing whitespace after the property name has no effect. The key used is the
        /// literal inside the getter, with no surrounding spaces.
        /// </summary>
        public static string ImportContainerEmptyCollection 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportContainerEmptyCollection", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }   
        /// <summary>
        /// The four ImportDashboard keys (Description, ModifiedDate, Owner, Title) are independent
        /// entries. Their order in this class does not matter, because each getter names its own
        /// key directly and none reads another.
        /// </summary>
        public static string ImportDashboardDescription 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportDashboardDescription", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The returned string is used as it is stored. This getter applies no date formatting of
        /// its own, so any date formatting the caller does is separate from this lookup.
        /// </summary>
        public static string ImportDashboardModifiedDate 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportDashboardModifiedDate", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ImportDashboardOwner 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportDashboardOwner", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// ImportDashboardTitle and ImportDataSourceTitle further below differ in their middle
        /// segment only. They remain two keys with two entries, and mistyping that segment in a
        /// literal would select the other entry instead.
        /// </summary>
        public static string ImportDashboardTitle
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportDashboardTitle", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This key differs from ImportBrowsPath above: the two are distinct entries and can hold
        /// different text under the same culture.
        /// </summary>
        public static string ImportDataSourceBrowsePath 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportDataSourceBrowsePath", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The getter passes no arguments other than the key and the culture, so the text comes
        /// back exactly as stored. Any placeholder in it would have to be filled by the caller.
        /// </summary>
        public static string ImportDataSourceTitle 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportDataSourceTitle", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }   
        /// <summary>
        /// ImportDataSource is a prefix of ImportDataSourceTitle and ImportDataSourceBrowsePath,
        /// but each is a complete key of its own. Nothing here combines them or falls back from one
        /// to another.
        /// </summary>
        public static string ImportDataSource
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportDataSource", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Placement within the partial class does not affect lookup. This and the other Import
        /// members could be moved to any other part of ResourceWrapper without changing what they
        /// return.
        /// </summary>
        public static string ImportHeaderComputer 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportHeaderComputer", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The text for this key is whatever the resources hold for the current UI culture. This
        /// getter does not interpret it or check it as a file system location.
        /// </summary>
        public static string ImportRecentDefaultPath 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportRecentDefaultPath", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// As a static property on a static class, this is reached as
        /// ResourceWrapper.ImportRecentHeader. There is no instance to create and no constructor to
        /// run first.
        /// </summary>
        public static string ImportRecentHeader
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportRecentHeader", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// ImportWidgetTitle and ImportWidgets below are two separate keys. One is not the plural
        /// form of the other as far as this code is concerned, and each is looked up on its own.
        /// </summary>
        public static string ImportWidgetTitle
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportWidgetTitle", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }   
        public static string ImportWidgets
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportWidgets", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// ImportingText and ImportingDataSourceText are distinct entries. Reading one never
        /// triggers a lookup of the other.
        /// </summary>
        public static string ImportingText
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportingText", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ImportingDataSourceText
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ImportingDataSourceText", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }  
        /// <summary>
        /// The key is fixed at compile time as a string literal, so the only input that can vary
        /// between two reads of this property is the thread's current UI culture.
        /// </summary>
        public static string IndicatorFetchingDataFromServer
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("IndicatorFetchingDataFromServer", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        } 
        /// <summary>
        /// The two InfoHelper keys differ in their second word only (Table versus Views). Each
        /// getter passes its own literal, so mixing up the two would show the wrong message with no
        /// error from this class.
        /// </summary>
        public static string InfoHelperTableInformation 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InfoHelperTableInformation", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string InfoHelperViewsInformation 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InfoHelperViewsInformation", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Four keys cover two connectives and their negated forms: And, AndNot, Or and OrNot.
        /// Because the negated forms have their own keys, their text in each language comes from a
        /// single resource entry rather than from joining two strings in code.
        /// </summary>
        public static string InitialFilterAnd
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialFilterAnd", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// AndNot is looked up as one whole key. It does not reuse the InitialFilterAnd entry, so a
        /// change to that entry leaves the AndNot text as it is.
        /// </summary>
        public static string InitialFilterAndNot
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialFilterAndNot", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }   
        public static string InitialFilterOr
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialFilterOr", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// OrNot completes the set of four connective keys. Adding another connective would need a
        /// new property with its own key, since none of these getters is parameterized.
        /// </summary>
        public static string InitialFilterOrNot
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialFilterOrNot", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }    
        /// <summary>
        /// The TopN segment is part of the literal key and is taken as written. No count or
        /// argument is substituted into this lookup.
        /// </summary>
        public static string InitialFilterUserControlTopN 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialFilterUserControlTopN", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }     
        /// <summary>
        /// Three keys cover the boolean field states False, Null and True. Each is its own lookup,
        /// so the text shown for a null state is whatever its entry holds and is not derived from
        /// the other two.
        /// </summary>
        public static string InitialFilterUserControlsBooleanFieldFalse
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialFilterUserControlsBooleanFieldFalse", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }   
        /// <summary>
        /// The Null key is a separate resource entry. Its text for a given culture is independent
        /// of the False and True entries beside it.
        /// </summary>
        public static string InitialFilterUserControlsBooleanFieldNull
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialFilterUserControlsBooleanFieldNull", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string InitialFilterUserControlsBooleanFieldTrue
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialFilterUserControlsBooleanFieldTrue", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This long key is matched only as a whole string. A shorter key such as
        /// InitialFilterUserControlTopN is unrelated to it despite the shared prefix.
        /// </summary>
        public static string InitialFilterUserControlDimensionConditionItemRelativeDates
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialFilterUserControlDimensionConditionItemRelativeDates", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The three wizard description lines are declared in the order One, Three, Two.
        /// Declaration order is irrelevant here, because each getter is reached by name and none
        /// depends on another.
        /// </summary>
        public static string InitialWizardAtCanvasDescriptionLineOne
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialWizardAtCanvasDescriptionLineOne", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Line Three is read on its own. Nothing in this class joins the three lines or inserts
        /// separators between them, so any joining is left to the code that reads them.
        /// </summary>
        public static string InitialWizardAtCanvasDescriptionLineThree
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialWizardAtCanvasDescriptionLineThree", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string InitialWizardAtCanvasDescriptionLineTwo
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialWizardAtCanvasDescriptionLineTwo", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This key starts with the same InitialWizardAtCanvas stem as the description lines, yet
        /// it is an independent entry that can be edited without affecting them.
        /// </summary>
        public static string InitialWizardAtCanvasStartWithDataSource
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InitialWizardAtCanvasStartWithDataSource", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The ScrollableDashboardWizard keys follow the InitialWizardAtCanvas layout but have two
        /// description lines rather than three. There is no LineThree key in this group.
        /// </summary>
        public static string ScrollableDashboardWizardAtScrollableDashboard
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ScrollableDashboardWizardAtScrollableDashboard", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ScrollableDashboardWizardAtCanvasDescriptionLineOne
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ScrollableDashboardWizardAtCanvasDescriptionLineOne", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Like every getter here, this one passes the culture explicitly. The result therefore
        /// does not depend on any default culture that SR itself may hold, only on what the thread
        /// reports at the moment of the call.
        /// </summary>
        public static string ScrollableDashboardWizardAtCanvasDescriptionLineTwo
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ScrollableDashboardWizardAtCanvasDescriptionLineTwo", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This is a single message key. No table or column names are passed into the lookup, so
        /// the returned text is fixed per culture.
        /// </summary>
        public static string InvalidColumnsAndTables
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("InvalidColumnsAndTables", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The relation editor labels are split into four keys: the left and right table plus a
        /// condition for each side. The Left and Right literals must stay matched to their
        /// properties, or the two sides would show each other's text.
        /// </summary>
        public static string JoinEditorRelationLeftTable
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("JoinEditorRelationLeftTable", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string JoinEditorRelationLeftTableCondition
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("JoinEditorRelationLeftTableCondition", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The relationship label sits between the left and right keys in this class, but that
        /// order has no bearing on lookup.
        /// </summary>
        public static string JoinEditorRelationRelationship
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("JoinEditorRelationRelationship", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string JoinEditorRelationRightTable
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("JoinEditorRelationRightTable", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string JoinEditorRelationRightTableCondition
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("JoinEditorRelationRightTableCondition", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The window title key and the two merge-action keys below share the JoinEditorWindow
        /// stem. They are looked up separately, so each can be translated on its own.
        /// </summary>
        public static string JoinEditorWindowTitle
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("JoinEditorWindowTitle", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The InvalidRelation and RelationAlreadyExists keys are two distinct messages. This class
        /// gives no way to select one from the other, so each is read by its own property name.
        /// </summary>
        public static string JoinEditorWindowMergeButtonClickActionInvokeInvalidRelation
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("JoinEditorWindowMergeButtonClickActionInvokeInvalidRelation", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string JoinEditorWindowMergeButtonClickActionInvokeRelationAlreadyExists
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("JoinEditorWindowMergeButtonClickActionInvokeRelationAlreadyExists", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This returns the tooltip content as stored for the culture. No wrapping or trimming is
        /// applied here.
        /// </summary>
        public static string JsonInformationIconTooltipContent
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("JsonInformationIconTooltipContent", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This key has no group prefix in this part of the class. Its name on its own ties it to
        /// its resource entry.
        /// </summary>
        public static string KeepDataSourceChanges 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("KeepDataSourceChanges", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The text is fixed per culture. No name value is passed in, so the key's wording cannot
        /// include the duplicate name unless the caller adds it.
        /// </summary>
        public static string KpiNameExists 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("KpiNameExists", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This key and the LabelRichTextEditWindowTooltip keys below are separate entries, even
        /// where they describe similar actions in the interface.
        /// </summary>
        public static string LabelClearFormattingTooltip
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelClearFormattingTooltip", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The rich-text editor tooltips share one long prefix and differ only in their final
        /// segment (AddHyperlink, AlignBottom, Bold and so on). Each literal must keep that final
        /// segment exactly as written.
        /// </summary>
        public static string LabelRichTextEditWindowTooltipAddHyperlink
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipAddHyperlink", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipAlignBottom
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipAlignBottom", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipAlignCenter
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipAlignCenter", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipAlignLeft
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipAlignLeft", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipAlignMiddle
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipAlignMiddle", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The right-alignment key ends in AlignmentRight, while its neighbours use Align followed
        /// by the side. Because keys are plain literals, the resource entry must use this exact
        /// form to be found.
        /// </summary>
        public static string LabelRichTextEditWindowTooltipAlignmentRight
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipAlignmentRight", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipAlignTop
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipAlignTop", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipBackground
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipBackground", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Bold, Italic and Underline are each read through their own key. No style key is derived
        /// from another inside this class.
        /// </summary>
        public static string LabelRichTextEditWindowTooltipBold
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipBold", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Add, Edit and Remove Hyperlink are three entries with a common prefix. Each getter
        /// returns only its own text and makes no check on the state of any hyperlink.
        /// </summary>
        public static string LabelRichTextEditWindowTooltipEditHyperlink
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipEditHyperlink", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipFontFamily
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipFontFamily", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipFontSize
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipFontSize", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// EjConditionalFormattingFont sits among the LabelRichText members but is an unrelated
        /// key. Where it is declared has no effect on the lookup it performs.
        /// </summary>
        public static string EjConditionalFormattingFont
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("EjConditionalFormattingFont", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Foreground, Background and Highlight are three separate tooltip keys. Changing the
        /// wording of one in the resources does not carry over to the others.
        /// </summary>
        public static string LabelRichTextEditWindowTooltipForeground
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipForeground", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipHighlight
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipHighlight", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipItalic
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipItalic", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipRemoveHyperlink
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipRemoveHyperlink", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextEditWindowTooltipUnderline
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextEditWindowTooltipUnderline", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This message is returned as stored. No validation runs in this getter; it only supplies
        /// the text.
        /// </summary>
        public static string LabelRichTextErrorEmpty
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextErrorEmpty", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// LabelRichTextHyperlink is a shorter key than the tooltip keys above and has no link to
        /// them beyond sharing the LabelRichText start.
        /// </summary>
        public static string LabelRichTextHyperlink
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextHyperlink", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// NewSameWindow, NewTab and NewWindow are three distinct option labels. Each has its own
        /// entry, so they can be reordered in this class freely.
        /// </summary>
        public static string LabelRichTextNewSameWindow
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextNewSameWindow", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextNewTab
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextNewTab", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelRichTextNewWindow
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelRichTextNewWindow", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// LabelTextAlignLeftTooltip is a different key from
        /// LabelRichTextEditWindowTooltipAlignLeft. Editing one entry leaves the other unchanged,
        /// even if both show similar text.
        /// </summary>
        public static string LabelTextAlignLeftTooltip
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelTextAlignLeftTooltip", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LabelTextAlignRightTooltip
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LabelTextAlignRightTooltip", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// LegendTextValidate and LegendTextValues differ only in their final letters. A slip in
        /// either literal would select the other entry with no error from this class.
        /// </summary>
        public static string LegendTextValidate
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LegendTextValidate", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LegendTextValues
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LegendTextValues", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The header text is fixed for each culture. Nothing about the linked report is passed
        /// into the lookup.
        /// </summary>
        public static string LinkedReportContainerHeaderText
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LinkedReportContainerHeaderText", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// LinkErrorMessage and LinkErrorDetail are two separate lookups. Showing both means
        /// reading both properties, since neither includes the other.
        /// </summary>
        public static string LinkErrorMessage
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LinkErrorMessage", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LinkErrorDetail
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LinkErrorDetail", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This alert text comes back as stored for the current UI culture, with no arguments added
        /// to it.
        /// </summary>
        public static string ListBoxDropAlertBox
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ListBoxDropAlertBox", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The LogOnAuthenticationType group has a base key plus three option keys
        /// (DashboardServer, Windows, Server). Each is looked up on its own, so the labels for the
        /// choices and the heading can differ in each language.
        /// </summary>
        public static string LogOnAuthenticationType
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnAuthenticationType", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnAuthenticationTypeDashboardServer
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnAuthenticationTypeDashboardServer", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnAuthenticationTypeWindows
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnAuthenticationTypeWindows", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Server and DashboardServer are distinct keys even though one name ends the other. Each
        /// getter passes its full literal, so no prefix matching is involved.
        /// </summary>
        public static string LogOnAuthenticationTypeServer
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnAuthenticationTypeServer", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// LogOnErrorMessage404, LogOnErrorMessage1 and LogOnErrorMessage2 differ only in their
        /// trailing segment. That segment is part of the literal key and is not built from any
        /// value at run time.
        /// </summary>
        public static string LogOnErrorMessage404
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnErrorMessage404", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnErrorMessage1
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnErrorMessage1", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnErrorMessage2
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnErrorMessage2", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The timeout message is a fixed lookup. No duration is inserted by this getter, so any
        /// time value the caller needs must be added outside it.
        /// </summary>
        public static string LogOnErrorTimeout
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnErrorTimeout", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This key is read on its own and does not reuse any text from the LogOnError keys above
        /// it.
        /// </summary>
        public static string LogOnErrorSameUserInformation
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnErrorSameUserInformation", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// LogOnRememberMe and LogOnPageHeaderTextRememberMe further down are two separate entries,
        /// and each property returns only its own.
        /// </summary>
        public static string LogOnRememberMe
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnRememberMe", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnServer
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnServer", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnTitleText
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnTitleText", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// LogOnPageButtonTextLogOn and LogOnPageButton are distinct keys despite the shared start.
        /// Each returns the text of its own entry.
        /// </summary>
        public static string LogOnPageButtonTextLogOn
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnPageButtonTextLogOn", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string LogOnPageButton
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnPageButton", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The LogOnPageHeaderText keys (LogOn, LogOff, Portal, RememberMe, Reports) each have
        /// their own getter. The suffix in the literal alone decides which entry comes back.
        /// </summary>
        public static string LogOnPageHeaderTextLogOn
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnPageHeaderTextLogOn", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnPageHeaderTextLogOff
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnPageHeaderTextLogOff", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnPageHeaderTextPortal
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnPageHeaderTextPortal", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnPageHeaderTextRememberMe
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnPageHeaderTextRememberMe", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnPageHeaderTextReports
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnPageHeaderTextReports", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The password and user name labels are fixed per culture. This class returns label text
        /// only and handles no credential values.
        /// </summary>
        public static string LogOnPagePassword
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnPagePassword", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnPageUserName
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("LogOnPageUserName", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The MainWindow alert keys are plain messages. No exception details or report names are
        /// passed to the lookup, so any such detail must be added by the caller.
        /// </summary>
        public static string MainWindowAlertBoxMessageErrorReportLoading
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MainWindowAlertBoxMessageErrorReportLoading", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MainWindowAlertBoxMessageUnhandledException
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MainWindowAlertBoxMessageUnhandledException", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MainWindowLoadingReportAlertMessage
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MainWindowLoadingReportAlertMessage", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Reading this property only returns text. No restart or other action happens in the
        /// getter.
        /// </summary>
        public static string MainWindowApplicationRestarts 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MainWindowApplicationRestarts", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MainWindowPreviewRefreshUserList
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MainWindowPreviewRefreshUserList", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Map region names use one key per region or world grouping. A list built by reading them
        /// all reflects the UI culture at the time it was built, and it needs rebuilding to follow
        /// a later culture change.
        /// </summary>
        public static string MapDisplayNameAfrica
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameAfrica", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MapDisplayNameAsia
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameAsia", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The key is MapDisplayNameAustraliaTerritories as written. The resource entry must match
        /// this full literal, not a shortened region name.
        /// </summary>
        public static string MapDisplayNameAustraliaTerritories
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameAustraliaTerritories", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MapDisplayNameCanada
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameCanada", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MapDisplayNameEurope
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameEurope", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MapDisplayNameFrance
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameFrance", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MapDisplayNameGermany
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameGermany", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MapDisplayNameIndia
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameIndia", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MapDisplayNameNorthAmerica
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameNorthAmerica", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MapDisplayNameSouthAmerica
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameSouthAmerica", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MapDisplayNameUnitedKingdom
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameUnitedKingdom", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Each map key is separate. The UnitedStatesOfAmerica and NorthAmerica entries do not
        /// share text, and one cannot be changed through the other.
        /// </summary>
        public static string MapDisplayNameUnitedStatesOfAmerica
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameUnitedStatesOfAmerica", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MapDisplayNameWorldContinent
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameWorldContinent", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// WorldContinent and WorldCountries are two keys that differ in their final word. Both are
        /// read independently, like the other map names.
        /// </summary>
        public static string MapDisplayNameWorldCountries
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MapDisplayNameWorldCountries", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The two MeasureFilter header keys are independent column captions, each read by its own
        /// literal.
        /// </summary>
        public static string MeasureFilterHeaderTextColumnName 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MeasureFilterHeaderTextColumnName", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string MeasureFilterHeaderTextRanges 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MeasureFilterHeaderTextRanges", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// MergeButton is a key of its own and is not tied to the
        /// JoinEditorWindowMergeButtonClickAction keys above, even though it shares a word with
        /// them.
        /// </summary>
        public static string MergeButton
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MergeButton", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string MessageWidgetNotConfigured
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("MessageWidgetNotConfigured", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string NewUserLogin 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("NewUserLogin", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// NoButton, OkButton and SetButton are generic button captions. Each is a single fixed
        /// lookup with no arguments.
        /// </summary>
        public static string NoButton
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("NoButton", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// OdbcErrorEmpty and the OdbcUserControl keys below are separate entries. The Postgre keys
        /// that come between them in this class have no bearing on their lookup.
        /// </summary>
        public static string OdbcErrorEmpty
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OdbcErrorEmpty", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }      

        /// <summary>
        /// The three Postgre keys differ in their middle segment (String, DateTime, Number). Each
        /// literal must keep that segment exactly, or the wrong conversion message would be
        /// returned.
        /// </summary>
        public static string PostgreUnableToConvertStringToCorrespondingDataType
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("PostgreUnableToConvertStringToCorrespondingDataType", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string PostgreUnableToConvertDateTimeToCorrespondingDataType
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("PostgreUnableToConvertDateTimeToCorrespondingDataType", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string PostgreUnableToConvertNumberToCorrespondingDataType
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("PostgreUnableToConvertNumberToCorrespondingDataType", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The two alert keys end in DriverOption and DataSourceNameOption. They are looked up
        /// separately from the plain OdbcUserControlDriver and OdbcUserControlDataSourceName labels
        /// below.
        /// </summary>
        public static string OdbcUserControlAlertMessageDriverOption
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OdbcUserControlAlertMessageDriverOption", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string OdbcUserControlAlertMessageDataSourceNameOption
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OdbcUserControlAlertMessageDataSourceNameOption", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string OdbcUserControlDriver
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OdbcUserControlDriver", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string OdbcUserControlDataSourceName
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OdbcUserControlDataSourceName", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string OkButton
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OkButton", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string SetButton
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("SetButton", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// RecursiveScheduling and EveryTextForRefresh are plain keys. No interval or count is
        /// passed, so any number the caller shows must be combined with this text outside the
        /// class.
        /// </summary>
        public static string RecursiveScheduling
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("RecursiveScheduling", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string EveryTextForRefresh
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("EveryTextForRefresh", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The text of this entry is returned as stored for the current UI culture. This getter
        /// does not open, check or change it.
        /// </summary>
        public static string OnlineHelpLink
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OnlineHelpLink", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The OpenFileDialog keys return their text unchanged. No filter syntax is built, checked
        /// or escaped here, so the entries themselves must already hold the form the caller
        /// expects.
        /// </summary>
        public static string OpenFileDialogDataSourceFilterDataSourceFiles
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OpenFileDialogDataSourceFilterDataSourceFiles", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string OpenFileDialogReportFilterDashboard
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OpenFileDialogReportFilterDashboard", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string OpenFileDialogSaveAsBookmarkDashboardWidget
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OpenFileDialogSaveAsBookmarkDashboardWidget", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string OpenFileDialogSaveAtLocationDashboardDataSource 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OpenFileDialogSaveAtLocationDashboardDataSource", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// ExportUserFilterFileName sits among the OpenFileDialog keys but has its own prefix. It
        /// is looked up in the same way and is unrelated to them otherwise.
        /// </summary>
        public static string ExportUserFilterFileName
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ExportUserFilterFileName", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string OpenFileDialogWidgetFilterDashboardFiles
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OpenFileDialogWidgetFilterDashboardFiles", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This key and OpenFileDialogWidgetFilterDashboardFiles just above differ only by Map.
        /// Each literal must keep that difference to return its own entry.
        /// </summary>
        public static string OpenFileDialogWidgetFilterDashboardMapFiles
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("OpenFileDialogWidgetFilterDashboardMapFiles", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Only this one key with the Part1 segment is read by this getter. It joins no other entry
        /// to the result.
        /// </summary>
        public static string ParallelQueryExecutionProblemPart1
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ParallelQueryExecutionProblemPart1", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The ParameterSettingWindow keys cover source and target columns, the source widget,
        /// target dashboards and the window title. Each is a separate lookup with no shared state
        /// between them.
        /// </summary>
        public static string ParameterSettingWindowSourceColumn
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ParameterSettingWindowSourceColumn", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ParameterSettingWindowSourceWidget
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ParameterSettingWindowSourceWidget", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ParameterSettingWindowTargetDashboards
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ParameterSettingWindowTargetDashboards", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ParameterSettingWindowTargetColumn
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ParameterSettingWindowTargetColumn", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ParameterSettingWindowTitle
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("ParameterSettingWindowTitle", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// PopupHeaderTextCustomLegendSettings and PopupHeaderTextSortSetting share a prefix only.
        /// Each returns its own fixed header text.
        /// </summary>
        public static string PopupHeaderTextCustomLegendSettings
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("PopupHeaderTextCustomLegendSettings", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string PopupHeaderTextSortSetting
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("PopupHeaderTextSortSetting", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string PreviewDataText
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("PreviewDataText", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This tooltip key is read like every other one here: the literal plus the current UI
        /// culture, with no caching of the result.
        /// </summary>
        public static string PrimaryYAxisFormattingTooltip
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("PrimaryYAxisFormattingTooltip", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }       
        /// <summary>
        /// This message is a fixed string per culture. No file name is passed into the lookup, so
        /// the caller must supply any path it wants to show.
        /// </summary>
        public static string PromptFileNotFound 
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("PromptFileNotFound", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }       
        /// <summary>
        /// PropertiesTrendLineLineStyle and PropertiesTrendLineLineStyleDash are two keys where one
        /// extends the other. Each getter passes its full literal, so the shorter key never returns
        /// the Dash entry.
        /// </summary>
        public static string PropertiesTrendLineLineStyle
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("PropertiesTrendLineLineStyle", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string PropertiesTrendLineLineStyleDash
        {
            get
            {
                return global::DashboardApplication.Localization.SR.GetString("PropertiesTrendLineLineStyleDash", global::System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

    }
}

#pragma warning restore 1591
