/*
 * Loads manoeuvres and pilots from two XML data files into observable collections, which pages
 * bind to and search by number. LoadData turns each matching element into a view model, appends
 * it, and then sets IsDataLoaded. The collections are not cleared, so a second call appends
 * another copy of every item.
 */
using AgiliTrain.PhoneyTools;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace QuanoVia
{
    public class MainViewModel : ObservableObject
	{
        /// <summary>
        /// The manoeuvres.
        /// </summary>
        public ObservableCollection<ManoeuvreViewModel> Manoeuvres { get; private set; } 
        
        public ObservableCollection<PilotViewModel> Pilots { get; private set; } 

		public MainViewModel()
		{
			this.Manoeuvres = new ObservableCollection<ManoeuvreViewModel>();

            this.Pilots = new ObservableCollection<PilotViewModel>();
        }

        public bool IsDataLoaded
        {
            get;
            private set;
        }

		/// <summary>
		/// Loads the manoeuvres and pilots from the XML data files.
		/// </summary>
		public void LoadData()
		{
            {
                XElement xmlManoeuvres = XElement.Load("Data/Manoeuvres.xml");
                // Descendants matches elements at any depth, not only direct children of the root.
                foreach (XElement m in xmlManoeuvres.Descendants("manoeuvre"))
                {
                    var mvm = new ManoeuvreViewModel();
                    mvm.Parse(m);
                    this.Manoeuvres.Add(mvm);
                }
            }

            {
                XElement xmlPilots = XElement.Load("Data/Pilots.xml");
                foreach (XElement p in xmlPilots.Descendants("pilot"))
                {
                    var pvm = new PilotViewModel();
                    pvm.Parse(p);
                    this.Pilots.Add(pvm);
                }
            }

            // This is reached only after both files load and parse. If Load or Parse throws, the
            // flag stays false.
            this.IsDataLoaded = true;
		}
	}
}
