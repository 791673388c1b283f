/*
 * Shows the About window. Once it is loaded, it clears the system-menu style bit on its native
 * window handle through the user32 calls below. It then fills two text blocks from the running
 * assembly's version: one gets two parts of the version and the other gets the full version.
 */
namespace OEMEdit
{
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Interop;

    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About
    {
        /// <summary>
        /// GWL_STYLE selects the window style slot for GetWindowLong and SetWindowLong, and
        /// WS_SYSMENU is the single bit cleared from it.
        /// </summary>
        internal const int GWL_STYLE = -16,
                           WS_SYSMENU = 0x00080000;

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern int GetWindowLong(System.IntPtr hWnd,
                                                 int nIndex);

        [DllImport("user32.dll")]
        internal static extern int SetWindowLong(System.IntPtr hWnd,
                                                 int nIndex,
                                                 int dwNewLong);

        public About()
        {
            this.InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var hwnd_ = new WindowInteropHelper(this).Handle;
            // Reads the current style, masks out only the system-menu bit and writes the result
            // back, so every other style bit is kept as it was.
            SetWindowLong(hwnd_, GWL_STYLE, GetWindowLong(hwnd_, GWL_STYLE) & ~WS_SYSMENU);

            var version_ = Assembly.GetExecutingAssembly().GetName().Version;
            this.version_mainBlock.Text = "Version " + version_.ToString(2);
            this.version_releaseBlock.Text = "Release " + version_;
        }
    }
}
