/*
 * Turns the device's position into a location code for the config form. StartGPS loads a table of
 * outcodes with lat and lng columns from postcodes.xml beside the app, then hooks the Gps events
 * and opens the receiver. If the table fails to load, the error is reported and the receiver is
 * never opened. Each position fix is stored and handed to the form's thread with Invoke, where
 * UpdateData sends valid coordinates to the geocoder overload of FindPostcode. The other overload
 * searches the local table instead. Both report through the form saved by StartGPS, so that call
 * must come first.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Microsoft.WindowsMobile.Samples.Location;

namespace Flix
{
    internal class clsGPS
    {
        #region PrivateMembers
        private GpsDeviceState device = null;
        private GpsPosition position = null;
        private Gps gps = new Gps();
        private DataTable tblLocations = new DataTable();
        private EventHandler updateDataHandler;
        private frmConfig ConfigFormInstance;
        /// <summary>
        /// Guards UpdateData against re-entry: a fix that arrives while a lookup is still running
        /// is dropped, not queued.
        /// </summary>
        private bool LookupInProgress = false;
        
        
        #endregion
        internal void StartGPS(frmConfig ConfigForm)
        {
            ConfigFormInstance = ConfigForm;

            ConfigForm.Progress(clsLanguage.GetMessage("LOADLOCS"));
            try
            {
                tblLocations.TableName = "locations";
                // The schema is read before the data so that the rows get the column names and
                // types it declares.
                tblLocations.ReadXmlSchema(clsSupport.GetAppPath() + "\\postcodes.xsd");
                tblLocations.ReadXml(clsSupport.GetAppPath() + "\\postcodes.xml");
            }
            catch (Exception e)
            {
                ConfigForm.Progress("Error loading Location File:" + e.Message);
                clsSupport.LogError(e, "Loading Location XML");
                return;
            }
            ConfigForm.Progress(clsLanguage.GetMessage("OPENGPS"));
            updateDataHandler = new EventHandler(UpdateData);

            gps.DeviceStateChanged += new DeviceStateChangedEventHandler(gps_DeviceStateChanged);
            gps.LocationChanged += new LocationChangedEventHandler(gps_LocationChanged);
            gps.Open();
        }

        /// <summary>
        /// Only the latest position is kept. Control.Invoke runs UpdateData on the form's thread
        /// and waits for it to finish.
        /// </summary>
        void gps_LocationChanged(object sender, LocationChangedEventArgs args)
        {
            position = args.Position;

            // Show the Position data on our form
            ConfigFormInstance.Invoke(updateDataHandler);
        }
        void gps_DeviceStateChanged(object sender, DeviceStateChangedEventArgs args)
        {
            device = args.DeviceState;
        }

        private void UpdateData(object sender, EventArgs args)
        {
            if (LookupInProgress) return;
            // A fix that lacks either coordinate is ignored, which leaves the last location shown
            // in place.
            if (position.LongitudeValid && position.LatitudeValid)
            {
                LookupInProgress = true;
                FindPostcode(position.Latitude, position.Longitude, true);
                LookupInProgress = false;
            }
        }
        internal void CloseGPS()
        {
            // Does nothing when the receiver is not open, for example after StartGPS failed to
            // load the table.
            if (gps == null) return;
            if (gps.Opened)
            {
                gps.Close();
            }
        }
        internal void FindPostcode(double Lat, double Lon)
        {
            // Searches a box 0.1 degrees either side of the point: at Lat 51.5, Lon -0.1 it spans
            // 51.4 to 51.6 and -0.2 to 0.0.
            double span = 0.1;
            
            ConfigFormInstance.Progress(clsLanguage.GetMessage("FINDPOSTCODE"));
            
            double LatLeft = Lat - span;
            double LatRight = Lat + span;
            double LonLeft = Lon - span;
            double LonRight = Lon + span;

            string Loc = CheckTable(LatLeft, LatRight, LonLeft, LonRight);

            ConfigFormInstance.Progress("");
            // The result goes to the form unchanged, so an empty string (no match) or 999 (a
            // failed read) is also set as the location.
            ConfigFormInstance.SetLocation(Loc);
        

        }
        internal void FindPostcode(double Lat, double Lon, bool UseGeoCoder)
        {
            ConfigFormInstance.Progress("Looking up " + Lat.ToString() + " | " + Lon.ToString());
            clsGeoCoder g = new clsGeoCoder();
            // The request takes a decimal point whatever the device's locale.
            string Location = g.GetLocation(Lat.ToString(System.Globalization.CultureInfo.InvariantCulture), Lon.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // A result starting with "ER_" marks an error; it is shown without that prefix, and the
            // postcode is left as it was.
            if (Location.StartsWith("ER_"))
            {
                ConfigFormInstance.Progress("Error: " + Location.Replace("ER_", ""));
                return;
            }
            ConfigFormInstance.Progress("");
            ConfigFormInstance.SetLocation(Location);
        }
        /// <summary>
        /// Returns the outcode of the first row, in table order, whose point lies inside the
        /// inclusive box, not the nearest one. It returns "" when no row matches and "999" if any
        /// row cannot be read or converted.
        /// </summary>
        private string CheckTable(double LatLeft, double LatRight, double LonLeft, double LonRight)
        {
            // Writes a trace line to the error log with no exception attached.
            clsSupport.LogError(null, "Looking for GPS Location match: " + LatLeft.ToString() + " - " + LatRight.ToString() + " : " + LonLeft.ToString() + " - " + LonRight.ToString());
            try
            {
                foreach (DataRow row in tblLocations.Rows)
                {
                    double lat = Convert.ToDouble(row["lat"]);
                    double lng = Convert.ToDouble(row["lng"]);
                    string outcode = row["outcode"].ToString();
                    if (lat >= LatLeft && lat <= LatRight && lng >= LonLeft && lng <= LonRight)
                    {
                        return outcode;
                    }
                }
                return "";
            }
            catch (Exception e)
            {
                clsSupport.LogError(e, "Looking for location match");
                return "999";
            }
        }
    }
}
