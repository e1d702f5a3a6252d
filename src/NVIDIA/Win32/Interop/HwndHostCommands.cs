using System.Windows;
using NVIDIA.Win32.Input;

namespace NVIDIA.Win32.Interop
{
    /// <summary>
    /// Defines the HwndHostCommands
    /// </summary>
    public static class HwndHostCommands
    {
        /// <summary>
        /// Occurs when MouseActivate is executed.
        /// </summary>
        public static RoutedCommand<MouseActivateParameter> MouseActivate = new RoutedCommand<MouseActivateParameter>("MouseActivate", typeof(HwndHostCommands));
    }

    /// <summary>
    /// Defines the MouseActivateParameter
    /// </summary>
    public class MouseActivateParameter
    {
        /// <summary>
        /// Defines the Activate
        /// </summary>
        public bool Activate;
        /// <summary>
        /// Defines the EatMessage
        /// </summary>
        public bool EatMessage;
        /// <summary>
        /// Defines the HandleMessage
        /// </summary>
        public bool HandleMessage;
    }
}
