using System.ComponentModel;
using System.Windows;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel.FieldCustomization;
using Prism.Events;

namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    /// Interaction logic for WeightedAverage.xaml: the dialog that picks the measure weighing the
    /// weighted average of a field (the view model's SchemaNode); OK makes the picked measure the
    /// field's weight column.
    /// </summary>
    public partial class WeightedAverage : DDModalWindow
    {
        /// <summary>
        /// IsCloseProperty - closes the dialog once it is set.
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty = DependencyProperty.Register(
            "IsClose",
            typeof(bool),
            typeof(WeightedAverage),
            new PropertyMetadata(false, (obj, args) =>
            {
                if ((bool)args.NewValue)
                {
                    (obj as WeightedAverage).Close();
                }
            }));

        private bool isDone;

        /// <summary>
        /// Initializes the dialog; the caller sets the view model's SchemaNode and then its
        /// DataEngine, which lists the measures.
        /// </summary>
        public WeightedAverage(IEventAggregator eventAggregator)
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new WeightedAverageViewModel(eventAggregator);
            this.Closing += this.WeightedAverage_Closing;
        }

        /// <summary>The view model of the dialog.</summary>
        public WeightedAverageViewModel ViewModel { get; set; }

        /// <summary>Whether the dialog is to close.</summary>
        public bool IsClose
        {
            get { return (bool)this.GetValue(IsCloseProperty); }
            set { this.SetValue(IsCloseProperty, value); }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.SchemaNode != null && this.ViewModel.WeightSchema != null)
            {
                this.ViewModel.SchemaNode.WeightColumn = this.ViewModel.WeightSchema;
            }

            this.isDone = true;
            this.IsClose = true;
        }

        /// <summary>A dialog closed without OK reports the weighted average as not made.</summary>
        private void WeightedAverage_Closing(object sender, CancelEventArgs e)
        {
            if (!this.isDone && !this.ViewModel.IsClose)
            {
                this.isDone = true;
                this.ViewModel.IsClose = true;
            }
        }
    }
}
