using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represent the automatable Text block control which is used in RibbonBackStage and RibbonBar.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignTimeVisible(false),ToolboxItem(false)]
    public class RibbonAutomatableTextBlock : TextBlock
    {
        /// <summary>
        /// Step 1 of the sequence for telling Avalon to invoke our code
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Replaces the default TextBlock peer so this block is reported through the nested
            // peer below.
            return new AutomatableTextBlockAutomationPeer(this);
        }

        /// <summary>
        /// Step 2. Called from RibbonAutomatableTextBlock 
        /// </summary>
        private class AutomatableTextBlockAutomationPeer : TextBlockAutomationPeer
        {
            /// Things that were passed in from RibbonAutomatableTextBlock
            public AutomatableTextBlockAutomationPeer(System.Windows.Controls.TextBlock owner)
                : base(owner)
            {  }

            protected override AutomationControlType GetAutomationControlTypeCore()
            { return AutomationControlType.Text; }
            /// <summary>
            /// TextBlockAutomationPeer drops text blocks that come from a template. Forcing true
            /// keeps this block in the control view when it is used inside RibbonBackStage and
            /// RibbonBar templates.
            /// </summary>
            protected override bool IsControlElementCore()
            { return true; }
        }
    }
}
