namespace WindowsFormsApplication1
{
    using System.ServiceProcess;
    using System.Windows.Forms;

    /// <summary>
    /// Represents a partial structure or class of Form1.
    /// </summary>
    /// <seealso cref="System.Windows.Forms" />
    public partial class Form1 : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Form1" /> class.
        /// </summary>
        public Form1()
        {
            this.InitializeComponent();
            // Replaces the designer's default button and label state with the service's actual
            // state.
            this.ConfigureSettings();
        }
    }
}
