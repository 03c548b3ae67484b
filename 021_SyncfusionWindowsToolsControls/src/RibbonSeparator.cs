/*
 * Declares a ribbon separator control with no members of its own, so its look comes entirely from
 * its style.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the class for Ribbon Separator.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]		
    public class RibbonSeparator : Control
    {
        #region static constructor
        static RibbonSeparator()
        {
            // The style key override makes the theme style for RibbonSeparator apply instead of
            // the base Control default.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonSeparator), new FrameworkPropertyMetadata(typeof(RibbonSeparator)));
        }
        #endregion
    }
}
