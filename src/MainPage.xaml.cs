/*
 * Runs the app's main panorama page. It binds to the shared view model and opens the manoeuvre,
 * pilot, map and about pages. A three-character entry in the pilot search box jumps straight to
 * that pilot's page. When the page is left, a visit counter, a review flag, the panorama position
 * and the search text are written to persistent storage. They are read back when the page is
 * entered, and each read adds one to the counter. On load, the data is loaded if it is not yet,
 * and the user is asked to rate the app when the counter is a multiple of sixteen and no review is
 * recorded.
 */
using Microsoft.Phone.Controls;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using AgiliTrain.PhoneyTools;
using System.Windows.Resources;
using System.Windows.Media.Imaging;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Device.Location;
using Microsoft.Phone.Controls.Maps;


namespace QuanoVia
{
    public partial class MainPage : PhoneApplicationPage, IStoreData
    {
        /// <summary>
        /// Storage keys shared by BackupTo and RestoreFrom; renaming one makes the next restore
        /// fall back to its default, because the old saved value is no longer found.
        /// </summary>
        private const string PAGESTATE_NAG_TIMER = "NagTimer";
        private const string PAGESTATE_WROTE_REVIEW = "WroteReview";
        private const string PAGESTATE_SHOWING = "PanoramaIndex";
        private const string PAGESTATE_PILOT_QUERY = "PilotSearchQuery";

        /// <summary>
        /// Grows by one on every restore and goes back to 0 after a rating prompt, so it counts
        /// page entries since the last prompt.
        /// </summary>
        private int nagTimer;
        /// <summary>
        /// Becomes true when the rating prompt returns true, which stops all further prompts.
        /// </summary>
        private bool reviewed;

        // Constructor
        public MainPage()
        {
            InitializeComponent();

            MainMap.CredentialsProvider = new ApplicationIdCredentialsProvider(App.BingMapsCredentials);

            // Only the light theme swaps the panorama background; otherwise the background set in
            // markup stays.
            if (SystemResources.PhoneTheme.IsLightTheme)
            {
                var uri = new Uri("PanoramaBackgroundLight.jpg", UriKind.Relative);
                HeliPanorama.Background = new ImageBrush()
                {
                    ImageSource = new BitmapImage(uri)
                };
            }

            // Set the data context of the page to the view model
            this.DataContext = App.ViewModel;
            this.Loaded += new RoutedEventHandler(MainPage_Loaded);

            // Selecting the whole text on focus lets the next three characters typed replace the
            // old query instead of being appended to it.
            PilotSearch.GotFocus += (sender, e) => PilotSearch.SelectAll();
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (!App.ViewModel.IsDataLoaded)
            {
                // Deferred through the dispatcher so the load runs after this Loaded handler has
                // returned rather than inside it.
                Dispatcher.BeginInvoke(() =>
                    App.ViewModel.LoadData());
            }

            // A numbers-and-punctuation keyboard without autocorrect suits the entries the search
            // handler accepts, such as three digits or a code containing '#'.
            var inputPanel = new InputPanelRequirements
            {
                KeyboardType = InputPanelKeyboard.NumbersAndPunctuation,
                AutoCorrect = false,
                SpecialKeys = InputPanelSpecialKeys.None
            };

            PilotSearch.InputScope = InputPanelProvider.GetInputScope(inputPanel);

            // Example: a saved counter of 15 is restored as 16, and 16 % 16 == 0, so the user is
            // prompted and the counter resets to 0. It is then restored as 1, so sixteen more
            // entries pass before the next prompt.
            if (nagTimer % 16 == 0 && !reviewed)
            {
                // Every now and then if we haven't reviewed yet, we'll ask the user to do so (to boost our ratings)
                reviewed = AboutPage.AskUserToRateThisApp();
                nagTimer = 0;
            }
        }

        public void BackupTo(IDataStorage storage)
        {
            storage.Backup(PAGESTATE_NAG_TIMER, this.nagTimer);
            storage.Backup(PAGESTATE_WROTE_REVIEW, this.reviewed);
            storage.Backup(PAGESTATE_SHOWING, this.HeliPanorama.SelectedIndex);
            storage.Backup(PAGESTATE_PILOT_QUERY, this.PilotSearch.Text);
        }

        public void RestoreFrom(IDataStorage storage)
        {
            // The + 1 on restore is what advances the rating-prompt counter once per navigation to
            // this page.
            this.nagTimer = storage.Restore(PAGESTATE_NAG_TIMER, 0) + 1;
            this.reviewed = storage.Restore(PAGESTATE_WROTE_REVIEW, false);

            try
            {
                // A saved index outside the current item range throws, and the catch below leaves
                // the default panorama item unchanged.
                this.HeliPanorama.DefaultItem = this.HeliPanorama.Items[storage.Restore(PAGESTATE_SHOWING, 0)];
            }
            catch (Exception)
            {
                // Eat it; just leave the DefaultItem as it is.
            }

            this.PilotSearch.Text = storage.Restore(PAGESTATE_PILOT_QUERY, string.Empty);
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Saving on the way out is what lets OnNavigatedTo restore the panorama position and
            // the search text later.
            BackupTo(new PersistentDataStorage());
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            RestoreFrom(new PersistentDataStorage());
        }

        private void ManoeuvreSelected(object sender, SelectionChangedEventArgs e)
        {
            var ms = ManoeuvresListBox;
            var man = ms.SelectedItem as ManoeuvreViewModel;
            // Clearing the selection lets the same item be tapped again. It also fires
            // SelectionChanged once more with a null item, which ShowManoeuvrePageFor ignores.
            ms.SelectedItem = null;
            ShowManoeuvrePageFor(man);
        }

        private void PilotSelected(object sender, SelectionChangedEventArgs e)
        {
            var ls = PilotsListBox;
            var pvm = ls.SelectedItem as PilotViewModel;
            // Same clear-then-navigate pattern as ManoeuvreSelected; the second, null selection is
            // dropped by ShowPilotPageFor.
            ls.SelectedItem = null;
            ShowPilotPageFor(pvm);
        }

        private void PilotSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            var intext = this.PilotSearch.Text;

            // Don't allow fewer than three digits; and no more than three either.

            if (string.IsNullOrEmpty(intext) || intext.Length != 3)
            {
                // Any length other than 3 is ignored. This also covers the TextChanged that fires
                // when the box is cleared below, so clearing does not start a second search.
                return;
            }

            // The box is cleared and focus is moved off it before the lookup, so the next search
            // starts from an empty box whatever the lookup finds.
            this.PilotSearch.Text = string.Empty;
            this.PilotsListBox.Focus();

            int nr;

            if (int.TryParse(intext, NumberStyles.Number, CultureInfo.InvariantCulture, out nr))
            {
                // Three digits!
                var p = App.ViewModel.Pilots.SingleOrDefault(n => n.Number == nr);

                if (p != null)
                {
                    ShowPilotPageFor(p);
                }
                return;
            }

            // Reached only when the three characters do not parse as a number; of these, only the
            // exact text "42#" while in trial mode has any effect.
            if (intext == "42#" && App.IsTrial)
            {
                FadingMessage.Show("Life, the universe and everything...", 2000);
                App.DisableTrial();
            }
        }

        void ShowManoeuvrePageFor(ManoeuvreViewModel m)
        {
            if (m != null)
            {
                this.NavigationService.Navigate(new Uri("/ManoeuvrePage.xaml?nr=" + m.Number, UriKind.Relative));
            }
        }

        void ShowPilotPageFor(PilotViewModel p)
        {
            if (p == null)
            {
                return;
            }

            // Pilots numbered 300 to 399 get the level "Master", so trial users are offered a
            // purchase instead of the page for those pilots.
            if (App.IsTrial && !string.IsNullOrEmpty(p.Level) && p.Level.ToLowerInvariant() == "master")
            {
                AboutPage.AskUserToBuyThisApp("Information for Master level pilots is");
                return;
            }

            // The pilot number travels to the pilot page as the "nr" query parameter; manoeuvres
            // use the same parameter name.
            this.NavigationService.Navigate(new Uri("/PilotPage.xaml?nr=" + p.Number, UriKind.Relative));
        }

        private void ShowMapPage(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/MapPage.xaml", UriKind.Relative));
        }

        private void ShowAboutPage(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/AboutPage.xaml", UriKind.Relative));
        }
    }
}
