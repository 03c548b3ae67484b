/*
 * Exposes a long list of read-only static string properties, and each getter hands a fixed key
 * string plus the calling thread's current UI culture to SR.GetString, then returns the result
 * unchanged. This part of the class keeps no field, cache or other state, so every property read
 * makes a fresh call. The properties can be read in any order, from any code, with no setup first.
 * In each getter the key literal is the same text as the property's own name, so the property name
 * is the only handle a caller needs. The class is static, so members are reached as
 * ResourceWrapper.Name and no instance is ever created.
 */
namespace DashboardApplication.Localization
{
    /// <summary>
    /// Defines the <see cref="ResourceWrapper" />
    /// </summary>
    public static partial class ResourceWrapper
    {
        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextDay
        /// </summary>
        public static string RelationalSplitButtonHeaderTextDay
        {
            // The getter body runs on every read, so the text is fetched again each time rather
            // than computed once and kept. A caller that stores the returned string keeps the old
            // language after the UI culture changes, and must read the property again to follow
            // the switch.
            get
            {
                // CurrentUICulture is the culture that picks the language of user-facing text, as
                // distinct from CurrentCulture, which drives number and date formatting. Passing
                // the UI culture means the user's regional format settings play no part in the
                // culture handed over here.
                return SR.GetString("RelationalSplitButtonHeaderTextDay", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextDayMonthYear
        /// </summary>
        public static string RelationalSplitButtonHeaderTextDayMonthYear
        {
            // There is no backing field behind this property. Nothing has to be invalidated or
            // reset when the language changes; the next read simply passes the then-current
            // culture.
            get
            {
                // The key literal and the property name are two separate strings. Renaming the
                // property with a refactoring tool leaves this literal as it is, so the key
                // changes only when the literal itself is edited.
                return SR.GetString("RelationalSplitButtonHeaderTextDayMonthYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextDayOfWeek
        /// </summary>
        public static string RelationalSplitButtonHeaderTextDayOfWeek
        {
            // The getter takes no arguments and has no side effects in this class, so reading it
            // from data binding, logging or a debugger watch costs one call and alters nothing
            // here.
            get
            {
                // CultureInfo.CurrentUICulture belongs to the calling thread. A read made on a
                // worker thread passes that thread's UI culture, which can differ from the one set
                // on the UI thread.
                return SR.GetString("RelationalSplitButtonHeaderTextDayOfWeek", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextDayOfYear
        /// </summary>
        public static string RelationalSplitButtonHeaderTextDayOfYear
        {
            get
            {
                // DayOfWeek and DayOfYear share a prefix but are wholly separate literals. This
                // code builds no key from parts and does no prefix matching, so each property
                // passes only its own full key.
                return SR.GetString("RelationalSplitButtonHeaderTextDayOfYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextDays
        /// </summary>
        public static string RelationalSplitButtonHeaderTextDays
        {
            // Singular and plural labels are separate properties. This one passes the key ending
            // in Days, while RelationalSplitButtonHeaderTextDay passes the key ending in Day, so
            // code that needs the plural wording must read this property.
            get
            {
                // The value is returned straight from the call, with no null check, trimming or
                // fallback in this class. Whatever SR.GetString yields is exactly what the caller
                // receives.
                return SR.GetString("RelationalSplitButtonHeaderTextDays", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextDistinctCount
        /// </summary>
        public static string RelationalSplitButtonHeaderTextDistinctCount
        {
            get
            {
                // Worked example of the call shape. With the thread's UI culture set to French,
                // reading ResourceWrapper.RelationalSplitButtonHeaderTextDistinctCount passes the
                // literal RelationalSplitButtonHeaderTextDistinctCount and the French CultureInfo
                // object to SR.GetString, then returns that call's string.
                return SR.GetString("RelationalSplitButtonHeaderTextDistinctCount", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextEditMenu
        /// </summary>
        public static string RelationalSplitButtonHeaderTextEditMenu
        {
            // Nothing in this getter ties the text to a menu or any other control. The property
            // only returns a string, and the caller decides where it is shown.
            get
            {
                // This getter has no try or catch. Any exception thrown inside SR.GetString
                // reaches the caller of the property directly.
                return SR.GetString("RelationalSplitButtonHeaderTextEditMenu", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextExactDate
        /// </summary>
        public static string RelationalSplitButtonHeaderTextExactDate
        {
            get
            {
                // ExactDate, ExactDateTime and ExactTime are three independent literals. Adding
                // another variant means adding a new property whose literal carries the new key,
                // because nothing here combines pieces into a key at run time.
                return SR.GetString("RelationalSplitButtonHeaderTextExactDate", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextExactDateTime
        /// </summary>
        public static string RelationalSplitButtonHeaderTextExactDateTime
        {
            get
            {
                // ExactDateTime is not assembled from the ExactDate and ExactTime entries. It is
                // fetched under its own key, so its text can differ freely from the two shorter
                // labels.
                return SR.GetString("RelationalSplitButtonHeaderTextExactDateTime", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextExactTime
        /// </summary>
        public static string RelationalSplitButtonHeaderTextExactTime
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextExactTime", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextFirstNRecords
        /// </summary>
        public static string RelationalSplitButtonHeaderTextFirstNRecords
        {
            get
            {
                // The N inside this key is simply part of the literal. This getter performs no
                // placeholder substitution on the key or on the returned text.
                return SR.GetString("RelationalSplitButtonHeaderTextFirstNRecords", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextFormat
        /// </summary>
        public static string RelationalSplitButtonHeaderTextFormat
        {
            get
            {
                // The returned text is not passed through string.Format or any other placeholder
                // replacement here. If the text holds placeholders, filling them in is left to
                // whoever reads the property.
                return SR.GetString("RelationalSplitButtonHeaderTextFormat", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextHour
        /// </summary>
        public static string RelationalSplitButtonHeaderTextHour
        {
            get
            {
                // The Hour property passes one key and HourMore, further down, passes another.
                // HourMore is not produced at run time by appending text to this one.
                return SR.GetString("RelationalSplitButtonHeaderTextHour", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextHourMore
        /// </summary>
        public static string RelationalSplitButtonHeaderTextHourMore
        {
            get
            {
                // This property returns only the text stored under the HourMore key. Changing the
                // Hour text has no effect on what this getter returns.
                return SR.GetString("RelationalSplitButtonHeaderTextHourMore", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxYear
        /// </summary>
        public static string RelationalSplitButtonTextBoxYear
        {
            // The RelationalSplitButtonTextBox group starts here. These properties use that prefix
            // rather than RelationalSplitButtonHeaderText, so a TextBox entry and a HeaderText
            // entry with the same ending, such as Year, are fetched separately.
            get
            {
                // RelationalSplitButtonTextBoxYear and RelationalSplitButtonHeaderTextYear differ
                // only in the middle segment of the key. Editing the text behind one leaves the
                // other unchanged.
                return SR.GetString("RelationalSplitButtonTextBoxYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxQuarter
        /// </summary>
        public static string RelationalSplitButtonTextBoxQuarter
        {
            get
            {
                // Quarter text from the TextBox group is independent of
                // RelationalSplitButtonHeaderTextQuarter and of the Quarters plural property. The
                // three can be given different wording without touching code.
                return SR.GetString("RelationalSplitButtonTextBoxQuarter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxMonth
        /// </summary>
        public static string RelationalSplitButtonTextBoxMonth
        {
            get
            {
                // The properties are independent of one another, so this Month getter can be read
                // before or after any of the others with the same result.
                return SR.GetString("RelationalSplitButtonTextBoxMonth", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxWeek
        /// </summary>
        public static string RelationalSplitButtonTextBoxWeek
        {
            get
            {
                // No state is shared between properties, so concurrent reads of this and any other
                // property do not contend over anything in this class.
                return SR.GetString("RelationalSplitButtonTextBoxWeek", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxDay
        /// </summary>
        public static string RelationalSplitButtonTextBoxDay
        {
            get
            {
                // This getter returns the TextBox form of the Day label, which is distinct from
                // both RelationalSplitButtonHeaderTextDay and RelationalSplitButtonHeaderTextDays.
                return SR.GetString("RelationalSplitButtonTextBoxDay", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxHour
        /// </summary>
        public static string RelationalSplitButtonTextBoxHour
        {
            get
            {
                // RelationalSplitButtonTextBoxHour and RelationalSplitButtonHeaderTextHour are
                // separate keys. A control bound to one does not pick up text changes made to the
                // other.
                return SR.GetString("RelationalSplitButtonTextBoxHour", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextHours
        /// </summary>
        public static string RelationalSplitButtonHeaderTextHours
        {
            get
            {
                // Where a property sits in the class has no effect on its result. Hours is placed
                // far from Hour, yet both behave the same way and can be read in any order.
                return SR.GetString("RelationalSplitButtonHeaderTextHours", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextLast
        /// </summary>
        public static string RelationalSplitButtonHeaderTextLast
        {
            get
            {
                // Short keys such as Last are passed whole, just as the longer ones are. Nothing
                // in this getter relates it to LastNRecords, even though one name starts with the
                // other.
                return SR.GetString("RelationalSplitButtonHeaderTextLast", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextLastNRecords
        /// </summary>
        public static string RelationalSplitButtonHeaderTextLastNRecords
        {
            get
            {
                // LastNRecords, FirstNRecords and TopNRecords are three separate properties with
                // three separate literals. Each returns only its own entry.
                return SR.GetString("RelationalSplitButtonHeaderTextLastNRecords", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextMax
        /// </summary>
        public static string RelationalSplitButtonHeaderTextMax
        {
            get
            {
                // Max and Min further down are separate getters. Neither is computed from the
                // other, so each label must exist under its own key.
                return SR.GetString("RelationalSplitButtonHeaderTextMax", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextMeasureFiltering
        /// </summary>
        public static string RelationalSplitButtonHeaderTextMeasureFiltering
        {
            get
            {
                // This getter sends the literal and the culture and nothing else. No extra
                // context, such as which measure is selected, reaches the call from here.
                return SR.GetString("RelationalSplitButtonHeaderTextMeasureFiltering", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextMin
        /// </summary>
        public static string RelationalSplitButtonHeaderTextMin
        {
            get
            {
                // Min follows the same shape as Max. Swapping the two when wiring controls would
                // show the wrong label, since neither getter checks how it is used.
                return SR.GetString("RelationalSplitButtonHeaderTextMin", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextMinutes
        /// </summary>
        public static string RelationalSplitButtonHeaderTextMinutes
        {
            get
            {
                // Minutes and Seconds further down are plural keys that have no singular
                // counterpart among the properties here. Code wanting a singular form finds no
                // property for it in this part of the class.
                return SR.GetString("RelationalSplitButtonHeaderTextMinutes", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextMonth
        /// </summary>
        public static string RelationalSplitButtonHeaderTextMonth
        {
            get
            {
                // This returns the HeaderText Month label, which is distinct from
                // RelationalSplitButtonTextBoxMonth and from the plural
                // RelationalSplitButtonHeaderTextMonths.
                return SR.GetString("RelationalSplitButtonHeaderTextMonth", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextMonthDayYear
        /// </summary>
        public static string RelationalSplitButtonHeaderTextMonthDayYear
        {
            get
            {
                // MonthDayYear and DayMonthYear use the same words in a different order and are
                // different keys. Wiring them to the wrong controls would swap the labels, and
                // neither getter detects that.
                return SR.GetString("RelationalSplitButtonHeaderTextMonthDayYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the UserControlCustomDateTimeTitle
        /// </summary>
        public static string UserControlCustomDateTimeTitle
        {
            get
            {
                // Not every key in this class carries the RelationalSplitButton prefix. This one
                // and the Details key that follows use another naming pattern, and callers can
                // reach them only by their exact property names.
                return SR.GetString("UserControlCustomDateTimeTitle", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the UserControlCustomDateTimeDetails
        /// </summary>
        public static string UserControlCustomDateTimeDetails
        {
            get
            {
                // Title and Details are fetched independently. A caller that shows both makes two
                // calls, each passing the culture current at that moment.
                return SR.GetString("UserControlCustomDateTimeDetails", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextCustom
        /// </summary>
        public static string RelationalSplitButtonHeaderTextCustom
        {
            get
            {
                // Custom and CustomSort are separate literals. Reading Custom never returns the
                // CustomSort text, even though one key begins with the other.
                return SR.GetString("RelationalSplitButtonHeaderTextCustom", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextCustomSort
        /// </summary>
        public static string RelationalSplitButtonHeaderTextCustomSort
        {
            get
            {
                // This getter passes the CustomSort key. Sorting-related labels further down, such
                // as SortAscending, SortDescending and SortDefault, each use their own keys as
                // well.
                return SR.GetString("RelationalSplitButtonHeaderTextCustomSort", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxAutomatic
        /// </summary>
        public static string RelationalSplitButtonTextBoxAutomatic
        {
            get
            {
                // The Automatic label sits in the TextBox group. Like its neighbours, it takes its
                // language only from the UI culture passed on this line.
                return SR.GetString("RelationalSplitButtonTextBoxAutomatic", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxTwoDigit
        /// </summary>
        public static string RelationalSplitButtonTextBoxTwoDigit
        {
            get
            {
                // TwoDigit here and CustomDateFormattingDisplayNameTwoDigit further down are two
                // distinct keys in two different groups. Changing one leaves the other unchanged.
                return SR.GetString("RelationalSplitButtonTextBoxTwoDigit", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxFourDigit
        /// </summary>
        public static string RelationalSplitButtonTextBoxFourDigit
        {
            get
            {
                // FourDigit has a TextBox property but no CustomDateFormattingDisplayName
                // counterpart among the properties here.
                return SR.GetString("RelationalSplitButtonTextBoxFourDigit", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxFirstName
        /// </summary>
        public static string RelationalSplitButtonTextBoxFirstName
        {
            get
            {
                // FirstName, FullName and Abbreviation in the TextBox group are independent of the
                // CustomDateFormattingDisplayName Day and Month variants, which carry their own
                // keys.
                return SR.GetString("RelationalSplitButtonTextBoxFirstName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxFullName
        /// </summary>
        public static string RelationalSplitButtonTextBoxFullName
        {
            get
            {
                // Each read of FullName calls SR.GetString again. A list that shows many labels
                // makes one call per label per read.
                return SR.GetString("RelationalSplitButtonTextBoxFullName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxAbbreviation
        /// </summary>
        public static string RelationalSplitButtonTextBoxAbbreviation
        {
            get
            {
                // The Abbreviation key is passed exactly as written, with no casing or spacing
                // changes applied before the call.
                return SR.GetString("RelationalSplitButtonTextBoxAbbreviation", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxNumeric
        /// </summary>
        public static string RelationalSplitButtonTextBoxNumeric
        {
            get
            {
                // Numeric and NumericWithZero are separate properties. The with-zero text is not
                // built by adding anything to the Numeric text.
                return SR.GetString("RelationalSplitButtonTextBoxNumeric", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBoxNumericWithZero
        /// </summary>
        public static string RelationalSplitButtonTextBoxNumericWithZero
        {
            get
            {
                // This key, RelationalSplitButtonTextBoxNumericWithZero, is distinct from
                // CustomDateFormattingDisplayNameNumericswithZero further down. That one has a
                // lowercase w and a different prefix, and each property passes only its own
                // spelling.
                return SR.GetString("RelationalSplitButtonTextBoxNumericWithZero", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonTextBox12Hour
        /// </summary>
        public static string RelationalSplitButtonTextBox12Hour
        {
            // A C# identifier cannot begin with a digit, but 12Hour comes at the end of the name
            // here, so the property name and its key can be identical text.
            get
            {
                // The digits in 12Hour are ordinary characters in the literal and are passed
                // through as they stand.
                return SR.GetString("RelationalSplitButtonTextBox12Hour", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextWeekNumber
        /// </summary>
        public static string RelationalSplitButtonHeaderTextWeekNumber
        {
            get
            {
                // WeekNumber, WeekOfYear and WeekYear are three distinct HeaderText keys. None is
                // derived from another at run time.
                return SR.GetString("RelationalSplitButtonHeaderTextWeekNumber", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateOptionsOfTextBlockContent
        /// </summary>
        public static string CustomDateOptionsOfTextBlockContent
        {
            get
            {
                // This property's key uses yet another naming pattern. As with all the others,
                // only the exact literal on this line is sent.
                return SR.GetString("CustomDateOptionsOfTextBlockContent", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the UserControlCustomeDateTextCustomize
        /// </summary>
        public static string UserControlCustomeDateTextCustomize
        {
            get
            {
                // The literal keeps exactly the spelling UserControlCustomeDateTextCustomize that
                // the property name uses. Editing one without the other would make the property
                // name and its key drift apart.
                return SR.GetString("UserControlCustomeDateTextCustomize", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextAdvancedDisplayOptions
        /// </summary>
        public static string RelationalSplitButtonHeaderTextAdvancedDisplayOptions
        {
            get
            {
                // The language of this label follows the UI culture at the moment of the read. A
                // screen built earlier keeps showing the text it fetched then.
                return SR.GetString("RelationalSplitButtonHeaderTextAdvancedDisplayOptions", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormatAlertBoxDisplayMsg
        /// </summary>
        public static string CustomDateFormatAlertBoxDisplayMsg
        {
            get
            {
                // A message is fetched here the same way as a short label, with no formatting or
                // argument insertion in the getter.
                return SR.GetString("CustomDateFormatAlertBoxDisplayMsg", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameDateHour
        /// </summary>
        public static string CustomDateFormattingDisplayNameDateHour
        {
            // The CustomDateFormattingDisplayName group starts here. Its keys are independent of
            // the RelationalSplitButton keys, even where the trailing words match.
            get
            {
                // The DateHour key is passed unchanged. The text returned from the call is handed
                // back to the caller without alteration.
                return SR.GetString("CustomDateFormattingDisplayNameDateHour", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayName
        /// </summary>
        public static string CustomDateFormattingDisplayName
        {
            get
            {
                // CustomDateFormattingDisplayName, with no suffix, is its own key. It is not a
                // prefix that the other DisplayName properties combine with at run time.
                return SR.GetString("CustomDateFormattingDisplayName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingWindowDisplayName
        /// </summary>
        public static string CustomDateFormattingWindowDisplayName
        {
            get
            {
                // WindowDisplayName is a separate entry. A window title and the DisplayName labels
                // can differ even though their keys look alike.
                return SR.GetString("CustomDateFormattingWindowDisplayName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameDayFirstName
        /// </summary>
        public static string CustomDateFormattingDisplayNameDayFirstName
        {
            get
            {
                // DayFirstName and MonthFirstName further down are separate keys. Each getter
                // returns only the text for its own entry.
                return SR.GetString("CustomDateFormattingDisplayNameDayFirstName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameDayFullName
        /// </summary>
        public static string CustomDateFormattingDisplayNameDayFullName
        {
            get
            {
                return SR.GetString("CustomDateFormattingDisplayNameDayFullName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameDayHour24
        /// </summary>
        public static string CustomDateFormattingDisplayNameDayHour24
        {
            get
            {
                // Hour24 here and Hour12 further down are two separate properties. Neither getter
                // chooses between 12-hour and 24-hour output; each simply returns its label.
                return SR.GetString("CustomDateFormattingDisplayNameDayHour24", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameDayMonthYear
        /// </summary>
        public static string CustomDateFormattingDisplayNameDayMonthYear
        {
            get
            {
                // This DayMonthYear key belongs to the CustomDateFormattingDisplayName group and
                // is distinct from RelationalSplitButtonHeaderTextDayMonthYear.
                return SR.GetString("CustomDateFormattingDisplayNameDayMonthYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameWeekOfYearDefault
        /// </summary>
        public static string CustomDateFormattingDisplayNameWeekOfYearDefault
        {
            get
            {
                // WeekOfYearDefault and WeekOfYear are distinct keys. The Default variant is not
                // chosen automatically by this code when the other is unavailable.
                return SR.GetString("CustomDateFormattingDisplayNameWeekOfYearDefault", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameHour12
        /// </summary>
        public static string CustomDateFormattingDisplayNameHour12
        {
            get
            {
                // Like every getter here, Hour12 has no parameters. A caller cannot ask this
                // property for a culture other than the thread's current UI culture.
                return SR.GetString("CustomDateFormattingDisplayNameHour12", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameMonthAbbreviation
        /// </summary>
        public static string CustomDateFormattingDisplayNameMonthAbbreviation
        {
            get
            {
                // Only CurrentUICulture is ever passed. To get text in a particular language, the
                // caller must set the thread's UI culture before the read.
                return SR.GetString("CustomDateFormattingDisplayNameMonthAbbreviation", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameMonthDayYear
        /// </summary>
        public static string CustomDateFormattingDisplayNameMonthDayYear
        {
            get
            {
                // MonthDayYear in this group is independent of the
                // RelationalSplitButtonHeaderTextMonthDayYear property, even though the trailing
                // words are the same.
                return SR.GetString("CustomDateFormattingDisplayNameMonthDayYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameMonthFirstName
        /// </summary>
        public static string CustomDateFormattingDisplayNameMonthFirstName
        {
            get
            {
                return SR.GetString("CustomDateFormattingDisplayNameMonthFirstName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameMonthFullName
        /// </summary>
        public static string CustomDateFormattingDisplayNameMonthFullName
        {
            get
            {
                // MonthFullName and MonthFirstName are separate reads. A caller that shows both
                // makes two independent calls.
                return SR.GetString("CustomDateFormattingDisplayNameMonthFullName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameMonthYear
        /// </summary>
        public static string CustomDateFormattingDisplayNameMonthYear
        {
            get
            {
                // This MonthYear key sits in the display-name group.
                // RelationalSplitButtonHeaderTextMonthYear further down is a different key.
                return SR.GetString("CustomDateFormattingDisplayNameMonthYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameNumerics
        /// </summary>
        public static string CustomDateFormattingDisplayNameNumerics
        {
            get
            {
                // The Numerics key uses a plural form that differs from
                // RelationalSplitButtonTextBoxNumeric. The two are not interchangeable.
                return SR.GetString("CustomDateFormattingDisplayNameNumerics", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameNumericswithZero
        /// </summary>
        public static string CustomDateFormattingDisplayNameNumericswithZero
        {
            get
            {
                // The literal CustomDateFormattingDisplayNameNumericswithZero, with a lowercase w,
                // is passed exactly as written and matches this property's name.
                return SR.GetString("CustomDateFormattingDisplayNameNumericswithZero", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameQuarterAbbreviation
        /// </summary>
        public static string CustomDateFormattingDisplayNameQuarterAbbreviation
        {
            get
            {
                // The QuarterAbbreviation, QuarterFullName and QuarterNumerics properties each
                // pass their own literal. None is derived from another.
                return SR.GetString("CustomDateFormattingDisplayNameQuarterAbbreviation", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameQuarterFullName
        /// </summary>
        public static string CustomDateFormattingDisplayNameQuarterFullName
        {
            get
            {
                return SR.GetString("CustomDateFormattingDisplayNameQuarterFullName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameQuarterNumerics
        /// </summary>
        public static string CustomDateFormattingDisplayNameQuarterNumerics
        {
            get
            {
                return SR.GetString("CustomDateFormattingDisplayNameQuarterNumerics", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameQuaterYear
        /// </summary>
        public static string CustomDateFormattingDisplayNameQuaterYear
        {
            get
            {
                // The literal keeps the spelling QuaterYear exactly as the property name does, and
                // that is the key this getter sends.
                return SR.GetString("CustomDateFormattingDisplayNameQuaterYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameTwoDigit
        /// </summary>
        public static string CustomDateFormattingDisplayNameTwoDigit
        {
            get
            {
                // This TwoDigit key belongs to the display-name group. The TextBox TwoDigit
                // property earlier returns a separate entry.
                return SR.GetString("CustomDateFormattingDisplayNameTwoDigit", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameWeekNumNumeric
        /// </summary>
        public static string CustomDateFormattingDisplayNameWeekNumNumeric
        {
            get
            {
                // WeekNumNumeric is one of several week-related keys. Each is fetched by its full
                // literal, with no shared lookup step among them.
                return SR.GetString("CustomDateFormattingDisplayNameWeekNumNumeric", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameWeekOfYear
        /// </summary>
        public static string CustomDateFormattingDisplayNameWeekOfYear
        {
            get
            {
                return SR.GetString("CustomDateFormattingDisplayNameWeekOfYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDisplayNameWeekYear
        /// </summary>
        public static string CustomDateFormattingDisplayNameWeekYear
        {
            get
            {
                // WeekYear in this group is distinct from RelationalSplitButtonHeaderTextWeekYear.
                // Each property returns its own entry.
                return SR.GetString("CustomDateFormattingDisplayNameWeekYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDispalyNameDayAbbreviation
        /// </summary>
        public static string CustomDateFormattingDispalyNameDayAbbreviation
        {
            get
            {
                // The property name and literal both use the spelling Dispaly. Keeping them
                // identical means the key always follows the name.
                return SR.GetString("CustomDateFormattingDispalyNameDayAbbreviation", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the CustomDateFormattingDispalyNameWeekNumNumW_0
        /// </summary>
        public static string CustomDateFormattingDispalyNameWeekNumNumW_0
        {
            get
            {
                // The underscore and digit in W_0 are sent verbatim. Nothing in the literal is
                // escaped, trimmed or transformed before the call.
                return SR.GetString("CustomDateFormattingDispalyNameWeekNumNumW_0", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextMonths
        /// </summary>
        public static string RelationalSplitButtonHeaderTextMonths
        {
            get
            {
                // Months is the plural partner of RelationalSplitButtonHeaderTextMonth and is
                // fetched under its own key.
                return SR.GetString("RelationalSplitButtonHeaderTextMonths", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextMonthYear
        /// </summary>
        public static string RelationalSplitButtonHeaderTextMonthYear
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextMonthYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextMore
        /// </summary>
        public static string RelationalSplitButtonHeaderTextMore
        {
            get
            {
                // More is a standalone key. HourMore earlier is not built from it, and changing
                // the More text does not change HourMore.
                return SR.GetString("RelationalSplitButtonHeaderTextMore", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextMonthToDate
        /// </summary>
        public static string RelationalSplitButtonHeaderTextMonthToDate
        {
            get
            {
                // MonthToDate, QuarterToDate, WeekToDate and YearToDate are four separate
                // properties. Each passes only its own literal.
                return SR.GetString("RelationalSplitButtonHeaderTextMonthToDate", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextNext
        /// </summary>
        public static string RelationalSplitButtonHeaderTextNext
        {
            get
            {
                // Next, Past, Previous and This are separate short keys. Any combining of them
                // with period names is left to the caller, because these getters return single
                // labels only.
                return SR.GetString("RelationalSplitButtonHeaderTextNext", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextPast
        /// </summary>
        public static string RelationalSplitButtonHeaderTextPast
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextPast", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextPrevious
        /// </summary>
        public static string RelationalSplitButtonHeaderTextPrevious
        {
            get
            {
                // Previous and Past are distinct keys. Code that picks between them must read the
                // matching property, since neither getter maps one onto the other.
                return SR.GetString("RelationalSplitButtonHeaderTextPrevious", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextQuarterToDate
        /// </summary>
        public static string RelationalSplitButtonHeaderTextQuarterToDate
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextQuarterToDate", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextQuarter
        /// </summary>
        public static string RelationalSplitButtonHeaderTextQuarter
        {
            get
            {
                // Quarter, Quarters and QuarterYear are three independent HeaderText keys, each
                // read with its own call.
                return SR.GetString("RelationalSplitButtonHeaderTextQuarter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextQuarters
        /// </summary>
        public static string RelationalSplitButtonHeaderTextQuarters
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextQuarters", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextQuarterYear
        /// </summary>
        public static string RelationalSplitButtonHeaderTextQuarterYear
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextQuarterYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextRelativeDate
        /// </summary>
        public static string RelationalSplitButtonHeaderTextRelativeDate
        {
            get
            {
                // RelativeDate, RelativeDateFilter and RelativeDateFilterPeriod are separate
                // literals. Each property sends only its own full key.
                return SR.GetString("RelationalSplitButtonHeaderTextRelativeDate", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextRelativeDateFilter
        /// </summary>
        public static string RelationalSplitButtonHeaderTextRelativeDateFilter
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextRelativeDateFilter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextRelativeDateFilterPeriod
        /// </summary>
        public static string RelationalSplitButtonHeaderTextRelativeDateFilterPeriod
        {
            get
            {
                // This getter sends the longest of the RelativeDate keys unchanged. Its text does
                // not depend on the two shorter entries.
                return SR.GetString("RelationalSplitButtonHeaderTextRelativeDateFilterPeriod", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextSeconds
        /// </summary>
        public static string RelationalSplitButtonHeaderTextSeconds
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextSeconds", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextShowAllRecords
        /// </summary>
        public static string RelationalSplitButtonHeaderTextShowAllRecords
        {
            get
            {
                // This returns the label for the ShowAllRecords key only. Any behaviour tied to
                // the label lives with whoever uses the text.
                return SR.GetString("RelationalSplitButtonHeaderTextShowAllRecords", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextShowDatePicker
        /// </summary>
        public static string RelationalSplitButtonHeaderTextShowDatePicker
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextShowDatePicker", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextShowDefault
        /// </summary>
        public static string RelationalSplitButtonHeaderTextShowDefault
        {
            get
            {
                // ShowDefault and SortDefault further down are distinct keys. They are not read
                // through any shared property.
                return SR.GetString("RelationalSplitButtonHeaderTextShowDefault", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextSortAscending
        /// </summary>
        public static string RelationalSplitButtonHeaderTextSortAscending
        {
            get
            {
                // SortAscending and SortDescending are separate properties. A caller toggling the
                // sort direction reads whichever one matches the new state.
                return SR.GetString("RelationalSplitButtonHeaderTextSortAscending", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextSortDefault
        /// </summary>
        public static string RelationalSplitButtonHeaderTextSortDefault
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextSortDefault", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextSortDescending
        /// </summary>
        public static string RelationalSplitButtonHeaderTextSortDescending
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextSortDescending", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextShortDate
        /// </summary>
        public static string RelationalSplitButtonHeaderTextShortDate
        {
            get
            {
                // ShortDate is fetched like the other labels, with the UI culture. The date format
                // of CurrentCulture plays no part in this getter.
                return SR.GetString("RelationalSplitButtonHeaderTextShortDate", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextUpCome
        /// </summary>
        public static string RelationalSplitButtonHeaderTextUpCome
        {
            get
            {
                // UpCome and Upcoming further down are separate keys and separate properties. Each
                // returns only its own entry.
                return SR.GetString("RelationalSplitButtonHeaderTextUpCome", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the EjMeasureBasedSortOrder
        /// </summary>
        public static string EjMeasureBasedSortOrder
        {
            get
            {
                // This key has no RelationalSplitButton prefix and is looked up by its exact name
                // like the rest. Its meaning is left to the code that reads it.
                return SR.GetString("EjMeasureBasedSortOrder", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the EjMeasureBasedValues
        /// </summary>
        public static string EjMeasureBasedValues
        {
            get
            {
                // EjMeasureBasedValues is an independent key. Reading it has no effect on
                // EjMeasureBasedSortOrder.
                return SR.GetString("EjMeasureBasedValues", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the GridConditionalFormattingColumns
        /// </summary>
        public static string GridConditionalFormattingColumns
        {
            get
            {
                // The GridConditionalFormatting keys form their own group. Columns and
                // TemplateColumns are separate entries.
                return SR.GetString("GridConditionalFormattingColumns", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the GridConditionalFormattingTemplateColumns
        /// </summary>
        public static string GridConditionalFormattingTemplateColumns
        {
            get
            {
                // TemplateColumns is not derived from Columns. The two labels can be worded
                // differently without touching code.
                return SR.GetString("GridConditionalFormattingTemplateColumns", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the GridConditionalFormattingDisplayType
        /// </summary>
        public static string GridConditionalFormattingDisplayType
        {
            get
            {
                return SR.GetString("GridConditionalFormattingDisplayType", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextStandardDeviation
        /// </summary>
        public static string RelationalSplitButtonHeaderTextStandardDeviation
        {
            get
            {
                // StandardDeviation and Var are separate aggregation labels, each returned from
                // its own call.
                return SR.GetString("RelationalSplitButtonHeaderTextStandardDeviation", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextSum
        /// </summary>
        public static string RelationalSplitButtonHeaderTextSum
        {
            get
            {
                // Sum is passed as part of the full literal. This getter performs no calculation;
                // it only returns text.
                return SR.GetString("RelationalSplitButtonHeaderTextSum", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextThis
        /// </summary>
        public static string RelationalSplitButtonHeaderTextThis
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextThis", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextTime24Hours
        /// </summary>
        public static string RelationalSplitButtonHeaderTextTime24Hours
        {
            get
            {
                // Time24Hours is distinct from CustomDateFormattingDisplayNameDayHour24. Similar
                // wording in two groups still means two keys.
                return SR.GetString("RelationalSplitButtonHeaderTextTime24Hours", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextTo
        /// </summary>
        public static string RelationalSplitButtonHeaderTextTo
        {
            get
            {
                // A very short label such as To still goes through the same call, so its language
                // follows the UI culture like every other property here.
                return SR.GetString("RelationalSplitButtonHeaderTextTo", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextToday
        /// </summary>
        public static string RelationalSplitButtonHeaderTextToday
        {
            get
            {
                // Today, Tomorrow and Yesterday are separate properties. None is computed from a
                // date in this code; each returns a fixed label.
                return SR.GetString("RelationalSplitButtonHeaderTextToday", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextTomorrow
        /// </summary>
        public static string RelationalSplitButtonHeaderTextTomorrow
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextTomorrow", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextTopNRecords
        /// </summary>
        public static string RelationalSplitButtonHeaderTextTopNRecords
        {
            get
            {
                // TopNRecords and FirstNRecords are distinct keys, even though both mention N
                // records.
                return SR.GetString("RelationalSplitButtonHeaderTextTopNRecords", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextUpcoming
        /// </summary>
        public static string RelationalSplitButtonHeaderTextUpcoming
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextUpcoming", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextVar
        /// </summary>
        public static string RelationalSplitButtonHeaderTextVar
        {
            get
            {
                // The Var key is passed whole. This getter does not expand or combine it with any
                // other text.
                return SR.GetString("RelationalSplitButtonHeaderTextVar", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextWeek
        /// </summary>
        public static string RelationalSplitButtonHeaderTextWeek
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextWeek", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextWeekOfYear
        /// </summary>
        public static string RelationalSplitButtonHeaderTextWeekOfYear
        {
            get
            {
                // WeekOfYear in the HeaderText group differs from
                // CustomDateFormattingDisplayNameWeekOfYear. Each property returns its own entry.
                return SR.GetString("RelationalSplitButtonHeaderTextWeekOfYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextWeeks
        /// </summary>
        public static string RelationalSplitButtonHeaderTextWeeks
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextWeeks", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextWeekYear
        /// </summary>
        public static string RelationalSplitButtonHeaderTextWeekYear
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextWeekYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextWeightedAverage
        /// </summary>
        public static string RelationalSplitButtonHeaderTextWeightedAverage
        {
            get
            {
                // WeightedAverage is only a label here. No averaging happens in this class.
                return SR.GetString("RelationalSplitButtonHeaderTextWeightedAverage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextWeekToDate
        /// </summary>
        public static string RelationalSplitButtonHeaderTextWeekToDate
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextWeekToDate", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextYear
        /// </summary>
        public static string RelationalSplitButtonHeaderTextYear
        {
            get
            {
                // Year and Years are the singular and plural HeaderText keys. The TextBox Year
                // property earlier is a third, separate entry.
                return SR.GetString("RelationalSplitButtonHeaderTextYear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextYears
        /// </summary>
        public static string RelationalSplitButtonHeaderTextYears
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextYears", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextYesterday
        /// </summary>
        public static string RelationalSplitButtonHeaderTextYesterday
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextYesterday", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RelationalSplitButtonHeaderTextYearToDate
        /// </summary>
        public static string RelationalSplitButtonHeaderTextYearToDate
        {
            get
            {
                // YearToDate closes the RelationalSplitButton HeaderText group. The properties
                // that follow use other key prefixes.
                return SR.GetString("RelationalSplitButtonHeaderTextYearToDate", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the RetryButton
        /// </summary>
        public static string RetryButton
        {
            get
            {
                // RetryButton is a plain short key, yet the culture argument still applies, so the
                // retry label follows the UI language like the longer keys.
                return SR.GetString("RetryButton", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursSundayText
        /// </summary>
        public static string SchedulerWindowRecursSundayText
        {
            get
            {
                // SchedulerWindowRecursSundayText and SchedulerWindowRecursSunday further down are
                // two distinct keys. Code must read the one whose entry it needs, because neither
                // property falls back to the other.
                return SR.GetString("SchedulerWindowRecursSundayText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowForAutoDurationOfText
        /// </summary>
        public static string SchedulerWindowForAutoDurationOfText
        {
            get
            {
                // The scheduler keys form their own group under the SchedulerWindow prefix. They
                // are fetched the same way as the dashboard labels above.
                return SR.GetString("SchedulerWindowForAutoDurationOfText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRepeatTaskEveryText
        /// </summary>
        public static string SchedulerWindowRepeatTaskEveryText
        {
            get
            {
                // RepeatTaskEveryText is distinct from SchedulerWindowRecursEvery. Similar wording
                // does not make them share a key.
                return SR.GetString("SchedulerWindowRepeatTaskEveryText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowAdvancedSettingsText
        /// </summary>
        public static string SchedulerWindowAdvancedSettingsText
        {
            get
            {
                return SR.GetString("SchedulerWindowAdvancedSettingsText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowMonthlyRecursTheText
        /// </summary>
        public static string SchedulerWindowMonthlyRecursTheText
        {
            get
            {
                // MonthlyRecursTheText is returned as one string. If a caller places it before
                // other words, that joining happens outside this getter.
                return SR.GetString("SchedulerWindowMonthlyRecursTheText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursMondayText
        /// </summary>
        public static string SchedulerWindowRecursMondayText
        {
            get
            {
                // Each weekday has a property ending in Text here and a second property without
                // Text further down, so there are two separate keys for every weekday name shown.
                return SR.GetString("SchedulerWindowRecursMondayText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursTuesdayText
        /// </summary>
        public static string SchedulerWindowRecursTuesdayText
        {
            get
            {
                return SR.GetString("SchedulerWindowRecursTuesdayText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursWednesdayText
        /// </summary>
        public static string SchedulerWindowRecursWednesdayText
        {
            get
            {
                // The Wednesday Text property is read independently of the other weekday
                // properties. Reading several in a loop makes one call per property.
                return SR.GetString("SchedulerWindowRecursWednesdayText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursThursdayText
        /// </summary>
        public static string SchedulerWindowRecursThursdayText
        {
            get
            {
                return SR.GetString("SchedulerWindowRecursThursdayText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursFridayText
        /// </summary>
        public static string SchedulerWindowRecursFridayText
        {
            get
            {
                return SR.GetString("SchedulerWindowRecursFridayText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursSaturdayText
        /// </summary>
        public static string SchedulerWindowRecursSaturdayText
        {
            get
            {
                // Saturday closes the run of weekday keys ending in Text. The plain weekday keys
                // follow further down.
                return SR.GetString("SchedulerWindowRecursSaturdayText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowWeeksText
        /// </summary>
        public static string SchedulerWindowWeeksText
        {
            get
            {
                // WeeksText is a scheduler label and is separate from
                // RelationalSplitButtonHeaderTextWeeks.
                return SR.GetString("SchedulerWindowWeeksText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowEnd
        /// </summary>
        public static string SchedulerWindowEnd
        {
            get
            {
                // SchedulerWindowEnd and the Ends-prefixed properties after it are separate keys.
                // End is not a prefix that the others build on at run time.
                return SR.GetString("SchedulerWindowEnd", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowEndsAfter
        /// </summary>
        public static string SchedulerWindowEndsAfter
        {
            get
            {
                // EndsAfter, EndsNever, EndsOccurrences and EndsOn are four separate labels. A
                // caller offering these choices reads each one through its own property.
                return SR.GetString("SchedulerWindowEndsAfter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowEndsEnabled
        /// </summary>
        public static string SchedulerWindowEndsEnabled
        {
            get
            {
                // EndsEnabled is fetched like the other labels. Any on or off state it describes
                // is held by the caller, not by this class.
                return SR.GetString("SchedulerWindowEndsEnabled", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowEndsNever
        /// </summary>
        public static string SchedulerWindowEndsNever
        {
            get
            {
                return SR.GetString("SchedulerWindowEndsNever", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowEndsOccurrences
        /// </summary>
        public static string SchedulerWindowEndsOccurrences
        {
            get
            {
                // EndsOccurrences returns text only. Any occurrence count shown beside it comes
                // from the caller.
                return SR.GetString("SchedulerWindowEndsOccurrences", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowEndsOn
        /// </summary>
        public static string SchedulerWindowEndsOn
        {
            get
            {
                return SR.GetString("SchedulerWindowEndsOn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowName
        /// </summary>
        public static string SchedulerWindowName
        {
            get
            {
                // SchedulerWindowName is one literal. If a window title is built from it, the
                // building happens outside this class.
                return SR.GetString("SchedulerWindowName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecurs
        /// </summary>
        public static string SchedulerWindowRecurs
        {
            get
            {
                return SR.GetString("SchedulerWindowRecurs", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursDays
        /// </summary>
        public static string SchedulerWindowRecursDays
        {
            get
            {
                // RecursDays is a separate key from SchedulerWindowRecursEvery and from the
                // individual weekday properties.
                return SR.GetString("SchedulerWindowRecursDays", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursEvery
        /// </summary>
        public static string SchedulerWindowRecursEvery
        {
            get
            {
                return SR.GetString("SchedulerWindowRecursEvery", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursEveryWeekday
        /// </summary>
        public static string SchedulerWindowRecursEveryWeekday
        {
            get
            {
                // RecursEveryWeekday is its own entry. It is not produced by joining the Every
                // text with any weekday text.
                return SR.GetString("SchedulerWindowRecursEveryWeekday", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursFriday
        /// </summary>
        public static string SchedulerWindowRecursFriday
        {
            get
            {
                // This begins the weekday properties without the Text suffix. They pass keys
                // separate from the Text-suffixed ones above, so their wording can differ.
                return SR.GetString("SchedulerWindowRecursFriday", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursMonday
        /// </summary>
        public static string SchedulerWindowRecursMonday
        {
            get
            {
                return SR.GetString("SchedulerWindowRecursMonday", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursSaturday
        /// </summary>
        public static string SchedulerWindowRecursSaturday
        {
            get
            {
                return SR.GetString("SchedulerWindowRecursSaturday", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursSunday
        /// </summary>
        public static string SchedulerWindowRecursSunday
        {
            get
            {
                // Sunday without Text pairs with SchedulerWindowRecursSundayText near the top of
                // the scheduler group, and the two return independent entries.
                return SR.GetString("SchedulerWindowRecursSunday", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the SchedulerWindowRecursThursday
        /// </summary>
        public static string SchedulerWindowRecursThursday
        {
            get
            {
                // This is the last property in this part of the class. A new entry follows the
                // same getter shape with its own key literal, because nothing in this class
                // derives properties from a list.
                return SR.GetString("SchedulerWindowRecursThursday", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
    }
}
