/*
 * Holds the user's settings (country, postcode, poster flag, last update time and version) and
 * drives a listings refresh. GetConfig loads each setting from clsDatabase, and WriteConfig passes
 * the whole object back to clsDatabase. DoUpdate picks a per-country class by the stored country
 * name, hands it the main form and this object, then asks it to fetch theatres for the stored
 * postcode. The handler reports a numeric status, which DoUpdate turns into a message and a
 * success flag, so Country and PostCode must be filled before DoUpdate runs.
 */
using System;

namespace Flix
{
    public class clsCore
    {
        #region "Variables"

        private string _country;
        private string _postCode;
        private bool _posters;
        private DateTime _lastUpdate;
        private string _version;

        internal string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        internal string PostCode
        {
            get { return _postCode; }
            set { _postCode = value; }
        }

        internal bool Posters
        {
            get { return _posters; }
            set { _posters = value; }
        }

        internal DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }

        internal string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        #endregion

        #region "Methods"


        private void GetPostCode()
        {
            this.PostCode = clsDatabase.GetPostCode();
        }

        private void GetCountry()
        {
            this.Country = clsDatabase.GetCountry();
        }

        private void GetPosters()
        {
            this.Posters = clsDatabase.GetPosters();
        }

        private void GetLastUpdate()
        {
            this.LastUpdate = clsDatabase.GetLastUpdate();
        }

        private void GetVersion()
        {
            this.Version = clsDatabase.GetVersion();
        }


        /// <summary>
        /// Loads every setting through its private getter. Each getter writes only its own field
        /// and reads nothing else here, so the order of the calls does not matter.
        /// </summary>
        internal void GetConfig()
        {
            GetCountry();
            GetPostCode();
            GetPosters();
            GetLastUpdate();
            GetVersion();
        }

        internal string LastUpdateToString()
        {
            // A last-update value in the year 1753 is treated as no update ever having happened,
            // so "Never" is shown instead of a date. Any other value is shown in the current
            // culture's short date format.
            if (this.LastUpdate.Year == 1753)
            {
                return "Never";
            }
            else
            {
                return this.LastUpdate.ToShortDateString();
            }
        }

        internal void WriteConfig()
        {
            // Passes this whole object, so every property should be set, for example by GetConfig,
            // before saving.
            clsDatabase.WriteConfig(this);
        }

        #endregion

        #region "Process"

        /// <summary>
        /// Returns true with "Request OK" when the chosen handler reports 200, and otherwise false
        /// with a message in RequestStatus. A country name that matches no case runs no handler and
        /// still returns true with "Request OK".
        /// </summary>
        internal bool DoUpdate(out string RequestStatus, frmMain MainFormRef)
        {
            int returnvalue = 0;

            // The country name must match one of these strings exactly, including case and the
            // ampersand, or no case is taken.
            switch (this._country)
            {
                case "United Kingdom":
                    // The handler receives the form and this configuration before GetTheatres is
                    // called, so both are available to it while it loads theatres.
                    clsUnitedKingdom.SetMainForm(MainFormRef, this);
                    clsUnitedKingdom.GetTheatres(this._postCode, out returnvalue);

                    // Status 99 means no theatres were found. Any other code except 200 becomes a
                    // generic message; for example, 404 gives "Request returned status code 404".
                    if (returnvalue == 99) //no theaters found
                    {
                        RequestStatus = "No cinemas found!";
                        return false;
                    }
                    else if(returnvalue != 200)
                    {
                        RequestStatus = "Request returned status code " + returnvalue.ToString();
                        return false;
                    }
                    break;

                case "United States & Canada":
                    clsUnitedStates.SetMainForm(MainFormRef, this);
                    clsUnitedStates.GetTheatres(this._postCode, out returnvalue);

                    if (returnvalue == 99) //no theaters found
                    {
                        RequestStatus = "No movie theaters found!";
                        return false;
                    }
                    else if(returnvalue != 200)
                    {
                        RequestStatus = "Request returned status code " + returnvalue.ToString();
                        return false;
                    }
                    break;

                case "France":
                    clsFrance.SetMainForm(MainFormRef, this);
                    clsFrance.GetTheatres(this._postCode, out returnvalue);

                    if (returnvalue == 99) //no theaters found
                    {
                        RequestStatus = "No movie theaters found!";
                        return false;
                    }
                    else if(returnvalue != 200)
                    {
                        RequestStatus = "Request returned status code " + returnvalue.ToString();
                        return false;
                    }
                    break;

                case "Deutschland":
                    clsGermany.SetMainForm(MainFormRef, this);
                    clsGermany.GetTheatres(this._postCode, out returnvalue);

                    if (returnvalue == 99) //no theaters found
                    {
                        RequestStatus = "No movie theaters found!";
                        return false;
                    }
                    else if(returnvalue != 200)
                    {
                        RequestStatus = "Request returned status code " + returnvalue.ToString();
                        return false;
                    }
                    break;
            }

            RequestStatus = "Request OK";
            return true;
        }

        #endregion
    }
}
