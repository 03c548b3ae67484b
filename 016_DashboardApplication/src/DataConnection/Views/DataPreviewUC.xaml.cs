#region Using directives

using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.CustomControls;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Documents;

#endregion Using directives

namespace DashboardApplication.DataConnection.Views
{
	/// <summary>
	/// Interaction logic for DataPreviewUC.xaml
	/// </summary>
	public partial class DataPreviewUC : UserControl
	{
		/// <summary>
		/// EnableExportSelectedItems property
		/// </summary>
		public static readonly DependencyProperty EnableExportSelectedItemsProperty =
						   DependencyProperty.Register("EnableExportSelectedItems", typeof(bool), typeof(DataPreviewUC), new PropertyMetadata(false));
		/// <summary>
		/// Gets or sets the property of Enable export selected items
		/// </summary>
		public bool EnableExportSelectedItems
		{
			get { return (bool)GetValue(EnableExportSelectedItemsProperty); }
			set { SetValue(EnableExportSelectedItemsProperty, value); }
		}

		/// <summary>
		/// LoadedData property: the preview data (the data preview view model, whose rows the grid shows);
		/// it is the data context of the control's content, the control's own context being its host's.
		/// </summary>
		public static readonly DependencyProperty LoadedDataProperty =
						   DependencyProperty.Register("LoadedData", typeof(object), typeof(DataPreviewUC), new PropertyMetadata(null, (obj, args) => ((FrameworkElement)((DataPreviewUC)obj).Content).DataContext = args.NewValue));

		/// <summary>
		/// Gets or sets the preview data the control shows.
		/// </summary>
		public object LoadedData
		{
			get { return GetValue(LoadedDataProperty); }
			set { SetValue(LoadedDataProperty, value); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DataPreviewUC"/> class.
		/// </summary>
		public DataPreviewUC()
		{
			// Grid resources are registered before InitializeComponent so the SfDataGrid built
			// from the markup can find them.
			GridResourceWrapper.SetResources(Assembly.GetExecutingAssembly(), "DashboardApplication");
			this.InitializeComponent();
			UpdateDataButtonToolTipUC = new UpdateDataButtonTooltipUC();
			// The tip is shown or hidden only from this handler, so it follows the button's
			// visibility changes.
			UpdateDataButton.IsVisibleChanged += UpdateDataButton_IsVisibleChanged;
		}

		internal ContactAdorner ToolTipAdorner { get; set; }
		internal UpdateDataButtonTooltipUC UpdateDataButtonToolTipUC { get; set; }


		private void UpdateDataButton_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// The tip shows only when the host Grid is visible; a collapsed host hides any tip
			// already shown.
			if (this.Parent as Grid != null && (this.Parent as Grid).Visibility == Visibility.Visible)
			{
				ShowButtonDialog();
            }            
			else if ((this.Parent as Grid).Visibility == Visibility.Collapsed)
			{
				if (ToolTipAdorner != null)
					ToolTipAdorner.Hide();
			}
		}

		internal void ShowButtonDialog()
		{
			UpdateDataButtonToolTipUC.UpdateDataNotification = true;
			AdornerLayer adornerLayer = GetAdornerLayer(UpdateDataButton);
			if (adornerLayer != null)
			{
				// Each call builds a new adorner and overwrites the previous reference, so only
				// the last one can be hidden later.
				ToolTipAdorner = new ContactAdorner(UpdateDataButton, adornerLayer, UpdateDataButtonToolTipUC, false, AdornerType.UpdateDataButtonToolTipUC);
			}
		}

		private static AdornerLayer GetAdornerLayer(FrameworkElement subject)
		{
			AdornerLayer adornerLayer;
			do
			{
				// The walk climbs logical parents until one has an adorner layer; it returns null
				// when none is found up to the root.
				if ((adornerLayer = AdornerLayer.GetAdornerLayer(subject)) != null)
					break;
				subject = subject.Parent as FrameworkElement;
			} while (subject != null);
			return adornerLayer;
		}
	}
}
