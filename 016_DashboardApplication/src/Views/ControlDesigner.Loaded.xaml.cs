/*
 * Builds dashboard control containers whose settings stay in step with a selected container, and
 * prepares the designer when it loads. GetDashboardControlsContainer wraps a framework element in
 * a new container and two-way binds most of its header, border, export, description and
 * click-action properties to the selected container. It also rebinds this designer's
 * ContainerOriginalHeight and ContainerOriginalWidth to that container's size, which the rest of
 * the class shares. The Loaded handler flags a grid control as having its designer open, shows or
 * hides the update button, and then runs ControlDesignerLoadAction.
 */
namespace DashboardApplication.Views
{
    #region Namespace

    using DashboardApplication.DesignLayout;
    using DashboardApplication.Modules.Controls;
    using Syncfusion.UI.Xaml.Grid;
    using Syncfusion.UI.Xaml.Grid.Converter;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using DataSources = Syncfusion.Dashboard.Base.Serialization.DataSource;
    #endregion

    /// <summary>
    /// Interaction logic for ControlDesigner.xaml
    /// </summary>
    public partial class ControlDesigner : UserControl
    {
        #region Properties

        /// <summary>
        /// Gets or sets the datalist added previously.
        /// </summary>
        private Dictionary<Guid, ObservableCollection<DataSources>> previousDataList { get; set; }
        #endregion

        #region Window Events

        /// <summary>
        /// Returns null when selectedContainer is null. Otherwise it returns a container around
        /// frameworkElement whose listed properties are each two-way bound to the property of the
        /// same name on selectedContainer, so an edit on either container shows on the other. As a
        /// side effect it points this designer's original-size properties at selectedContainer.
        /// </summary>
        private DashboardControlsContainer GetDashboardControlsContainer(FrameworkElement frameworkElement, DashboardControlsContainer selectedContainer)
        {
            // Stays null unless a selected container is supplied, and that null is what the method
            // returns.
            DashboardControlsContainer newContainer = null;
            if (selectedContainer != null)
            {
                // The new container wraps the element passed in; selectedContainer is only the
                // binding source and is not modified here.
                newContainer = new DashboardControlsContainer(frameworkElement);
                // Each path string must match a property name on selectedContainer exactly. A
                // misspelt path does not throw: WPF reports a binding error at runtime and the
                // property keeps its default value.
                newContainer.SetBinding(DashboardControlsContainer.HeaderLabelForegroundProperty, new Binding { Path = new PropertyPath("HeaderLabelForeground"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.HeaderLabelBackgroundProperty, new Binding { Path = new PropertyPath("HeaderLabelBackground"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.HeaderFontStyleProperty, new Binding { Path = new PropertyPath("HeaderFontStyle"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.HeaderFontWeightProperty, new Binding { Path = new PropertyPath("HeaderFontWeight"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.ShowHeaderProperty, new Binding { Path = new PropertyPath("ShowHeader"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.ShowMaximizeProperty, new Binding { Path = new PropertyPath("ShowMaximize"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                // ViewData and the link, drill-through, export and comment flags are bound the
                // same way. Toggling one of them on the new container also toggles it on the
                // selected container.
                newContainer.SetBinding(DashboardControlsContainer.ViewDataProperty, new Binding { Path = new PropertyPath("ViewData"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.ShowLinkIconProperty, new Binding { Path = new PropertyPath("ShowLinkIcon"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.ShowDrillThroughIconProperty, new Binding { Path = new PropertyPath("ShowDrillThroughIcon"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.EnableCsvExportProperty, new Binding { Path = new PropertyPath("EnableCsvExport"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.EnableExcelExportProperty, new Binding { Path = new PropertyPath("EnableExcelExport"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.EnablePdfExportProperty, new Binding { Path = new PropertyPath("EnablePdfExport"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.EnableImageExportProperty, new Binding { Path = new PropertyPath("EnableImageExport"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.EnableCommentProperty, new Binding { Path = new PropertyPath("EnableComment"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.LabelAlignmentProperty, new Binding { Path = new PropertyPath("LabelAlignment"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                // Header text, subtitle and description are shared through these bindings. Editing
                // the title in the designer therefore renames the selected container at the same
                // time.
                newContainer.SetBinding(DashboardControlsContainer.HeaderTextProperty, new Binding { Path = new PropertyPath("HeaderText"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.SubTitleProperty, new Binding { Path = new PropertyPath("SubTitle"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.DescriptionProperty, new Binding { Path = new PropertyPath("Description"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.CornerRadiusProperty, new Binding { Path = new PropertyPath("CornerRadius"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.ContentPaddingProperty, new Binding { Path = new PropertyPath("ContentPadding"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.ControlPaddingProperty, new Binding { Path = new PropertyPath("ControlPadding"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.HeaderHeightProperty, new Binding { Path = new PropertyPath("HeaderHeight"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.ShowBorderProperty, new Binding { Path = new PropertyPath("ShowBorder"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                // CornerRadius and CornerRadiusValue are bound separately, so each one follows its
                // own counterpart on selectedContainer.
                newContainer.SetBinding(DashboardControlsContainer.CornerRadiusValueProperty, new Binding { Path = new PropertyPath("CornerRadiusValue"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.BorderBrushProperty, new Binding { Path = new PropertyPath("BorderBrush"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.BorderThicknessProperty, new Binding { Path = new PropertyPath("BorderThickness"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.ShowDescriptionProperty, new Binding { Path = new PropertyPath("ShowDescription"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                // Drill-down, hyperlink, master-filter and the single and double click actions are
                // also shared. Action settings chosen in the designer apply directly to the
                // selected container.
                newContainer.SetBinding(DashboardControlsContainer.IsDrillDownProperty, new Binding { Path = new PropertyPath("IsDrillDown"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.IsHyperlinkProperty, new Binding { Path = new PropertyPath("IsHyperlink"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.IsMasterFilterForActionProperty, new Binding { Path = new PropertyPath("IsMasterFilterForAction"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.SelectedClickActionProperty, new Binding { Path = new PropertyPath("SelectedClickAction"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                newContainer.SetBinding(DashboardControlsContainer.SelectedDoubleClickActionProperty, new Binding { Path = new PropertyPath("SelectedDoubleClickAction"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                // These two bindings are set on the designer itself, not on newContainer. Setting
                // a binding replaces any earlier binding on the same property, so the designer
                // always follows the container from the most recent call. Because the mode is
                // two-way, writing ContainerOriginalHeight or ContainerOriginalWidth resizes the
                // selected container.
                this.SetBinding(ContainerOriginalHeightProperty, new Binding { Path = new PropertyPath("Height"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                this.SetBinding(ContainerOriginalWidthProperty, new Binding { Path = new PropertyPath("Width"), Source = selectedContainer, Mode = BindingMode.TwoWay });
                // Width and Height are copied once as plain values rather than bound. Later size
                // changes on either container do not reach the other. A selected container sized
                // to Auto passes NaN through unchanged.
                newContainer.Width = selectedContainer.Width;
                newContainer.Height = selectedContainer.Height;
                // ControlName is also copied rather than bound, so renaming one container
                // afterwards does not rename the other.
                newContainer.ControlName = selectedContainer.ControlName;
            }

            // Callers receive null when selectedContainer was null and must check for it before
            // using the result.
            return newContainer;
        }

        /// <summary>
        /// Handles the load event of the control.
        /// </summary>
        /// <param name="sender">
        /// Parameter of the object type.
        /// </param>
        /// <param name="e">
        /// Parameter of the routed event args type.
        /// </param>
        private void ControlDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            // The as cast gives null when Control is not a DashboardEjGrid or is null, so only
            // grid controls receive the loaded flag.
            DashboardEjGrid ejControl = Control as DashboardEjGrid;
            if (ejControl != null)
            {
                // Marks on the grid that its designer is open; the flag is only set here and is
                // not cleared in this handler.
                ejControl.IsControlDesignerLoaded = true;              
            }

            // The update button is Visible only when the main window has deferred updates enabled
            // and the second tab (index 1) is selected. For example, deferred updates on with tab
            // 0 selected gives Collapsed, and deferred updates off gives Collapsed on any tab.
            this.SetUpdateButtonVisibility(((Application.Current.MainWindow as MainWindow).EnableDeferUpdate && this.TabControlDesigner.SelectedIndex == 1) ? Visibility.Visible : Visibility.Collapsed);
            // Runs after the grid flag and button visibility have been set, so the load action
            // starts from that state.
            ControlDesignerLoadAction();
        }
        #endregion
    }
}
