/*
 * Final page that tells the user the install or update finished and closes the app on its own or
 * on request. Run picks the status text by mode, binds the page and starts the fade-in. When the
 * fade-in completes, input is enabled and the auto-close timer starts. A click on the continue
 * button or the timer's first tick shuts the application down.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace TormeNex.Pages
{
    public partial class Finished : Grid
    {
        /// <summary>
        /// Plain field with no change notification, so the binding only sees values set before
        /// DataContext is assigned in Run.
        /// </summary>
        private string m_status;

        public string Status
        {
            get { return m_status; }
            set { m_status = value; }
        }
        
        private DispatcherTimer _closeInstallerTimer = new DispatcherTimer();
        Storyboard FadeInStoryboard;

        public Finished()
        {
            InitializeComponent();
            FadeInStoryboard = TryFindResource("FadeInStoryboard") as Storyboard;

            _closeInstallerTimer.Tick += new EventHandler(CloseInstaller_Ticked);
            // The installer closes itself a minute after the page has shown.
            _closeInstallerTimer.Interval = TimeSpan.FromMinutes(1);
        }

        public void Run()
        {
            if(Util.ApplicationHelper.IsUpdateMode())
            {
                Status = Util.ApplicationHelper.FindResource("Updated");
            }
            else
            {
                Status = Util.ApplicationHelper.FindResource("Installed");
            }

            // Assigned after Status so the binding reads the chosen text.
            DataContext = this;
            if (FadeInStoryboard != null)
            {
                FadeInStoryboard.Begin();
            }
        }

        private void OptionsPage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Uses an application-wide resource string; if it is absent the click does nothing
            // beyond being marked handled.
            string elroTixOptionsUrl = Application.Current.TryFindResource("OptionsPage") as string;
            if (elroTixOptionsUrl != null)
            {
                Process.Start(elroTixOptionsUrl);
            }
            // Marks the click handled so parent elements do not react to it.
            e.Handled = true;
        }

        private void CloseInstaller_Ticked(object sender, EventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void FadeInStoryboard_Completed(object sender, EventArgs e)
        {
            _closeInstallerTimer.Start();
            // Input is enabled only once the fade-in has finished.
            IsHitTestVisible = true;
        }

        private void btn_Continue_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
