using System;
using Microsoft.WindowsCE.Forms;
using System.Xml;

namespace Flix
{
    /// <summary>
    /// Turns a latitude and longitude into the nearest postal code.
    /// </summary>
    class clsGeoCoder
    {
        public string GetLocation(string lat, string lng)
        {
            return DoLookup(lat, lng);
        }

        /// <summary>
        /// Returns "" when no postalcode element is found. On failure it returns "ER_" plus the
        /// exception's message, so callers must check for that prefix.
        /// </summary>
        private string DoLookup(string lat, string lng)
        {
            try
            {
                string xml = "http://ws.geonames.org/findNearbyPostalCodes?lat=" + lat + "&lng=" + lng + "&maxRows=1&style=SHORT";
                clsSupport.LogError(null, "URL: " + xml);
                // Closing the reader closes its network stream on every path.
                using (XmlTextReader xtr = new XmlTextReader(xml))
                {
                    xtr.XmlResolver = null;
                    xtr.WhitespaceHandling = WhitespaceHandling.Significant;
                    while (xtr.Read())
                    {
                        clsSupport.LogError(null, xtr.Name + " - " + xtr.Value);
                        // Only the first postal code is read, since maxRows=1.
                        if (xtr.Name == "postalcode")
                            return (xtr.ReadString());
                    }
                    return "";
                }
            }
            catch (Exception exc)
            {
                clsSupport.LogError(exc, "Geocoding");
                return "ER_" + exc.Message;
            }
        }
    }
}
