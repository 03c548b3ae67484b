/*
 * Records a ribbon item's tab, bar, panel and item position, together with an optional command
 * provider and display data. ToString turns the position into one comma-separated string.
 */
using System.Windows;
using System.Windows.Media;

namespace Syncfusion.Windows.Tools.Controls
{
    internal class InternalRibbonItem: IRibbonControl
    {
        /// <summary>
        /// All four indices start at -1, not the default 0.
        /// </summary>
        public InternalRibbonItem()
        {
            BarIndex = -1;
            PanelIndex = -1;
            TabIndex = -1;
            ItemIndex = -1;
        }

        internal RibbonCommandProvider Provider { get; set;}

        internal int BarIndex { get;set;}

        internal int TabIndex { get; set;}

        internal int PanelIndex { get; set; }

        internal int ItemIndex { get; set; }

        /// <summary>
        /// The order is tab, bar, panel, item, then the provider's label if a provider is set; for
        /// example 2, -1, 0, 3 with label "Paste" gives "2,-1,0,3,Paste".
        /// </summary>
        public override string ToString()
        {
            string s = TabIndex + "," + BarIndex + "," + PanelIndex + "," + ItemIndex;
            if (Provider != null)
            {
                s = s + ","+Provider.Label;
            }
            return s;
        }

        public string Label
        {
            get;set;
        }

        public ImageSource SmallIcon
        {
            get; set;
        }

        public object ToolTip
        {
            get;set;
        }

    }
}
