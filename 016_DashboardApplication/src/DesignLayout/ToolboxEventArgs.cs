using System;
using DashboardApplication.Modules.Controls;
using System.Windows;
using Syncfusion.Windows.Shared;
#if CODE_ANALYSIS
using System.Diagnostics.CodeAnalysis;
#endif
namespace DashboardApplication.DesignLayout
{
    public class ToolboxEventArgs : EventArgs
    {    
        public string SelectedTool
        { get; set; }
        public string SelectedToolSubtype { get; set; }
    }
}
