using System.Runtime.InteropServices;

namespace DashboardApplication
{
    /// <summary>
    /// The touch keyboard settings of Windows 8 (COM, inputpanelconfiguration.h): with focus
    /// tracking on, the touch keyboard opens when a text box of the designer takes the focus.
    /// </summary>
    [ComImport]
    [Guid("41C81592-514C-48BD-A22E-E6AF638521A6")]
    [CoClass(typeof(InputPanelConfigurationClass))]
    internal interface InputPanelConfiguration : IInputPanelConfiguration
    {
    }

    /// <summary>The input panel configuration interface of Windows.</summary>
    [ComImport]
    [Guid("41C81592-514C-48BD-A22E-E6AF638521A6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IInputPanelConfiguration
    {
        /// <summary>Lets the touch keyboard follow the focus of the application's text boxes.</summary>
        void EnableFocusTracking();
    }

    /// <summary>The input panel configuration object of Windows.</summary>
    [ComImport]
    [Guid("2853ADD3-F096-4C63-A78F-7FA3EA837FB7")]
    internal class InputPanelConfigurationClass
    {
    }
}
