using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Controls.Maps;
using System.Device.Location;
using AgiliTrain.PhoneyTools;

namespace QuanoVia
{
    public partial class MapPage : PhoneApplicationPage
    {
        /// <summary>
        /// Location sensor.
        /// </summary>
        private GeoCoordinateWatcher gps;

        /// <summary>
        /// Has the user allowed the use of the location?
        /// </summary>
        private bool gpsOk;

        public MapPage()
        {
            InitializeComponent();

            // The key comes from App.BingMapsCredentials; the map needs it before it can load Bing
            // content.
            this.OverviewMap.CredentialsProvider = new ApplicationIdCredentialsProvider(App.BingMapsCredentials);
        }

        private void ShowAndMoveToGpsPushpin(GeoCoordinate here)
        {
            this.PushpinGps.Location = here;
            this.PushpinGps.Visibility = Visibility.Visible;
            this.OverviewMap.Center = here;
            this.OverviewMap.ZoomLevel = 14.0;
        }

        /// <summary>
        /// Asks for consent once per page instance; gpsOk is never reset, so a refusal means the
        /// question is asked again on the next tap.
        /// </summary>
        private void DoShowGps(object sender, EventArgs e)
        {
            // First ask user for permission.
            if (!gpsOk)
            {
                MessageBoxResult result = MessageBox.Show("Do you allow the use of your current location? It will only be used to show where you are on the map. Information about your location will not be used for any other purpose, or transmitted over the internet.", "Use GPS receiver?", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    gpsOk = true;
                }
            }

            if (gpsOk)
            {
                if (gps == null)
                {
                    // The watcher is created once and reused, so later taps only restart it and
                    // never add a second PositionChanged handler.
                    gps = new GeoCoordinateWatcher(GeoPositionAccuracy.Default);

                    // try to minimize questioning the GPS bearings.. no need for real runtime precision
                    gps.MovementThreshold = 100.0d; // meters

                    // The first fix moves the pushpin and then stops the watcher, so each tap
                    // yields at most one update and the map does not keep jumping.
                    gps.PositionChanged += (watcher, fix) =>
                    {
                        ShowAndMoveToGpsPushpin(fix.Position.Location);

                        // stop listening for updates once we have a reading
                        gps.Stop();
                    };
                }

                // keep this operation async!
                gps.Start();

                // Start() returns at once, so Permission and Status are read right after it; a fix
                // that has not arrived yet is left to the handler above.
                if (gps.Permission != GeoPositionPermission.Granted)
                {
                    FadingMessage.Show("Make sure Location Services in phone settings have been turned on.", 2000);

                    // no fix can come, so the watcher is stopped at once
                    gps.Stop();
                }
                else
                {
                    if (gps.Status != GeoPositionStatus.Ready)
                    {
                        FadingMessage.Show("Still trying to determine your location.", 2000);
                    }
                    else
                    {
                        // Status is already Ready, so the current position is shown straight away
                        // instead of waiting for a change of at least 100 metres.
                        ShowAndMoveToGpsPushpin(gps.Position.Location);

                        // this is the reading, so stop listening as the handler above does
                        gps.Stop();
                    }
                }
           }
        }

        private void DoShowVenue(object sender, EventArgs e)
        {
            // Only the centre changes; the zoom set by a GPS fix stays as it was.
            this.OverviewMap.Center = this.PushpinVenue.Location;
        }
    }
}
