/*
 * Starts the WPF program. Main runs in a single-threaded apartment, as WPF windows require, builds
 * the application, sets MainWindow.xaml as the startup window and runs the message loop until the
 * application shuts down.
 */
namespace OEMEdit {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    
    
    /// <summary>
    /// App
    /// </summary>
    public class App : System.Windows.Application {
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.STAThreadAttribute()]
        public static void Main() {
            OEMEdit.App app = new OEMEdit.App();
            // This must come before Run so the startup URI is already set when the loop opens the
            // first window.
            app.InitializeComponent();
            app.Run();
        }
    }
}
