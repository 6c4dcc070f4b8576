/*
 * Resets the main view model's UI status to NORMAL when Windows reports that a device removal has
 * completed, by hooking the window's Win32 message loop once it has loaded. Window_Loaded
 * registers the window handle for USB device notifications and attaches DeveiceChanged as a hook.
 * The hook ignores device messages while the status is any firmware-upgrade state.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using GlobalClass;


namespace JalraRel
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on the Loaded event, when the window has a Win32 handle to which device
        /// notifications can be delivered.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var source = PresentationSource.FromVisual(this) as HwndSource;
          

            GlobalClass.GlobalClass.RegisterUsbDeviceNotification(source.Handle);

            if (source == null)
                return;

            // The hook sees every message sent to this window, not only device-change messages.
            source.AddHook(DeveiceChanged);
        }

        private IntPtr DeveiceChanged(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // While the status is one of these firmware-upgrade states, device messages are passed
            // over, so a removal during an upgrade does not reset the status to NORMAL.
            if (_mainVM.UICurrentStatus == UIStatus.UPGRADE_FW
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_FAILED
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_FINISH
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_1
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_2
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_3
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_4
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_5
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_6
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_7
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_8
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_9
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_10
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_11
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_12
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_13
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_14
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_15
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_16
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_17
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_18
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_19
                || _mainVM.UICurrentStatus == UIStatus.UPGRADE_FW_ING_20
                )
            {
                return IntPtr.Zero;
            }


            if (msg == 0x0219) //WM_DEVICECHANGE
            {
                // For WM_DEVICECHANGE, wParam carries the event code.
                int dbn = wParam.ToInt32();

                if (dbn == 0x8004) //DBT_DEVICEREMOVECOMPLETE
                {
                    // Only a completed removal resets the status; arrivals and other codes leave
                    // it unchanged.
                    _mainVM.UICurrentStatus = UIStatus.NORMAL;
                }
            }

            // handled is never set, so each message still reaches WPF's default processing.
            return IntPtr.Zero;
        }
    }
}
