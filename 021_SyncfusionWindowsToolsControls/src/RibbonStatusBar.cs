using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using System.ComponentModel;
using System.Windows.Markup;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the class for Ribbon StatusBar.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]		
    public class RibbonStatusBar : ItemsControl
    {
        /// <summary>
        /// Initializes new instance of <see cref="RibbonStatusBar"/> class.
        /// </summary>
        static RibbonStatusBar()
        {
            // Makes the default style lookup use this type, so the bar gets the ribbon status bar
            // template instead of the ItemsControl one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonStatusBar), new FrameworkPropertyMetadata(typeof(RibbonStatusBar)));
        }

        /// <summary>
        /// Initializes new instance of <see cref="RibbonStatusBar"/> class.
        /// </summary>
        public RibbonStatusBar()
        {
            // The bar itself never takes keyboard focus. Its items still follow their own
            // Focusable settings.
            this.Focusable = false;
        }

    }
}
