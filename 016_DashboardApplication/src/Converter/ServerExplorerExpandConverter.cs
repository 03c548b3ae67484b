/*
 * Turns the server explorer's expanded flag into a Visibility and, as a side effect, rearranges
 * the design canvas. Expanding sets the explorer width to 230 and shows the collapsed controls
 * container at 45. Collapsing sets the explorer width to 30 and shows the expanded container at
 * 210. Each size change is followed by a call to SetDesignerSize so the layout picks up the new
 * canvas fields. Every step reads the designer and the tab from the main window, and skips them
 * when they are null.
 */
using DashboardApplication.DesignLayout;
using System;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class ServerExplorerExpandConverter : IValueConverter
    {
        public AddedServerExplorer DashboardContainer { get; set; }

        public ExpanderToolbox expander { get; set; }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            var mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;

            // A null or false value takes the collapse path below. A non-bool value makes the
            // unboxing throw.
            if (value != null && (bool)value)
            {
                if (mainWindow.DashboardDesigner != null)
                {
                    mainWindow.DashboardDesigner.DesignCanvas._isServerExplorerChanged = true;
                    mainWindow.DashboardDesigner.DesignCanvas.expanderSize = 230;
                    // expanderSize was just set to 230, so only the container size matters here:
                    // 210 stays 210, and any other value becomes 45.
                    if (mainWindow.DashboardDesigner.DesignCanvas.expanderSize == 230 && mainWindow.DashboardDesigner.DesignCanvas._controlContainerSize == 210)
                    {
                        mainWindow.DashboardDesigner.DesignCanvas._controlContainerSize = 210.00;
                    }
                    else
                    {
                        mainWindow.DashboardDesigner.DesignCanvas._controlContainerSize = 45.00;
                    }
                    // Must run after the fields above are set, since it lays out the canvas from
                    // them.
                    mainWindow.DashboardDesigner.DesignCanvas.SetDesignerSize();
                }
                if (mainWindow.DesignerTab != null && mainWindow.DesignerTab.ControlsContainer != null)
                {
                    mainWindow.DesignerTab.ControlsContainer.CollapsedContainer.Visibility = Visibility.Visible;

                    // This is always true right after the assignment above, so the container size
                    // is forced to 45. The 30-wide check cannot pass here because the canvas was
                    // just set to 230, and this step is skipped when the designer is null.
                    if (mainWindow.DesignerTab.ControlsContainer.CollapsedContainer.Visibility == Visibility.Visible && mainWindow.DashboardDesigner != null)
                    {
                        mainWindow.DashboardDesigner.DesignCanvas._controlContainerSize = 45.00;
                        if (mainWindow.DashboardDesigner.DesignCanvas.expanderSize == 30 && mainWindow.DashboardDesigner.DesignCanvas._controlContainerSize == 45)
                        {
                            mainWindow.DashboardDesigner.DesignCanvas._controlContainerSize = 210.00;
                        }
                        mainWindow.DashboardDesigner.DesignCanvas.SetDesignerSize();
                    }
                    
                    // The expanded container is hidden only after the collapsed one is shown, so
                    // one of the two is always visible.
                    mainWindow.DesignerTab.ControlsContainer.ExpandedContainer.Visibility = Visibility.Collapsed;
                }
                return Visibility.Visible;
            }

            // Collapse path: the explorer narrows to 30 before the controls container is widened.
            if (mainWindow.DashboardDesigner != null)
            {
                mainWindow.DashboardDesigner.DesignCanvas._isServerExplorerChanged = false;
                mainWindow.DashboardDesigner.DesignCanvas.expanderSize = 30;
                mainWindow.DashboardDesigner.DesignCanvas.SetDesignerSize();
            }
            if (mainWindow.DesignerTab != null && mainWindow.DesignerTab.ControlsContainer != null)
            {
                mainWindow.DesignerTab.ControlsContainer.ExpandedContainer.Visibility = Visibility.Visible;
                // This is always true right after the assignment above, so the container size
                // becomes 210 whenever a designer exists.
                if (mainWindow.DesignerTab.ControlsContainer.ExpandedContainer.Visibility == Visibility.Visible && mainWindow.DashboardDesigner != null)
                {
                    mainWindow.DashboardDesigner.DesignCanvas._controlContainerSize = 210.00;
                    mainWindow.DashboardDesigner.DesignCanvas.SetDesignerSize();
                }
                // The collapsed container is hidden last, mirroring the order of the expand path.
                mainWindow.DesignerTab.ControlsContainer.CollapsedContainer.Visibility = Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only.
            throw new NotImplementedException();
        }

        #endregion
    }
}
