/*
 * Lets the view model close this window. The constructor creates a QueryParameterViewModel as both
 * DataContext and ViewModel, then binds the window's IsClose property two-way to the view model's
 * IsClose, so when the view model sets it to true the property callback closes the window. Dispose
 * releases the view model and clears the reference.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Properties;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.DashboardDesigner.Security;

namespace DashboardApplication.DataConnection.Views
{
    public partial class QueryParameterWindow
    {
        #region Public Members


        public static readonly DependencyProperty IsCloseProperty =
                DependencyProperty.Register("IsClose", typeof(bool), typeof(QueryParameterWindow),
                    new PropertyMetadata(false, (obj, args) =>
                    {
                        // The callback runs only when the value changes, and only a change to true
                        // closes the window; a change back to false does nothing.
                        if ((bool)args.NewValue)
                        {
                            (obj as QueryParameterWindow).Close();
                        }
                    }
                                                ));

        public QueryParameterViewModel ViewModel { get; set; }
        #endregion
        #region Constructor

        /// <summary>
        /// constructor to intialize the query parameter window
        /// </summary>
        public QueryParameterWindow()
        {
            InitializeComponent();
            DataContext = ViewModel = new QueryParameterViewModel();
            // Must follow the DataContext assignment, because the binding's Source is read from
            // DataContext at this point.
            this.SetBinding(IsCloseProperty, new Binding("IsClose") { Source = DataContext, Mode = BindingMode.TwoWay });
        }

        #endregion

        #region public property        
        #region is close
        /// <summary>
        /// To close the window by data binding
        /// </summary>
        public bool IsClose
        {
            get
            {
                return (bool)GetValue(IsCloseProperty);
            }
            set
            {
                SetValue(IsCloseProperty, value);
            }
        }
        #endregion
        #endregion

        #region Public Methods

        public void Dispose()
        {
            ViewModel.Dispose();
            // After this call ViewModel is null, so it must not be used again.
            ViewModel = null;
        }
        #endregion
    }
}
