using System;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// FrozenHeaderSettingsBuilder is a class used to sets the properties for enable or disable frozen header row.
    /// </summary>
    public class FrozenHeaderSettingsBuilder
    {
        /// <summary>
        /// Overwritten by the constructor, so only the settings object passed in is ever changed.
        /// </summary>
        private Models.FrozenHeaderSettings frozenHeaderSettings = new Models.FrozenHeaderSettings();
        public FrozenHeaderSettingsBuilder(Models.FrozenHeaderSettings frozenHeaderSettings)
        {
            this.frozenHeaderSettings = frozenHeaderSettings;
        }

        /// <summary>
        /// Specifies the settings for enable frozen row and column headers.
        /// </summary>
        /// <param name="enableFrozenHeaders">Specify the Boolean value</param>
        /// <returns>FrozenHeaderSettingsBuilder</returns>
        public FrozenHeaderSettingsBuilder EnableFrozenHeaders(bool enableFrozenHeaders)
        {
            // Each flag is stored independently. The builder does not reconcile it with the row
            // and column flags.
            this.frozenHeaderSettings.EnableFrozenHeaders = enableFrozenHeaders;
            return this;
        }

        /// <summary>
        /// Specifies the settings for enable frozen column headers.
        /// </summary>
        /// <param name="enableFrozenColumnHeaders">Specify the Boolean value</param> 
        /// <returns>FrozenHeaderSettingsBuilder</returns>
        public FrozenHeaderSettingsBuilder EnableFrozenColumnHeaders(bool enableFrozenColumnHeaders)
        {
            // Stored without regard to EnableFrozenHeaders. Both values reach the model as set.
            this.frozenHeaderSettings.EnableFrozenColumnHeaders = enableFrozenColumnHeaders;
            return this;
        }

        /// <summary>
        /// Specifies the settings for enable frozen row headers.
        /// </summary>
        /// <param name="enableFrozenRowHeaders">Specify the Boolean value</param> 
        /// <returns>FrozenHeaderSettingsBuilder</returns>
        public FrozenHeaderSettingsBuilder EnableFrozenRowHeaders(bool enableFrozenRowHeaders)
        {
            this.frozenHeaderSettings.EnableFrozenRowHeaders = enableFrozenRowHeaders;
            return this;
        }
    }
}
