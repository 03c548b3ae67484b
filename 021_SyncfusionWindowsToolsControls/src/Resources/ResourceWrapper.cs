namespace Syncfusion.Windows.Tools.Controls.Resources
{
    /// <summary>
    /// The localizable strings that the Quick Access Toolbar reset dialogs read, in their plainest form.
    /// </summary>
    public class ResourceWrapper
    {
        /// <summary>
        /// Gets the title of the reset customization dialogs.
        /// </summary>
        public string DeleteCustomizationHeader
        {
            get { return "Reset Customizations"; }
        }
    }
}
