/*
 * Holds one manoeuvre, filled from an XML element by Parse and shown through bindable properties.
 * Each setter raises a change notification for its own property and for the computed properties
 * that read the same field, so bound text such as SubTitle, KFactorText and the Has flags
 * refreshes with it. Parse writes the fields directly and raises no notifications. Parse throws if
 * the "k" element is missing or is not one of the accepted K values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using AgiliTrain.PhoneyTools;


namespace QuanoVia
{
    // 'My' base class isn't all that interesting, it supports data updates and
    // view update requests (by way of INotifyPropertyChanged).

    public class ManoeuvreViewModel : XElementBasedViewItem
    {
        // We expose this data via properties.

        private int number;
        /// <summary>
        /// Holds one of the five values ParseKFactor accepts: 1, 1.5, 2, 2.5 or 3.
        /// </summary>
        private double k;
        private string name;
        private string notes;
        private Uri description;
        private Uri movie;
        private Uri image;

        /// <summary>
        /// A missing "number" element gives 0, missing text elements give null, and missing links
        /// give a null Uri. A missing or unlisted "k" throws, and the fields after it are then left
        /// as they were.
        /// </summary>
        public override void Parse(XElement data)
        {
            number = ParseInt(data, "number");
            k = ParseKFactor(data, "k");
            name = ParseString(data, "name");
            notes = ParseString(data, "notes");
            // The XML element "link" feeds the Description property.
            description = ParseUri(data, "link");
            movie = ParseUri(data, "movie");
            image = ParseUri(data, "image");
        }

        public int Number
        { 
            get
            {
                return number;
            }
            set
            {
                number = value;
                RaisePropertyChanged("Number"); // The view might have updated a value yada yada
                // SubTitle includes the number, so views showing it must be told to refresh too.
                RaisePropertyChanged("SubTitle");
            }
        }

        public double KFactor
        { 
            get
            {
                return k;
            }
            set
            {
                k = value;
                RaisePropertyChanged("KFactor");
                RaisePropertyChanged("KFactorText");
                // KFactorText and SubTitle both format k, so one change to KFactor updates three
                // bound values.
                RaisePropertyChanged("SubTitle");
            }
        }

        public string KFactorText
        {
            get
            {
                // Concatenation formats the double with the current culture, e.g. 2.5 becomes
                // "K2.5", or "K2,5" under a culture that uses a decimal comma.
                return "K" + k;
            }
        }

        public string Name 
        { 
            get
            {
                return name;
            }
            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string SubTitle
        {
            get
            {
                // Example: number 12 with k 1.5 gives "Number 12, K = 1.5".
                return string.Format("Number {0}, K = {1}", number, k);
            }
        }

        public string Notes
        { 
            get
            {
                return notes;
            }
            set
            {
                notes = value;
                RaisePropertyChanged("Notes");
            }
        }
        
        public Uri Description
        { 
            get
            {
                return description;
            }
            set
            {
                description = value;
                RaisePropertyChanged("Description");
                RaisePropertyChanged("HasDescription");
                RaisePropertyChanged("HasMetaData");
            }
        }

        public bool HasDescription
        {
            get
            {
                // True when a link was parsed or set; a missing or empty "link" element leaves it
                // false.
                return description != null;
            }
        }

        public Uri Movie
        {
            get
            {
                return movie;
            }
            set
            {
                movie = value;
                RaisePropertyChanged("Movie");
                RaisePropertyChanged("HasMovie");
                RaisePropertyChanged("HasMetaData");
            }
        }

        public bool HasMovie
        {
            get
            {
                return movie != null;
            }
        }

        public Uri Image
        { 
            get
            {
                return image;
            }
            set
            {
                image = value;
                RaisePropertyChanged("Image");
                RaisePropertyChanged("HasImage");
                RaisePropertyChanged("HasMetaData");
            }
        }

        public bool HasImage
        {
            get
            {
                return image != null;
            }
        }

        public string HasMetaData
        {
            get
            {
                return "[Obsolete property]";
            }
        }
    }
}
