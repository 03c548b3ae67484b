using System;
#if CODE_ANALYSIS
using System.Diagnostics.CodeAnalysis;
#endif
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DashboardApplication.DesignLayout
{
    public class DragAndDroppedControls
    {
        public string ControlType
        { get; set; }
        public string ControlName { get; set; }
        public Button AdornerData { get; set; }
        public int RowSpan { get; set; }
        public int ColSpan { get; set; }
        public Guid ControlKey { get; set; }
    }
}
