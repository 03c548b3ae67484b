using DashboardApplication.CustomControls;

namespace DashboardApplication
{
    /// <summary>
    /// The password prompt of a protected Excel or Access file (ExcelPassword, btnOk, btnCancel).
    /// </summary>
    public partial class ExcelPasswordBox : DDModalWindow
    {
        public ExcelPasswordBox()
        {
            this.InitializeComponent();
        }
    }
}
