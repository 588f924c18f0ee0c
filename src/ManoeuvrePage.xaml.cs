using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Navigation;
using Microsoft.Phone.Tasks;
using AgiliTrain.PhoneyTools;
using AgiliTrain.PhoneyTools.Net;

namespace QuanoVia
{
    public partial class ManoeuvrePage : PhoneApplicationPage
    {
        /// <summary>
        /// Know whether to download movie or display web page. To be safe, we
        /// don't do a movie download if we are not sure there is a network
        /// connection available.
        /// </summary>
        private bool networkAtAll = true;

        /// <summary>
        /// Is network connection broadband type or not?
        /// </summary>
        private bool networkBroadband = false;


        public ManoeuvrePage()
        {
            InitializeComponent();

            // The network type arrives in a callback, so until it runs the fields keep their
            // defaults: network assumed present, not broadband.
            PhoneNetworking.GetNetworkTypeAsync((PhoneNetworking.NetworkType network) =>
            {
                // NONE and UNKNOWN both count as offline, so an unknown state blocks every
                // download.
                networkAtAll = (network != PhoneNetworking.NetworkType.NONE && network != PhoneNetworking.NetworkType.UNKNOWN);
                // Only wifi and mobile broadband count as fast; any other connected type makes a
                // large download ask for confirmation.
                networkBroadband = network == PhoneNetworking.NetworkType.WIFI || network == PhoneNetworking.NetworkType.MOBILE_BROADBAND;
            }, true);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // By using an expression like this! the app is bound early and real
            // UI style will be used from the start.
            int manoeuvreNumber = int.Parse(NavigationContext.QueryString["nr"]);
            // SingleOrDefault gives null for an unknown number and throws if two manoeuvres share
            // one; with null, Showing throws on the next lines.
            DataContext =
                (from m in App.ViewModel.Manoeuvres
                 where m.Number == manoeuvreNumber
                 select m).SingleOrDefault();

            (this.ApplicationBar.Buttons[0] as ApplicationBarIconButton).IsEnabled = Showing.HasMovie;
            (this.ApplicationBar.Buttons[1] as ApplicationBarIconButton).IsEnabled = Showing.HasImage;
            (this.ApplicationBar.Buttons[2] as ApplicationBarIconButton).IsEnabled = Showing.HasDescription;
        }

        /// <summary>
        /// Convenient shorthand to the data context (which we know must be a
        /// manoeuvre view model).
        /// </summary>
        private ManoeuvreViewModel Showing
        {
            get
            {
                // A missing or wrong-typed DataContext fails here with InvalidOperationException,
                // so callers never have to check for null.
                if (this.DataContext as ManoeuvreViewModel == null)
                {
                    throw new InvalidOperationException();
                }
                return this.DataContext as ManoeuvreViewModel;
            }
        }

        /// <summary>
        /// Determine whether this manoeuvre can be shown. Reasons for not
        /// being shown are:
        /// 
        /// - Trial mode
        /// 
        /// We need to buy the app for the More.. things to work.
        /// </summary>
        /// <returns>true to allow this manoeuvre, false not to</returns>
        private bool AllowedInTrialMode()
        {
            // Manoeuvres with a KFactor of 2.0 or more are kept back in trial mode; easier ones
            // stay free.
            if (App.IsTrial && Showing.KFactor >= 2.0)
            {
                AboutPage.AskUserToBuyThisApp("The more difficult manoeuvres are");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determine whether fetching the web data is too costly to fetch
        /// automaticlly.
        /// </summary>
        /// <param name="broadbandNeeded">true if this fetch really requires a
        /// high-speed or wifi connection (for many MB download), false if it's
        /// a smaller thing</param>
        /// <returns>true to allow fetching, false to prevent fetching while
        /// cellular</returns>
        private bool AllowDownload(bool broadbandNeeded = false)
        {
            // Starts at false, so having no network at all always refuses the download.
            bool yes = false;
            if (networkAtAll)
            {
                // A small fetch is allowed on any connection; a large one needs broadband unless
                // the user agrees below.
                yes = !broadbandNeeded || networkBroadband;
                if (!yes)
                {
                    // or just now fetch this, since we know a hi-speed
                    // connection is required. ask permission to proceed
                    // on cell.
                    MessageBoxResult result = MessageBox.Show("Are you sure you want to download this relatively large movie over your cellular data connection?", "Large download", MessageBoxButton.OKCancel);
                    if (result == MessageBoxResult.OK)
                    {
                        yes = true;
                    }
                }
            }
            else
            {
                FadingMessage.Show("No network connection.\nPlease check phone\nsettings and reception.", 2000);
            }
            return yes;
        }

        private void ExternalMovie_Click(object sender, EventArgs e)
        {
            if (!Showing.HasMovie)
            {
                FadingMessage.Show("Sorry, no movie available.", 2000);
            }
            else
            {
                // The trial check comes before the network check, so a trial user is never asked
                // about cellular data for content they can't open.
                if (AllowedInTrialMode())
                {
                    // Movies count as large downloads, so on a slow connection the user is asked
                    // first.
                    if (AllowDownload(true))
                    {
                        new MediaPlayerLauncher
                        {
                            Media = Showing.Movie,
                            Controls = MediaPlaybackControls.All
                        }.Show();
                    }
                }
            }
        }

        private void ExternalImage_Click(object sender, EventArgs e)
        {
            OpenLinkInWebbrowser(Showing.HasImage, Showing.Image);
        }

        private void ExternalDescription_Click(object sender, EventArgs e)
        {
            OpenLinkInWebbrowser(Showing.HasDescription, Showing.Description);
        }

        private void OpenLinkInWebbrowser(bool exist, Uri data)
        {
            if (!exist)
            {
                FadingMessage.Show("Sorry, that data is not available.", 2000);
            }
            else
            {
                if (AllowedInTrialMode())
                {
                    if (AllowDownload(false))
                    {
                        new WebBrowserTask
                        {
                            // The absolute URI is handed to the browser as a string; a null Uri
                            // here would throw.
                            URL = data.AbsoluteUri
                        }.Show();
                    }
                }
            }
        }
    }
}
