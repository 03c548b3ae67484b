using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DashboardApplication.DataConnection.Views
{
    using DataConnection.ViewModel;
    using CustomControls;

    /// <summary>
    /// Interaction logic for DashboardServerExplorer.xaml.
    /// </summary>
    /// <seealso cref="DashboardApplication.CustomControls.DDModalWindow" />
    /// <seealso cref="System.Windows.Markup.IComponentConnector" />
    public partial class DashboardServerExplorer : DDModalWindow, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// The view model.
        /// </summary>
        private ServerExplorerViewModel _viewModel;


        /// <summary>
        /// Reading and writing the view model.
        /// </summary>
        public ServerExplorerViewModel ViewModel
        {
            get
            {
                return this._viewModel;
            }

            set
            {
                this._viewModel = value;
            }
        }


        #region Dependency Property

        /// <summary>
        /// Dependency property to close this control from viewmodel
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty =
        DependencyProperty.Register("IsClose", typeof(bool), typeof(DashboardServerExplorer),
                new PropertyMetadata(false, (obj, args) =>
                {
                    // Only a change to true closes the window; setting it back to false does
                    // nothing.
                    if ((bool)args.NewValue)
                    {
                        (obj as DashboardServerExplorer).Close();
                    }
                }));

        #endregion


        #region Constructor

        /// <summary>
        /// Constructor of Dashboard ServerExplorer
        /// </summary>
        public DashboardServerExplorer()
        {
            this.InitializeComponent();
            // The window creates its own view model, so each explorer instance starts with fresh
            // state.
            this.DataContext = this.ViewModel = new ServerExplorerViewModel();
            // Two-way binding lets the view model close the window by setting IsClose to true.
            SetBinding(IsCloseProperty, new Binding("IsClose") { Source = this.ViewModel, Mode = BindingMode.TwoWay });
        }

        #endregion


        #region property

        /// <summary>
        /// Set/Get IsClose Property
        /// </summary>
        public bool IsClose
        {
            get { return (bool)GetValue(IsCloseProperty); }
            set { SetValue(IsCloseProperty, value); }
        }

        #endregion
    }
}
