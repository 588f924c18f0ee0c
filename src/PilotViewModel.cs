/*
 * Holds one pilot, filled from an XML element by Parse and shown through bindable properties.
 * Setters raise notifications for their own property and for the computed ones built from the same
 * field: FullName from the two name parts, and HasImage and HasSponsors from their fields. The
 * pilot's level is not stored; it is computed from the number. Parse joins every sponsor element
 * into one comma-separated string, and the setters and computed properties read only that string
 * afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using AgiliTrain.PhoneyTools;


namespace QuanoVia
{
    // 'My' base class isn't all that interesting, it supports data updates and
    // view update requests (by way of INotifyPropertyChanged).

    public class PilotViewModel : XElementBasedViewItem
    {
        // We expose this data via properties.

        private int number;
        private string firstName;
        private string lastName;
        private string country;
        /// <summary>
        /// Parsed with ParseInt, so a missing or empty "age" element gives 0, and non-numeric text
        /// throws.
        /// </summary>
        private int age;
        private Uri image;
        private string helicopter;
        private string motor;
        private string radio;
        private string sponsors;

        /// <summary>
        /// Missing elements give null text, 0 for numbers and a null image. Non-numeric "number" or
        /// "age" text, or a relative "image" link, throws partway through, leaving the later fields
        /// as they were.
        /// </summary>
        public override void Parse(XElement data)
        {
            number = ParseInt(data, "number");
            firstName = ParseString(data, "firstName");
            lastName = ParseString(data, "lastName");
            country = ParseString(data, "country");
            age = ParseInt(data, "age");
            image = ParseUri(data, "image");
            helicopter = ParseString(data, "helicopter");
            motor = ParseString(data, "motor");
            radio = ParseString(data, "radio");

            var sponsorList = new StringBuilder();
            string prefix = string.Empty;

            // Descendants finds "sponsor" elements at any depth under the pilot element, not only
            // its direct children, and keeps document order.
            foreach(var sp in data.Descendants("sponsor"))
            {
                sponsorList.Append(prefix);
                sponsorList.Append(sp.Value);
                // Example: sponsors "A", "B" and "C" give "A, " then "B, " then "C", so the result
                // is "A, B, C" with no separator at the front or the end.
                prefix = ", "; // Separators come before except for the first!
            }

            // With no sponsor elements the text is the empty string, not null, so HasSponsors is
            // false.
            sponsors = sponsorList.ToString();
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
                // Level is computed from the number, so a new number can change the level views
                // show.
                RaisePropertyChanged("Level");
            }
        }
        
        public string Level
        {
            get
            {
                // The number range decides the level. Example: 245 gives "Expert" and 312 gives
                // "Master"; the ranges are half-open, so 300 is "Master" and 400 is not.
                if(number >= 200 && number < 300)
                {
                    return "Expert";
                }

                if(number >= 300 && number < 400)
                {
                    return "Master";
                }
                // Numbers outside 200 to 399, such as 150 or 0, have no level. MainPage guards its
                // level check against this null.
                return null;
            }
        }

        public string FirstName 
        { 
            get
            {
                return firstName;
            }
            set
            {
                firstName = value;
                RaisePropertyChanged("FirstName");
                RaisePropertyChanged("FullName");
            }
        }

        public string LastName 
        { 
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
                RaisePropertyChanged("LastName");
                RaisePropertyChanged("FullName");
            }
        }

        public string FullName
        { 
            get
            {
                // Null name parts join as empty text, so a pilot with neither name yields a single
                // space.
                return firstName + " " + lastName;
            }
        }

        public string Country
        { 
            get
            {
                return country;
            }
            set
            {
                country = value;
                RaisePropertyChanged("Country");
            }
        }

        public int Age
        { 
            get
            {
                return age;
            }
            set
            {
                age = value;
                RaisePropertyChanged("Age");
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
            }
        }

        public bool HasImage
        { 
            get
            {
                return image != null;
            }
        }

        public string Helicopter
        {
            get
            {
                return helicopter;
            }
            set
            {
                helicopter = value;
                RaisePropertyChanged("Helicopter");
            }
        }

        public string Motor
        {
            get
            {
                return motor;
            }
            set
            {
                motor = value;
                RaisePropertyChanged("Motor");
            }
        }

        public string Radio
        {
            get
            {
                return radio;
            }
            set
            {
                radio = value;
                RaisePropertyChanged("Radio");
            }
        }

        public string SponsorText
        {
            get
            {
                return sponsors;
            }
            set
            {
                sponsors = value;
                RaisePropertyChanged("SponsorText");
                // HasSponsors is derived from this text, so both must be refreshed together.
                RaisePropertyChanged("HasSponsors");
            }
        }

        public bool HasSponsors
        {
            get
            {
                // Both null and empty sponsor text count as no sponsors.
                return ! string.IsNullOrEmpty(sponsors);
            }
        }
    }
}
