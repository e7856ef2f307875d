using System.Linq;
using System.Windows;
using System.Windows.Threading;
using TormeNex.Entities;

namespace TormeNex
{
    public partial class App : Application
    {
        /// <summary>
        /// "/updateFlow 2.0.1 2.1.0" starts an update from 2.0.1 to 2.1.0; any other command line
        /// starts an install.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length > 0 && e.Args[0] == Constants.UPDATE_FLOW)
            {
                Properties[Constants.APP_MODE] = Constants.UPDATE_MODE;
                Properties[Constants.PREVIOUS_VERSION] = e.Args.ElementAtOrDefault(1);
                Properties[Constants.CURRENT_VERSION] = e.Args.ElementAtOrDefault(2);
            }
            else
            {
                Properties[Constants.APP_MODE] = Constants.INSTALL_MODE;
            }
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Without a main window there is nowhere to show the error, so the exception goes on.
            MainWindow window = MainWindow as MainWindow;
            if (window != null)
            {
                e.Handled = true;
                window.ShowError("Failed");
            }
        }
    }
}
