/*
 * Shows the user a message that depends on whether the app runs as a trial, and sends them to the
 * phone's marketplace tasks to rate the app, buy it, or search for related apps. Its static
 * helpers let other pages ask for a purchase or a rating. Each helper shows an OK/Cancel message
 * box and, on OK, launches the matching marketplace task.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Navigation;
using AgiliTrain.PhoneyTools;

namespace QuanoVia
{
    public partial class AboutPage : PhoneApplicationPage
    {
        public AboutPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // App.IsTrial is read on every navigation, so the text and the buy button follow the
            // value App set at launch or activation. The buy button is enabled only during a
            // trial.
            TrialMode.Text = App.IsTrial ? "Find this app useful? Please buy it.." : "Thanks for buying this app!";

            (this.ApplicationBar.Buttons[0] as ApplicationBarIconButton).IsEnabled = App.IsTrial;
        }

        private void CrossPlugging_Click(object sender, EventArgs e)
        {
            new MarketplaceSearchTask
            {
                ContentType = MarketplaceContentType.Applications,
                SearchTerms = "obteRo"
            }.Show();
        }

        private void RateThisApp_Click(object sender, EventArgs e)
        {
            LetUserRateThisApp();
        }

        private void BuyThisApp_Click(object sender, EventArgs e)
        {
            LetUserBuyThisApp();
        }

        /// <summary>
        /// Let the user rate this app.
        /// </summary>
        public static void LetUserRateThisApp()
        {
            MarketplaceReviewTask reviewTask = new MarketplaceReviewTask();
            reviewTask.Show();
        }

        /// <summary>
        /// Let the user buy this app.
        /// </summary>
        public static void LetUserBuyThisApp()
        {
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.Show();
        }

        public static void AskUserToBuyThisApp()
        {
            // With the default wording, the prompt reads "This information is not available in
            // trial mode...".
            AskUserToBuyThisApp("This information is");
        }

        public static void AskUserToBuyThisApp(string whatIsNotAvailable)
        {
            MessageBoxResult result = MessageBox.Show(whatIsNotAvailable + " not available in trial mode. Would you like to buy this app now?", "Trial mode", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                LetUserBuyThisApp();
            }
            // This runs whatever the user answers. After OK, it shows once the purchase task has
            // been launched.
            FadingMessage.Show(whatIsNotAvailable + " not available without buying the app.", 2000);
        }

        /// <summary>
        /// Did the user choose to rate this app?
        /// </summary>
        /// <returns>true if wanted to rate the app, false if not</returns>
        public static bool AskUserToRateThisApp()
        {
            MessageBoxResult result = MessageBox.Show("You have used it for a while now. Would mind letting us know what you think? Thanks in advance!", "How do you like this app?", MessageBoxButton.OKCancel);
            // OK gives true and also launches the review task. Cancel returns false without
            // launching anything.
            var rating = result == MessageBoxResult.OK;
            if (rating)
            {
                LetUserRateThisApp();
            }
            return rating;
        }
    }
}
