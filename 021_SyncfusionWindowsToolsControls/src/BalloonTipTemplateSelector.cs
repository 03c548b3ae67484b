using System;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Shared;
namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Selects DataTemplate based on the header items property of Balloon tip.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class BalloonTipHeaderTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Selects template based on the framework element and item.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate template = null;
            // Walks up the visual tree to the nearest BalloonTip, so the presenter can sit
            // anywhere inside it, unlike the content selector below.
            BalloonTip tip = VisualUtils.FindAncestor((System.Windows.Media.Visual)container, typeof(BalloonTip)) as BalloonTip;
            // Without a BalloonTip ancestor this returns null, leaving WPF's default header
            // presentation.
            if (tip != null)
            {
                if (tip.BalloonTipTitle != null)
                {
                    // Any non-null title takes the shared template, even when a custom
                    // HeaderTemplate is set. The dictionary is reloaded from the pack URI on every
                    // call.
                    template = new ResourceDictionary() { Source = new Uri("pack://application:,,,/Syncfusion.Dashboard.Tools.WPF;component/Controls/NotifyIcon/Themes/generic.xaml", UriKind.RelativeOrAbsolute) }["BalloonTipHeaderContentTemplate"] as DataTemplate;
                }
                else
                {
                    template = tip.HeaderTemplate;
                }
            }
            return template;
        }
    }      

    /// <summary>
    /// Selects DataTemplate based on the content items property of Balloon tip.
    /// </summary>
    public class BalloonTipContentTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Selects template based on the framework element and item.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate template = null;
            // Only a presenter placed directly in BalloonTip's control template finds the tip
            // here.
            BalloonTip tip = (container as FrameworkElement).TemplatedParent as BalloonTip;
            if (tip != null)
            {
                if (tip.BalloonTipText != null)
                {
                    template = new ResourceDictionary() { Source = new Uri("pack://application:,,,/Syncfusion.Dashboard.Tools.WPF;component/Controls/NotifyIcon/Themes/generic.xaml", UriKind.RelativeOrAbsolute) }["BalloonTipContentTemplate"] as DataTemplate;
                }
                else
                {
                    template = tip.ContentTemplate;
                }
            }
            return template;
        }
    }      
}
