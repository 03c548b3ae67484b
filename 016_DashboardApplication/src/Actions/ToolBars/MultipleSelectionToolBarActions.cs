namespace DashboardApplication.Actions.ToolBars
{
    #region using directives

    using DashboardApplication.Views.ToolBars;
    using System.Windows.Interactivity;
    using DashboardApplication.DesignLayout;
    using System.Windows;
    using DashboardApplication.Modules.Controls;

    #endregion

    /// <summary>
    /// Represent the targeted action which handles the BtnEnableMaster button checked event in ToolBar
    /// </summary>
    public class EnableMasterFilterAction : TargetedTriggerAction<MultipleSelectionToolBar>
    {
        #region Overrides

        /// <summary>
        /// Occurs when the btnEnableMaster is clicked to enable or disable the IsMasterFilter property to the control and add query filter into the dashboard.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Invoke(object parameter)
        {
            // An indeterminate (null) check state changes no control.
            if (this.Target.btnEnableMaster.IsChecked.HasValue)
            {
                DashboardDesigner designer = ResizingAdorner.FindParent<DashboardDesigner>(this.Target);
                // The flag is applied to every selected control, not just one.
                foreach (UIElement element in designer.DesignCanvas.TotalSelectedControl)
                {
                    FrameworkElement fe = element as FrameworkElement;
                    if (fe != null)
                    {
                        // The element's Tag holds the key into AddedControls. Controls that are
                        // not data items are skipped by the cast.
                        IDashboardDataItem control = designer.CurrentDashboardReport.AddedControls[fe.Tag.ToString()] as IDashboardDataItem;
                        if (control != null)
                        {
                            control.IsMasterFilter = this.Target.btnEnableMaster.IsChecked.Value;
                        }
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Represent the targeted action which handles the BtnIgnoreMaster button checked event in ToolBar
    /// </summary>
    public class IgnoreMasterFilterAction : TargetedTriggerAction<MultipleSelectionToolBar>
    {
        #region Overrides

        /// <summary>
        /// Occurs when the BtnIgnoreMaster is clicked to enable or disable the IgnoreMasterFilter property to the control and ignore Master query Filter.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Invoke(object parameter)
        {
            // As with the master filter, a null check state leaves all controls unchanged.
            if (this.Target.btnIgnore.IsChecked.HasValue)
            {
                DashboardDesigner designer = ResizingAdorner.FindParent<DashboardDesigner>(this.Target);
                foreach (UIElement element in designer.DesignCanvas.TotalSelectedControl)
                {
                    FrameworkElement fe = element as FrameworkElement;
                    if (fe != null)
                    {
                        IDashboardDataItem control = designer.CurrentDashboardReport.AddedControls[fe.Tag.ToString()] as IDashboardDataItem;
                        if (control != null)
                        {
                            // Every selected data item gets the same value as the toggle.
                            control.IgnoreMasterFilter = this.Target.btnIgnore.IsChecked.Value;
                        }
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Represent the targeted action which handles the MultipleSelectionToolBar Loaded event in ToolBar
    /// </summary>
    public class MultipleSelectionToolBarLoaded : TargetedTriggerAction<MultipleSelectionToolBar>
    {
        #region Private Variables

        /// <summary>
        /// Assign the IsIgnoreMasterControl count to this
        /// </summary>
        private int _isIgnoreMaster;

        /// <summary>
        /// Assign the IsMasterFilter count to this
        /// </summary>
        private int _isMaster;

        #endregion

        #region Overrides

        /// <summary>
        /// Invoke the code to set the Ignore Master Filter and Master Filter checkBox state when the multiple controls are selected in the DesigningCanvas.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Invoke(object parameter)
        {
            // The toolbar may not sit inside a designer yet. In that case there is nothing to
            // count.
            DashboardDesigner designer = ResizingAdorner.FindParent<DashboardDesigner>(this.Target);
            if (designer == null)
                return;
            foreach (UIElement element in designer.DesignCanvas.TotalSelectedControl)
            {
                FrameworkElement fe = element as FrameworkElement;
                if (fe != null)
                {
                    // Selected elements whose Tag is not a key in AddedControls are not counted.
                    if (designer.CurrentDashboardReport.AddedControls.ContainsKey(fe.Tag.ToString()))
                    {
                        IDashboardDataItem control = designer.CurrentDashboardReport.AddedControls[fe.Tag.ToString()] as IDashboardDataItem;
                        if (control != null)
                        {
                            if (control.IsMasterFilter == true)
                            {
                                this._isMaster = this._isMaster + 1;
                            }
                            if (control.IgnoreMasterFilter == true)
                            {
                                this._isIgnoreMaster = this._isIgnoreMaster + 1;
                            }
                        }
                    }
                }
            }

            // The button is checked only when every selected control is a master filter. For
            // example, 3 of 3 checks it and 2 of 3 leaves it as it was. This code never unchecks
            // it.
            if (this._isMaster == ResizingAdorner.FindParent<DashboardDesigner>(this.Target).DesignCanvas.TotalSelectedControl.Count)
            {
                this.Target.btnEnableMaster.IsChecked = true;
            }

            // The same all-or-nothing rule applies to the ignore button.
            if (this._isIgnoreMaster == ResizingAdorner.FindParent<DashboardDesigner>(this.Target).DesignCanvas.TotalSelectedControl.Count)
            {
                this.Target.btnIgnore.IsChecked = true;
            }
        }

        #endregion
    }
}
