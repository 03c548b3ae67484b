using System;
using System.Windows.Automation.Peers;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// WindowTitleBarButton AutomationPeer
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class WindowTitleBarButtonAutoamtionPeer : FrameworkElementAutomationPeer 
    {
        /// <summary>
        /// Initializes a new instance of the WindowTitleBarButtonAutoamtionPeer class.
        /// </summary>
        /// <param name="owner">Instance of WindowTitleBarButton to create AutomationPeer</param>
        public WindowTitleBarButtonAutoamtionPeer(WindowTitleBarButton owner)
            : base(owner)
        {
        }

        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            // Every title bar button reports this same name, so clients cannot tell the buttons
            // apart by name.
            return "WindowTitleBarButton";
        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // The control is reported as Button; this peer adds no patterns of its own.
            return AutomationControlType.Button;
        }
    }
}
