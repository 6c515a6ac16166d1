/*
 * Holds one showtime: the movie's ID and name, the theatre ID, and the day and times as plain
 * strings. IDs start at 0 and strings start empty. SaveToDatabase hands the whole object to
 * clsDatabase.SaveShowTime and returns its success flag.
 */
namespace Flix
{
    class clsShowtime
    {
        #region Fields
        private int _movieID = 0;
        private string _movieName = "";
        private int _theatreID = 0;
        /// <summary>
        /// The day and times are kept as text exactly as given; nothing here parses or checks them.
        /// </summary>
        private string _showtimeday = "";
        private string _showtimetimes = "";

        #endregion
        #region Properties
        public int MovieID
        {
            get{return _movieID;}
            set {_movieID = value;}
        }
        public string MovieName
        {
            get{return _movieName;}
            set{_movieName = value;}
        }
        public int TheatreID
        {
            get{return _theatreID;}
            set{_theatreID = value;}
        }
        public string ShowTimeDay
        {
            get{return _showtimeday;}
            set{_showtimeday = value;}
        }
        public string ShowTimeTimes
        {
            get{return _showtimetimes;}
            set{_showtimetimes = value;}
        }
        #endregion
        #region Functions
        public bool SaveToDatabase()
        {
            return clsDatabase.SaveShowTime(this);
        }
        #endregion
    }
}
