namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// ConditionalFormatSettingsBuilder is a class used to sets the conditions and style which are used to applies highlights to the intended cells.
    /// </summary>
    public class ConditionalFormatSettingsBuilder
    {
        /// <summary>
        /// The default instance is replaced by the constructor argument, so the builder only ever
        /// edits the caller's object.
        /// </summary>
        private Models.ConditionalFormatSettings conditionalFormatSettings = new Models.ConditionalFormatSettings();
        public ConditionalFormatSettingsBuilder(Models.ConditionalFormatSettings conditionalFormatSettings)
        {
            // Keeps a reference to the caller's object. Every setter below changes that object in
            // place.
            this.conditionalFormatSettings = conditionalFormatSettings;
        }

        /// <summary>
        /// Specifies the name of highlight cell condition that needs to be applied. 
        /// </summary>
        /// <param name="name">Specify the string value</param>
        /// <returns>ConditionalFormatSettingsBuilder</returns>
        public ConditionalFormatSettingsBuilder Name(string name)
        {
            this.conditionalFormatSettings.Name = name;
            return this;
        }

        /// <summary>
        /// Sets the style for conditional formatting.
        /// </summary>
        /// <param name="style">style</param>
        /// <returns>ConditionalFormatSettingsBuilder</returns>
        public ConditionalFormatSettingsBuilder Style(Models.Style style)
        {
            this.conditionalFormatSettings.Style = style;
            return this;
        }

        /// <summary>
        /// Sets the settings to evaluate a numeric value that is applied to the measures for conditional formatting.
        /// </summary>
        /// <param name="condition">condition</param>
        /// <returns>ConditionalFormatSettingsBuilder</returns>
        public ConditionalFormatSettingsBuilder ConditionalOptions(ConditionalOptions condition)
        {
            // Stored as given. The condition is evaluated against Value, which is stored
            // separately.
            this.conditionalFormatSettings.ConditionalOptions = condition;
            return this;
        }

        /// <summary>
        /// Specifies the format value of evaluate that are applied to the measures.
        /// </summary>
        /// <param name="value">Specify the string value</param>
        /// <returns>ConditionalFormatSettingsBuilder</returns>
        public ConditionalFormatSettingsBuilder Value(string value)
        {
            // Kept as a string. Parsing it as a number is left to the consumer of these settings.
            this.conditionalFormatSettings.Value = value;
            return this;
        }

        /// <summary>
        /// Specifies the conditional formatting settings that which value cell on the measures need to be applied as highlights. 
        /// </summary>
        /// <param name="measures">Specify the string value</param>
        /// <returns>ConditionalFormatSettingsBuilder</returns>
        public ConditionalFormatSettingsBuilder Measures(string measures)
        {
            // Holds the measure names as a single string. No splitting or validation happens here.
            this.conditionalFormatSettings.Measures = measures;
            return this;
        }
    }
}
