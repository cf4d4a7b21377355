using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Browser;

namespace GridPerformance
{
    public partial class App : Application
    {
        public App()
        {
            // Handlers are attached before InitializeComponent so errors raised while loading
            // App.xaml still reach the handler.
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        // Executes when the application is initialized
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new Page();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        // This code will not execute when a debugger is attached to the application
        // Executes when the application encounters an unhandled exception
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Exceptions captured while a debugger is attached will only propagate into the debugger's exception handling facility.
            // Display exception details about the exception only when no debugger is attached to the process.
            if (Debugger.IsAttached == false)
            {
                // To end execution upon return
                e.Handled = true;
                // Dump exception details to a string and show Silverlight's standard error block
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        // To display error messages within the browser DOM, use the following code
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            // A failure while reporting is swallowed so the error path cannot raise a second
            // unhandled exception.
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled first so the escapes added next are not doubled again,
                // and double quotes become single quotes so the text cannot close the script
                // string literal early.
                errorMsg = errorMsg.Replace("\\", @"\\").Replace('"', '\'').Replace("\r\n", @"\n");
                // Line breaks left after the CRLF pass become the two-character escape, keeping
                // the eval'd statement on one line.
                errorMsg = errorMsg.Replace("\n", @"\n").Replace("\r", @"\n");

                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
