/*
 * Shows the installer's pages one at a time as the window's content, moving from Welcome to
 * Install to Finished as each page raises PageClosedCallback. ShowError swaps in an Error page in
 * place of whatever page is showing. Install is the only page given this window as CoreWindow,
 * through ICoreUI, and InstallInProgress is plain state for it to set and read.
 */
using System.Windows;

namespace TormeNex
{
    public partial class MainWindow : Window, Pages.ICoreUI
    {
        private bool m_install_in_progress;

        public MainWindow Actual
        {
            get { return this; }
        }

        public bool InstallInProgress
        {
            get { return m_install_in_progress; }
            set { m_install_in_progress = value; }
        }

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Win32Helper hooks this window's handle, which exists from Loaded on.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            new Util.Win32Helper();

            Pages.Welcome welcome = new Pages.Welcome();
            welcome.PageClosedCallback += Welcome_PageClosed;
            Content = welcome;
            welcome.Run();
        }

        private void Welcome_PageClosed()
        {
            Pages.Install install = new Pages.Install();
            install.CoreWindow = this;
            install.PageClosedCallback += Install_PageClosed;
            // Content is set before Run, so the page is on screen when it starts.
            Content = install;
            install.Run();
        }

        private void Install_PageClosed()
        {
            Pages.Finished finished = new Pages.Finished();
            Content = finished;
            finished.Run();
        }

        /// <summary>
        /// App calls this with the key "Failed" for unhandled dispatcher exceptions, and the key is
        /// passed on to Error.Run.
        /// </summary>
        public void ShowError(string key)
        {
            Pages.Error error = new Pages.Error();
            Content = error;
            error.Run(key);
        }
    }
}
