/*
 * Opening page that greets a new install or shows the version change for an update, with EULA
 * links, and hands off when the user proceeds. Run reads both versions, fills the texts for the
 * mode, binds the page and starts the fade-in. The install button disables input and fades out;
 * the fade-out's completion raises PageClosedCallback so the owner can move on. Clicking or
 * pressing Return on the EULA element opens the EULA resource through Process.Start. LoadFile is a
 * standalone helper that fills a RichTextBox from an RTF file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace TormeNex.Pages
{
    public partial class Welcome : Grid
    {
        /// <summary>
        /// Plain backing fields without change notification; Run sets them all before assigning
        /// DataContext so bindings pick up the values.
        /// </summary>
        private string m_title;
        private string m_description1;
        private string m_description2;
        private string m_button_text;

        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }

        public string Description1
        {
            get { return m_description1; }
            set { m_description1 = value; }
        }

        public string Description2
        {
            get { return m_description2; }
            set { m_description2 = value; }
        }

        public string ButtonText
        {
            get { return m_button_text; }
            set { m_button_text = value; }
        }



        /// <summary>
        /// Reads the mode on every get rather than caching it.
        /// </summary>
        public bool IsUpdateMode
        {
            get
            {
                return Util.ApplicationHelper.IsUpdateMode();
            }
        }

        public static readonly DependencyProperty ShowingEulaProperty =
            DependencyProperty.Register("ShowingEula", typeof(bool), typeof(MainWindow),
                                            new PropertyMetadata(false));
        public bool ShowingEula
        {
            get { return (bool)GetValue(ShowingEulaProperty); }
            set { SetValue(ShowingEulaProperty, value); }
        }

        public static readonly DependencyProperty EULAFileLocationProperty =
                DependencyProperty.Register("EULAFileLocation", typeof(string), typeof(Welcome),
                                            new PropertyMetadata(""));
        public string EULAFileLocation
        {
            get { return (string)GetValue(EULAFileLocationProperty); }
            set { SetValue(EULAFileLocationProperty, value); }
        }

        public event PageClosedEventHandler PageClosedCallback;

        Storyboard FadeInStoryboard;
        Storyboard FadeOutStoryboard;
        Storyboard ShowEULAStoryboard;

        public Welcome()
        {
            InitializeComponent();

            FadeInStoryboard = TryFindResource("FadeInStoryboard") as Storyboard;
            FadeOutStoryboard = TryFindResource("FadeOutStoryboard") as Storyboard;
            ShowEULAStoryboard = TryFindResource("ShowEULAStoryboard") as Storyboard;
        }

        /// <summary>
        /// Without a fade-out storyboard the click has no effect, since closing is driven by that
        /// storyboard's completion.
        /// </summary>
        private void btn_Install_Click(object sender, RoutedEventArgs e)
        {
            if (FadeOutStoryboard != null)
            {
                // Input is turned off first so a second click cannot restart the fade-out.
                IsHitTestVisible = false;
                FadeOutStoryboard.Begin();
            }
        }

        private void EULA_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string elroTixEULAUrl = Application.Current.TryFindResource("EULA") as string;
            if (elroTixEULAUrl != null)
            {
                Process.Start(elroTixEULAUrl);
            }
            e.Handled = true;
        }
        
        /// <summary>
        /// Raised once the fade-out ends; the owner must have subscribed before the button is
        /// clicked.
        /// </summary>
        private void FadeOutStoryboard_Completed(object sender, EventArgs e)
        {
            PageClosedCallback();
        }

        public void Run()
        {
            string previousVersion = Util.ApplicationHelper.GetAppPreviousVersion();
            string currentVersion = Util.ApplicationHelper.GetAppCurrentVersion();

            if (Util.ApplicationHelper.IsUpdateMode())
            {
                Title = Util.ApplicationHelper.FindResource("Update");
                // The version resources are format strings, and each gets one version as its {0}
                // argument.
                Description1 = String.Format(Util.ApplicationHelper.FindResource("CurrentVersion"), previousVersion);
                Description2 = String.Format(Util.ApplicationHelper.FindResource("NewVersion"), currentVersion);
                ButtonText = Util.ApplicationHelper.FindResource("Install_Update:Button");
            }
            else
            {
                // In install mode Description2 is never assigned and stays null.
                Title = Util.ApplicationHelper.FindResource("Welcome");
                Description1 = Util.ApplicationHelper.FindResource("Disclaimer:Intro");
                ButtonText = Util.ApplicationHelper.FindResource("Install:Button");
            }
           
            DataContext = this;

            if (FadeInStoryboard != null)
            {
                FadeInStoryboard.Begin();
            }
        }

        /// <summary>
        /// Returns false for a null, empty or nonexistent path; otherwise the whole document
        /// content is replaced by the file loaded as RTF.
        /// </summary>
        static bool LoadFile(string filename, RichTextBox richTextBox)
        {
            if (String.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                return false;
            }

            using (var file = File.OpenRead(filename))
            {
                var range = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
                range.Load(file, DataFormats.Rtf);
            }

            return true;
        }

        private void FadeInStoryboard_Completed(object sender, EventArgs e)
        {
            IsHitTestVisible = true;
        }

        /// <summary>
        /// Keyboard path to the EULA; only Return is handled, so other keys keep their normal
        /// behaviour.
        /// </summary>
        private void EULA_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                string elroTixEULAUrl = Application.Current.TryFindResource("EULA") as string;
                if (elroTixEULAUrl != null)
                {
                    Process.Start(elroTixEULAUrl);
                }
                e.Handled = true;
            }
        }
    }
}
