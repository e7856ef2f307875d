/*
 * Progress page that waits until listed processes are closed, then starts the install and fades
 * out when the install-done message arrives. Run scans for running processes from blockingApps,
 * adds a row for each and subscribes to its exit. Exits are marshalled to the UI thread and remove
 * rows; when none remain, ItemChanged registers the start message and flags the main window as
 * busy. With nothing running, Run takes that path at once. Win32Helper's done event starts the
 * fade-out, whose completion raises PageClosedCallback and clears the busy flag. CoreWindow must
 * be set and Win32Helper.instance constructed before Run, since Run uses both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;


namespace TormeNex.Pages
{
    public partial class Install : Grid
    {
        /// <summary>
        /// Process names without extension, as GetProcessesByName expects; Run flattens the groups,
        /// so grouping does not change the search.
        /// </summary>
        private readonly List<List<string>> blockingApps = new List<List<string>>() { new List<string>() { "InDesign", "Illustrator", "Adobe Premiere Pro", "Photoshop" }, new List<string> { "WINWORD" }, new List<string> { "EXCEL" }, new List<string> { "POWERPNT" } };

        /// <summary>
        /// Keeps references to every watched process so their Exited subscriptions stay in place
        /// while the page waits.
        /// </summary>
        private List<Process> _monitoredProcesses = new List<Process>();
        private DispatcherTimer _increaseCountTimer = new DispatcherTimer();
        private int _clickCount;


        private string m_status_title;
        private string m_status_description;

        public string StatusTitle
        {
            get { return m_status_title; }
            set { m_status_title = value; }
        }

        public string StatusDescription
        {
            get { return m_status_description; }
            set { m_status_description = value; }
        }


        public static readonly DependencyProperty CoreWindowProperty =
                DependencyProperty.Register("CoreWindow", typeof(ICoreUI), typeof(Install),
                                            new PropertyMetadata(null));

        public ICoreUI CoreWindow
        {
            get { return (ICoreUI)GetValue(CoreWindowProperty); }
            set { SetValue(CoreWindowProperty, value); }
        }

        /// <summary>
        /// The metadata default is a single collection shared by all instances; the constructor
        /// replaces it per page.
        /// </summary>
        public static readonly DependencyProperty AppsThatMustCloseProperty =
              DependencyProperty.Register("AppsThatMustClose", typeof(ObservableCollection<RunningExe>), typeof(Install),
                                          new PropertyMetadata(new ObservableCollection<RunningExe>()));
        public ObservableCollection<RunningExe> AppsThatMustClose
        {
            get { return (ObservableCollection<RunningExe>)GetValue(AppsThatMustCloseProperty); }
            set { SetValue(AppsThatMustCloseProperty, value); }
        }

        public event PageClosedEventHandler PageClosedCallback;

        Storyboard FadeInStoryboard;
        Storyboard FadeOutStoryboard;
        Storyboard LoadingRotationStoryboard;

        public Install()
        {
            AppsThatMustClose = new ObservableCollection<RunningExe>();

            InitializeComponent();

            FadeInStoryboard = InstallGrid.TryFindResource("FadeInStoryboard") as Storyboard;
            FadeOutStoryboard = InstallGrid.TryFindResource("FadeOutStoryboard") as Storyboard;
            LoadingRotationStoryboard = InstallCircle.TryFindResource("LoadingRotationStoryboard") as Storyboard;

            _increaseCountTimer.Tick += new EventHandler(IncreaseCountTimer_Elapsed);
            _increaseCountTimer.Interval = TimeSpan.FromMinutes(1);
        }

        /// <summary>
        /// Raised from Win32Helper's window hook when the install-done message arrives.
        /// </summary>
        void Instance_InstallDoneCallback()
        {
            if (FadeOutStoryboard != null)
            {
                FadeOutStoryboard.Begin();
            }
        }

        /// <summary>
        /// Runs on every change to the list once Run has attached it. Only removals happen after
        /// that, so the count reaches zero when the last watched process exits and the install
        /// starts then.
        /// </summary>
        private void ItemChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (AppsThatMustClose.Count == 0)
            {
                _increaseCountTimer.Start();
                Util.MutexHelper.RegisterMessage(Util.MutexHelper.Messages.Install_Started);
                CoreWindow.Actual.InstallInProgress = true;
            }
            else
            {
                _increaseCountTimer.Stop();
            }
        }

        /// <summary>
        /// Process.Exited is raised off the UI thread, so the row removal is posted to the
        /// dispatcher because the collection is bound to the UI.
        /// </summary>
        public void OnProcessExited(object sender, EventArgs e)
        {
            Process closedProcess = sender as Process;
            Dispatcher.BeginInvoke(new Action(delegate
            {
                // Removes only the first row with that name. Two running instances give two rows,
                // so the install starts after both have exited.
                RunningExe foundApp = AppsThatMustClose.Where(x => x.ExeName.Equals(closedProcess.ProcessName)).First();
                AppsThatMustClose.Remove(foundApp);
            }), DispatcherPriority.Send, null);
        }

        public void Run()
        {
            // One row for each running process of a blocking app. The row takes the process's own
            // name, which may differ in case from the one searched for.
            foreach (string name in blockingApps.SelectMany(group => group))
            {
                foreach (Process process in Process.GetProcessesByName(name))
                {
                    process.EnableRaisingEvents = true;
                    process.Exited += OnProcessExited;
                    _monitoredProcesses.Add(process);
                    AppsThatMustClose.Add(new RunningExe(process.ProcessName));
                }
            }

            if (Util.ApplicationHelper.IsUpdateMode())
            {
                StatusTitle = Util.ApplicationHelper.FindResource("Updating");
                StatusDescription = Util.ApplicationHelper.FindResource("Updating:2");
            }
            else
            {
                StatusTitle = Util.ApplicationHelper.FindResource("Installing");
                StatusDescription = Util.ApplicationHelper.FindResource("Installing:2");
            }

            DataContext = this;

            // Rows are all added before the handler is attached, so those additions do not trigger
            // ItemChanged; the start path runs here when the list is empty, otherwise in
            // ItemChanged.
            if (AppsThatMustClose.Count == 0)
            {
                Util.MutexHelper.RegisterMessage(Util.MutexHelper.Messages.Install_Started);
                CoreWindow.Actual.InstallInProgress = true;
                _increaseCountTimer.Start();
            }
            else
            {
                AppsThatMustClose.CollectionChanged += ItemChanged;
            }

            if (FadeInStoryboard != null)
            {
                FadeInStoryboard.Begin();
            }

            // Subscribes to the static Win32Helper instance, which must already exist.
            Util.Win32Helper.instance.InstallDoneCallback += Instance_InstallDoneCallback;

        }

        /// <summary>
        /// Order matters: the owner is notified first, then the main window's busy flag is cleared.
        /// </summary>
        private void FadeOutStoryboard_Completed(object sender, EventArgs e)
        {
            PageClosedCallback();

            CoreWindow.Actual.InstallInProgress = false;
        }

        private void IncreaseCountTimer_Elapsed(object sender, EventArgs e)
        {
            // DispatcherTimer delegate and event handler are on UI thread
        }

        private void FadeInStoryboard_Completed(object sender, EventArgs e)
        {
            if (LoadingRotationStoryboard != null)
            {
                IsHitTestVisible = true;
                LoadingRotationStoryboard.Begin();
            }
        }

        /// <summary>
        /// Clicking the icon 11 times starts the fade-out without waiting for the install-done
        /// message; the count resets to 0.
        /// </summary>
        private void IconGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _clickCount++;
            if (_clickCount > 10)
            {
                FadeOutStoryboard.Begin();
                _clickCount = 0;
            }
        }

        private void btn_Quit_Click(object sender, RoutedEventArgs e)
        {
            // Exits the process with QuitTryLater, 3.
            System.Environment.Exit((int)ExitCodes.QuitTryLater);
        }
    }

    /// <summary>
    /// One row of the list of processes to close; DisplayName appends ".exe", so "app" shows as
    /// "app.exe".
    /// </summary>
    public class RunningExe
    {
        public ImageBrush Icon { get; set; }
        public string ExeName { get; set; }
        public string DisplayName { get; set; }

        public RunningExe(string exeName)
        {
            ExeName = exeName;
            DisplayName = exeName + ".exe";
        }
    }
}

namespace TormeNex
{
    /// <summary>
    /// Process exit codes the installer passes to Environment.Exit.
    /// </summary>
    public enum ExitCodes
    {
        Success = 0,
        WarnPrimaryButton = 1,
        WarnSecondaryButton = 2,
        QuitTryLater = 3
    }
}
