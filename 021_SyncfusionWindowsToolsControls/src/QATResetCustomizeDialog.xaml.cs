using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using Syncfusion.Windows.Tools.Controls.Resources;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the Reset All Customization dialog window.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignTimeVisible(false), ToolboxItem(false)]
    public partial class QATResetAllCustomizeDialog
    {
        private ResourceWrapper wrapper = new ResourceWrapper();

        /// <summary>
        /// Represents the Reset All Customization Dialog Window.
        /// </summary>
        public QATResetAllCustomizeDialog()
        {
            InitializeComponent();
            // Focus waits for Loaded because an element that is not yet loaded cannot take
            // keyboard focus.
            this.Loaded += new RoutedEventHandler(QATResetDialog_Loaded);
        }

        void QATResetDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Uses the same header resource as the Reset Customization dialog.
            this.Title = wrapper.DeleteCustomizationHeader;
            if (this.part_YesBtn != null)
            {
                // With Yes focused, Enter or Space confirms the reset at once.
                this.part_YesBtn.Focus();
            }
        }

        /// <summary>
        /// Occurs when Yes button clicked.
        /// </summary>
        void Yes_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns this value to the caller, and setting DialogResult throws unless
            // the window was opened with ShowDialog.
            this.DialogResult = true;
            this.Close();
        } 

        /// <summary>
        /// Occurs when No button clicked.
        /// </summary>
        void No_Click(object sender, RoutedEventArgs e)
        {
            // False makes ShowDialog return false, which the caller reads as No.
            this.DialogResult = false;
            this.Close();
        }
    }

    /// <summary>
    /// Represents the Reset Customization dialog window.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignTimeVisible(false), ToolboxItem(false)]
    public partial class QATResetCustomizeDialog
    {
        private ResourceWrapper wrapper = new ResourceWrapper();

        /// <summary>
        /// Represents the Reset Customization Dialog Window.
        /// </summary>
        public QATResetCustomizeDialog()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(QATResetDialog_Loaded);
        }

        void QATResetDialog_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = wrapper.DeleteCustomizationHeader;
            if (this.part_YesBtn != null)
            {
               this.part_YesBtn.Focus();
            }
        }

        /// <summary>
        /// Occurs when Yes button clicked.
        /// </summary>
        void Yes_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }
        
        /// <summary>
        /// Occurs when No button clicked.
        /// </summary>
        void No_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
