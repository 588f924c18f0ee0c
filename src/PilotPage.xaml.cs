using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;

namespace QuanoVia
{
    public partial class PilotPage : PhoneApplicationPage
    {
        public PilotPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // By using an expression like this! the app is bound early and real
            // UI style will be used from the start.
            int pilotNumber = int.Parse(NavigationContext.QueryString["nr"]);
            // An unknown pilot number leaves DataContext null; a duplicate number throws from
            // SingleOrDefault.
            DataContext =
                (from p in App.ViewModel.Pilots
                 where p.Number == pilotNumber
                 select p).SingleOrDefault();
        }

        /// <summary>
        /// Convenient shorthand to the data context (which we know must be a
        /// pilot view model).
        /// </summary>
        private PilotViewModel Showing
        {
            get
            {
                // Throws InvalidOperationException when the page was opened with a number that
                // matches no pilot.
                if (this.DataContext as PilotViewModel == null)
                {
                    throw new InvalidOperationException();
                }
                return this.DataContext as PilotViewModel;
            }
        }
    }
}
