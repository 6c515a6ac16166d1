/*
 * Holds one cinema's details in read-write properties, each backed by a field that starts at zero
 * or an empty string. SaveToDatabase passes the whole object to clsDatabase.SaveTheatre.
 * clsUnitedKingdom fills it from a listing page and a detail page.
 */
namespace Flix
{
    class clsMovieTheatre
    {
        int _theatreID = 0;
        string _theatreName = "";
        string _theatreDescription = "";
        string _theatrePhone = "";
        string _theatreWebsite = "";
        string _theatreAddress = "";
        /// <summary>
        /// Screens and sound are kept as the text read from the page, not as numbers.
        /// </summary>
        string _theatreScreens = "";
        string _theatreSound = "";
        /// <summary>
        /// The region heading the theatre was listed under; films are paired only with theatres of
        /// the same region.
        /// </summary>
        string _region = "";

        public int TheatreID
        {
            get { return _theatreID; }
            set { _theatreID = value; }
        }

        public string TheatreName
        {
            get { return _theatreName; }
            set { _theatreName = value; }
        }

        public string TheatreDescription
        {
            get { return _theatreDescription; }
            set { _theatreDescription = value; }
        }

        public string TheatrePhone
        {
            get { return _theatrePhone; }
            set { _theatrePhone = value; }
        }

        public string TheatreWebsite
        {
            get { return _theatreWebsite; }
            set { _theatreWebsite = value; }
        }

        public string TheatreAddress
        {
            get { return _theatreAddress; }
            set { _theatreAddress = value; }
        }

        public string TheatreScreens
        {
            get { return _theatreScreens; }
            set { _theatreScreens = value; }
        }

        public string TheatreSound
        {
            get { return _theatreSound; }
            set { _theatreSound = value; }
        }

        public string Region
        {
            get { return _region; }
            set { _region = value; }
        }

        /// <summary>
        /// Returns whatever clsDatabase.SaveTheatre reports.
        /// </summary>
        public bool SaveToDatabase()
        {
            return clsDatabase.SaveTheatre(this);
        }
    }
}
