using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Markup;
using Syncfusion.Windows.Tools.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the class for Ribbon Page.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]		
    public class RibbonPage : Page
    {
        /// <summary>
        /// Initializes new instance of <see cref="RibbonPage"/> class.
        /// </summary>
        static RibbonPage()
        {
            // Makes the default style lookup use this type, so the page gets the RibbonPage
            // template instead of the Page one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonPage), new FrameworkPropertyMetadata(typeof(RibbonPage)));
        }

        /// <summary>
        /// Ribbon dependency property.
        /// </summary>
        public static readonly DependencyProperty RibbonProperty =
            DependencyProperty.Register("Ribbon", typeof(Ribbon), typeof(RibbonPage), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));

        /// <summary>
        /// Gets or sets the Ribbon value.
        /// </summary>
        public Ribbon Ribbon
        {
            // Its metadata flags mean that setting Ribbon remeasures and rearranges both this page
            // and its parent.
            get { return (Ribbon)GetValue(RibbonProperty); }
            set { SetValue(RibbonProperty, value); }
        }
        /// <summary>
        /// StatusBar dependency property.
        /// </summary>
        public static readonly DependencyProperty StatusBarProperty =
            DependencyProperty.Register("StatusBar", typeof(RibbonStatusBar), typeof(RibbonPage), new UIPropertyMetadata(null));
        /// <summary>
        /// Gets or sets the StatusBar value.
        /// </summary>		
        public RibbonStatusBar StatusBar
        {
            // StatusBar's metadata has no layout flags, unlike Ribbon. Changing it does not
            // request measure or arrange through this property.
            get { return (RibbonStatusBar)GetValue(StatusBarProperty); }
            set { SetValue(StatusBarProperty, value); }
        }


    }
}
