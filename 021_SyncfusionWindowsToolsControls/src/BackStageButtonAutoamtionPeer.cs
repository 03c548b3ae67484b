/*
 * Exposes a BackStageButton to UI Automation as a Custom control that also supports the Invoke
 * pattern. Name, automation id, class name and help text each defer to the base peer and fall back
 * to the button's Header, Name, ScreenTip description or a fixed string when the base value is
 * empty. GetPattern returns this peer for Invoke, so a client's Invoke call raises Click on the
 * owner and may run its command.
 */
using System.Linq;
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Provider;
using System.Text;
namespace Syncfusion.Windows.Tools.Controls
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BackStageButtonAutoamtionPeer : FrameworkElementAutomationPeer, IInvokeProvider
    {
        public BackStageButtonAutoamtionPeer(BackStageButton owner)
            : base(owner)
        { }

        #region AutomationPeer Methods
        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                // The header is turned to text with ToString, so a non-string header yields its
                // type's ToString result.
                if (MyOwner.Header != null)
                {
                    return MyOwner.Header.ToString();
                }
                else
                    return "RibbonButton";
            }
            else
                return base.GetNameCore();
        }

        protected override string GetItemStatusCore()
        {
            if (!(this.Owner is BackStageButton))
                return null;
            BackStageButton ribbonButton = this.Owner as BackStageButton;
            StringBuilder sb = new StringBuilder();
            if (ribbonButton.Header != null)
            {
                sb.Append(string.Format("{0}#", ribbonButton.Header.ToString()));
            }
            // Fields each end in '#': the header when set, then IsOpen; header Save with IsOpen
            // false gives "Save#False#".
            sb.Append(string.Format("{0}#", ribbonButton.IsOpen.ToString()));
            return sb.ToString();
        }

        protected override string GetAutomationIdCore()
        {
            if (string.IsNullOrEmpty(base.GetAutomationIdCore()))
            {
                // Only null is tested; an unnamed element has an empty Name, which is returned as
                // an empty id instead of the fixed one.
                if (MyOwner.Name != null)
                {
                    return MyOwner.Name.ToString();
                }
                else
                    return "BackStageButtonID";
            }
            else
                return base.GetAutomationIdCore();
        }

        protected override string GetClassNameCore()
        {
            if (string.IsNullOrEmpty(base.GetClassNameCore()))
            {
                return "BackStageButton";
            }
            else
                return base.GetClassNameCore();
        }

        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
            {
                // The description is used only when the tooltip is a ScreenTip with a Description;
                // a plain text tooltip falls through to the fixed help text.
                if (MyOwner.ToolTip != null && MyOwner.ToolTip is ScreenTip && (MyOwner.ToolTip as ScreenTip).Description != null)
                {
                    return (MyOwner.ToolTip as ScreenTip).Description.ToString();
                }
                else
                    return "This is BackStageButton";
            }
            else
                return base.GetHelpTextCore();
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            // Returning this for Invoke is what routes a client's invoke request to Invoke below;
            // every other pattern goes to the base peer.
            if (patternInterface == PatternInterface.Invoke)
                return this;
            return base.GetPattern(patternInterface);
        }
        #endregion

        #region Methods
        #region IInvokeProvider

        public void Invoke()
        {
            RoutedEventArgs args = new RoutedEventArgs(
                 System.Windows.Controls.Primitives.ButtonBase.ClickEvent);
            // Click is raised on the owner first, so Click handlers run before any command.
            MyOwner.RaiseEvent(args);
            if (MyOwner.Command != null)
            {
                // Only a RoutedCommand is executed here; any other command skips Execute but still
                // reaches CheckClick.
                if (MyOwner.Command is System.Windows.Input.RoutedCommand)
                {
                    MyOwner.Command.Execute(MyOwner.CommandParameter);
                }
                MyOwner.CheckClick();
            }
        }
        #endregion
        #endregion
        #region Private Properties

        private BackStageButton MyOwner
        {
            get
            {
                // The hard cast holds because the constructor accepts only a BackStageButton.
                return (BackStageButton)Owner;
            }
        }
        #endregion
    }
}
