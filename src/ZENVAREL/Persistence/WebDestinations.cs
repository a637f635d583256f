/*
 * Holds named web addresses as a fixed set of public Uri properties plus custom entries added by
 * name. Lookups check the custom dictionary first, then fall back to reflection over this object's
 * public instance properties of type Uri, matched by exact, case-sensitive name. Destinations
 * yields the custom names first, then every Uri property name, whether or not it has a value. Get
 * wraps Find and throws where Find returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZENVAREL.Persistence
{
    public class WebDestinations : IWebDestinations
    {
        private readonly Dictionary<string,Uri> m_CustomDestinations = new Dictionary<string, Uri>();

        public Uri HomePage { get; set; }
        public Uri BuyNowPage { get; set; }
        public Uri ContactPage { get; set; }
        public Uri SurveyPage { get; set; }
        public Uri RecommendYes { get; set; }
        public Uri RecommendNo { get; set; }
        public Uri VersionHistoryPage { get; set; }

        public Uri DocumentationBasePage { get; set; }
        public Uri DocumentationHomePage { get; set; }

        public Uri RegistrationHelp { get;set;}

        public Uri FacebookPage { get; set; }
        public Uri YouTubePage { get; set; }
        public Uri ForumPage { get; set; }
        public Uri NewsletterSubscriptionPage { get; set; }
        public IEnumerable<string> Destinations
        {
            get
            {
                foreach (string strKey in m_CustomDestinations.Keys)
                { yield return strKey;}

                // GetType() reflects the runtime type, so Uri properties declared by a derived
                // class are listed too.
                foreach (System.Reflection.PropertyInfo prop in GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty))
                {
                    if (prop.PropertyType == typeof(Uri))
                    {
                        yield return prop.Name;
                    }
                }
            }
        }
        public void Add(string strName, Uri uriDestination)
        {
            // Dictionary.Add throws ArgumentException on a duplicate name; a name equal to a
            // property's name is accepted and then shadows that property in Find.
            m_CustomDestinations.Add(strName, uriDestination);
        }

        public Uri Find(string strName)
        {
            Uri ReturnValue;

            if (m_CustomDestinations.TryGetValue(strName, out ReturnValue))
            {
                return ReturnValue;
            }

            System.Reflection.PropertyInfo pi = GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty).FirstOrDefault(x => string.Equals(x.Name, strName, StringComparison.Ordinal) && (x.PropertyType == typeof(Uri)));
            if (pi != null)
            {
                return pi.GetValue(this) as Uri;
            }
            return null;
        }

        /// <summary>
        /// Example: an unset property such as ContactPage makes Find return null, so Get throws
        /// even though "ContactPage" appears in Destinations.
        /// </summary>
        public Uri Get(string strName) => Find(strName) ?? throw new ArgumentOutOfRangeException(nameof(strName), $"Missing {strName}");
    }
}
