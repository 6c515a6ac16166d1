namespace Flix
{
    /// <summary>
    /// Each query fills only some fields. Theatre-based results set MovieName, and movie-based
    /// results set TheatreName; the other name stays null.
    /// </summary>
    class ShowTimeInfo
    {
        /// <summary>
        /// Name of Theatre showing movie
        /// </summary>
        string _theatreName;

        /// <summary>
        /// Title of movie
        /// </summary>
        string _movieName;

        /// <summary>
        /// Day showtime comes into effect
        /// </summary>
        string _showTimeDay;

        /// <summary>
        /// Showtimes in 24-hr format
        /// </summary>
        string _showTimeTimes;

        public string TheatreName
        {
            get { return _theatreName; }
            set { _theatreName = value; }
        }

        public string MovieName
        {
            get { return _movieName; }
            set { _movieName = value; }
        }

        public string ShowTimeDay
        {
            get { return _showTimeDay; }
            set { _showTimeDay = value; }
        }

        public string ShowTimeTimes
        {
            get { return _showTimeTimes; }
            set { _showTimeTimes = value; }
        }
    }
}
