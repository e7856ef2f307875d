/*
 * Error page that shows a localized title and message for a failure key, then ends the process
 * when the user confirms. Run chooses the resource strings by pairing the key with the current
 * mode, Install or Update, so each error can read differently for installs and updates. The three
 * dependency properties hold what the markup shows; the constructor makes the page its own data
 * context so those bindings resolve. The fade-in storyboard is looked up once and started by Run
 * if it was found.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace TormeNex.Pages
{
    public partial class Error : Grid
    {
        public static readonly DependencyProperty IsShowingProperty =
            DependencyProperty.Register("IsShowing", typeof(bool), typeof(Error),
                                            new PropertyMetadata(false));

        public static readonly DependencyProperty ErrorMessageProperty =
            DependencyProperty.Register("ErrorMessage", typeof(string), typeof(Error),
                                            new PropertyMetadata(""));

        public static readonly DependencyProperty ErrorTitleProperty =
            DependencyProperty.Register("ErrorTitle", typeof(string), typeof(Error),
                                            new PropertyMetadata(""));

        public bool IsShowing
        {
            get { return (bool)GetValue(IsShowingProperty); }
            set { SetValue(IsShowingProperty, value); }
        }

        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }

        public string ErrorTitle
        {
            get { return (string)GetValue(ErrorTitleProperty); }
            set { SetValue(ErrorTitleProperty, value); }
        }
        Storyboard FadeInStoryboard;
        Storyboard FadeOutStoryboard;
        public Error()
        {
            InitializeComponent();
            DataContext = this;
            FadeInStoryboard = TryFindResource("FadeInStoryboard") as Storyboard;
            FadeOutStoryboard = TryFindResource("FadeOutStoryboard") as Storyboard;
        }

        /// <summary>
        /// Example: key "Disk" in install mode looks up "Err:Disk:Install" and
        /// "Err:DiskTitle:Install". A missing message leaves ErrorMessage null.
        /// </summary>
        public void Run(string key)
        {
            string type = Util.ApplicationHelper.IsUpdateMode() ? Entities.Constants.UPDATE_MODE : Entities.Constants.INSTALL_MODE;

            ErrorMessage = TryFindResource(String.Format("Err:{0}:{1}", key, type)) as string;
            ErrorTitle = TryFindResource(String.Format("Err:{0}Title:{1}", key, type)) as string;

            // A missing or empty per-key title falls back to the generic failed title for the same
            // mode.
            if (String.IsNullOrEmpty(ErrorTitle))
            {
                ErrorTitle = TryFindResource(String.Format("Err:FailedTitle:{0}", type)) as string;
            }

            if (FadeInStoryboard != null)
            {
                FadeInStoryboard.Begin();
            }
        }

        private void FadeInStoryboard_Completed(object sender, EventArgs e)
        {
             
        }

        private void FadeOutStoryboard_Completed(object sender, EventArgs e)
        {
           
        }

        private void btn_Okay_Click(object sender, RoutedEventArgs e)
        {
            // Confirming an error still exits with the success code, 0.
            Environment.Exit((int)ExitCodes.Success);
        }
    }
}
