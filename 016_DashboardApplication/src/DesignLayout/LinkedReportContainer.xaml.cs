using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.DesignLayout.ViewModel;
using System.Windows;
using System.Windows.Controls;
#if CODE_ANALYSIS
using System.Diagnostics.CodeAnalysis;
#endif

namespace DashboardApplication.DesignLayout
{
    /// <summary>
    /// Interaction logic for LinkedReportContainer.xaml
    /// </summary>
    public partial class LinkedReportContainer : UserControl
    {
        private DashboardApplication.DesignLayout.ViewModel.LinkedReportViewModel _link;
        public DashboardApplication.DesignLayout.ViewModel.LinkedReportViewModel LinkedReportViewModel
        {
            get
            {
                return _link;
            }
            set
            {
                _link = value;
            }
        }
        public LinkedReportContainer()
        {
            InitializeComponent();
            this.DataContext = LinkedReportViewModel = new ViewModel.LinkedReportViewModel();
        }
    }
}
