/*
 * Exposes a BackStageCommandButton to UI Automation as a Custom control supporting the Invoke
 * pattern. Name, automation id, class name and help text use the base peer's value when non-empty,
 * otherwise the button's Label, Name, ScreenTip description or a fixed string. Status text is
 * built from Header, Icon and IsMouseOver, and GetPattern returns this peer for Invoke so a
 * client's Invoke raises Click on the owner and may run its command.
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
    public class BackStageCommandAutomationPeer : FrameworkElementAutomationPeer, IInvokeProvider
    {
        public BackStageCommandAutomationPeer(BackStageCommandButton owner)
            : base(owner)
        { }

        #region AutomationPeer Methods
        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                // The name comes from Label, while the status text below uses Header; the two can
                // differ.
                if (MyOwner.Label != null)
                {
                    return MyOwner.Label.ToString();
                }
                else
                    return "BackStageCommandButton";
            }
            else
                return base.GetNameCore();
        }

        protected override string GetAutomationIdCore()
        {
            if (string.IsNullOrEmpty(base.GetAutomationIdCore()))
            {
                // Only null is tested; an unnamed button has an empty Name, returned as an empty
                // id rather than the fixed one.
                if (MyOwner.Name != null)
                {
                    return MyOwner.Name.ToString();
                }
                else
                    return "BackStageCommandButtonID";
            }
            else
                return base.GetAutomationIdCore();
        }

        protected override string GetClassNameCore()
        {
            if (string.IsNullOrEmpty(base.GetClassNameCore()))
            {
                return "BackStageCommandButton";
            }
            else
                return base.GetClassNameCore();
        }

        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
            {
                // Only a ScreenTip with a Description supplies help text; any other tooltip gives
                // the fixed string.
                if (MyOwner.ToolTip != null && MyOwner.ToolTip is ScreenTip && (MyOwner.ToolTip as ScreenTip).Description != null)
                {
                    return (MyOwner.ToolTip as ScreenTip).Description.ToString();
                }
                else
                    return "This is BackStageCommandButton";
            }
            else
                return base.GetHelpTextCore();
        }

        protected override string GetItemStatusCore()
        {
            if (!(this.Owner is BackStageCommandButton))
                return null;
            BackStageCommandButton command = this.Owner as BackStageCommandButton;
            StringBuilder sb = new StringBuilder();
            if (command.Header != null)
            {
                sb.Append(string.Format("{0}#", command.Header.ToString()));
            }
            if (command.Icon != null)
            {
                sb.Append(string.Format("{0}#", command.Icon.ToString()));
            }
            // Fields each end in '#': header if set, icon if set, then IsMouseOver; header Open,
            // no icon and pointer away gives "Open#False#".
            sb.Append(string.Format("{0}#", command.IsMouseOver.ToString()));
            return sb.ToString();
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            // Returning this for Invoke routes a client's invoke request to Invoke below; other
            // patterns go to the base peer.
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
            // Click is raised before the command, so its handlers run first.
            MyOwner.RaiseEvent(args);
            if (MyOwner.Command != null)
            {
                // Only a RoutedCommand is executed; other commands skip Execute yet CheckClick
                // still runs whenever Command is set.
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

        private BackStageCommandButton MyOwner
        {
            get
            {
                // The cast holds because the constructor accepts only a BackStageCommandButton.
                return (BackStageCommandButton)Owner;
            }
        }
        #endregion
    }
}
