using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Collections.Generic;

namespace Flix
{
    /// <summary>
    /// Holds the four tables as static state for the whole app. Rows added by the Save* methods
    /// reach disk only when SaveData runs.
    /// </summary>
    static class clsDatabase
    {
        // Datatables
        internal static DataTable tbConfig = new DataTable("tbConfig");
        internal static DataTable tbMovies = new DataTable("tbMovies");
        internal static DataTable tbTheatres = new DataTable("tbTheatres");
        /// <summary>
        /// The names given to the tables are the element names written to and expected in the XML
        /// files. Renaming a table makes existing files no longer match it.
        /// </summary>
        internal static DataTable tbShowtimes = new DataTable("tbShowTimes");

        #region DB functions

        /// <summary>
        /// Loads all database tables from storage
        /// </summary>
        /// <returns>Returns TRUE on success and FALSE on failure</returns>
        internal static bool LoadData()
        {
            //Load all database tables
            try
            {
                // Each schema is read before its data so the columns exist with their declared
                // types when the rows load.
                clsSupport.LogError(null, "Loading database records...");
                //Configuration
                tbConfig.ReadXmlSchema(clsSupport.GetAppPath() + "\\FlixDataConfig.xsd");
                tbConfig.ReadXml(clsSupport.GetAppPath() + "\\FlixDataConfig.xml");
                //Movies
                tbMovies.ReadXmlSchema(clsSupport.GetAppPath() + "\\FlixDataMovies.xsd");
                tbMovies.ReadXml(clsSupport.GetAppPath() + "\\FlixDataMovies.xml");
                //Theatres
                tbTheatres.ReadXmlSchema(clsSupport.GetAppPath() + "\\FlixDataTheatres.xsd");
                tbTheatres.ReadXml(clsSupport.GetAppPath() + "\\FlixDataTheatres.xml");
                //Showtimes
                tbShowtimes.ReadXmlSchema(clsSupport.GetAppPath() + "\\FlixDataShowtimes.xsd");
                tbShowtimes.ReadXml(clsSupport.GetAppPath() + "\\FlixDataShowtimes.xml");
                // The tables load in a fixed order, and a failure stops at that point. Any tables
                // read before it keep their rows.
                return true;
            }
            catch (System.IO.FileNotFoundException)
            {
                //Couldn't find DB xml files, create empty ones
                clsSupport.LogError(null, "DB Files not found, creating new files...");
                // The columns are added before the files are written, so the new files hold them.
                // Tables that loaded before the missing file keep their columns and rows.
                if (!CreateColumns() || !SaveData())
                {
                    //Failed to create the columns or new files, return false
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                clsSupport.LogError(ex, "Opening databases");
                // Any error other than a missing file leaves the tables as far as they loaded and
                // reports false.
                return false;
            }
        }

        /// <summary>
        /// Saves the datatables to storage
        /// </summary>
        /// <returns>Returns TRUE on success and FALSE on failure</returns>
        internal static bool SaveData()
        {
            //Save all database tables
            try
            {
                // Each table writes its own XML and XSD pair, so the order inside a pair has no
                // effect. A failure part-way leaves the files already written in place and returns
                // false.
                clsSupport.LogError(null, "Saving Datafiles...");
                //Configuration
                tbConfig.WriteXml(clsSupport.GetAppPath() + "\\FlixDataConfig.xml");
                tbConfig.WriteXmlSchema(clsSupport.GetAppPath() + "\\FlixDataConfig.xsd");
                //Movies
                tbMovies.WriteXml(clsSupport.GetAppPath() + "\\FlixDataMovies.xml");
                tbMovies.WriteXmlSchema(clsSupport.GetAppPath() + "\\FlixDataMovies.xsd");
                //Theatres
                tbTheatres.WriteXml(clsSupport.GetAppPath() + "\\FlixDataTheatres.xml");
                tbTheatres.WriteXmlSchema(clsSupport.GetAppPath() + "\\FlixDataTheatres.xsd");
                //Showtimes
                tbShowtimes.WriteXmlSchema(clsSupport.GetAppPath() + "\\FlixDataShowtimes.xsd");
                tbShowtimes.WriteXml(clsSupport.GetAppPath() + "\\FlixDataShowtimes.xml");
                return true;
            }
            catch (Exception ex)
            {
                clsSupport.LogError(ex, "Saving databases to storage");
                return false;
            }
        }

        /// <summary>
        /// Adds the necessary columns to the initial datatables
        /// </summary>
        /// <returns>Returns TRUE on success and FALSE on failure</returns>
        internal static bool CreateColumns()
        {
            try
            {
                // Only tables without columns get them; a table whose schema has loaded keeps its
                // own.
                clsSupport.LogError(null, "Creating database columns...");
                //Create the configuration columns
                if (tbConfig.Columns.Count == 0)
                {
                    tbConfig.Columns.Add("Country");	// Country
                    tbConfig.Columns.Add("PostCode"); // PostCode
                    tbConfig.Columns.Add("Posters", typeof(System.Boolean)); //Posters?
                    tbConfig.Columns.Add("LastUpdate", typeof(System.DateTime)); // LastUpdate
                    tbConfig.Columns.Add("Version"); // Installed version
                }

                //Create the movie columns
                if (tbMovies.Columns.Count == 0)
                {
                    tbMovies.Columns.Add("MovieID", typeof(System.Int32)); // MovieNo or rowID
                    tbMovies.Columns.Add("MovieName"); // MovieName
                    tbMovies.Columns.Add("MovieCert"); // MovieCert
                    tbMovies.Columns.Add("MovieSynopsis"); // MovieSynopsis
                    // Typed as object so the poster can hold raw bytes. GetMovies casts it back to
                    // byte[], so only byte[] or DBNull may be stored here.
                    tbMovies.Columns.Add("MoviePoster", typeof(object)); // MoviePoster
                    tbMovies.Columns.Add("MovieRuntime"); // MovieRuntime
                    tbMovies.Columns.Add("MovieCast"); // MovieCast
                    tbMovies.Columns.Add("MovieTheatres"); // MovieTheatres
                    tbMovies.Columns.Add("Region"); // Region
                }

                //Create the theatre columns
                if (tbTheatres.Columns.Count == 0)
                {
                    tbTheatres.Columns.Add("TheatreID", typeof(System.Int32)); // TheatreID
                    tbTheatres.Columns.Add("TheatreName"); // TheatreName
                    tbTheatres.Columns.Add("TheatreDescription"); // TheatreDescription
                    tbTheatres.Columns.Add("TheatrePhone"); // TheatrePhone
                    tbTheatres.Columns.Add("TheatreWebsite"); // TheatreWebsite
                    tbTheatres.Columns.Add("TheatreAddress"); // TheatreAddress
                    tbTheatres.Columns.Add("TheatreScreens"); // TheatreScreens
                    tbTheatres.Columns.Add("TheatreSound"); // TheatreSound
                    tbTheatres.Columns.Add("Region"); // Region
                }

                //Create the showtime columns
                if (tbShowtimes.Columns.Count == 0)
                {
                    tbShowtimes.Columns.Add("TheatreID", typeof(System.Int32)); // TheatreID
                    tbShowtimes.Columns.Add("MovieID", typeof(System.Int32)); // MovieID
                    tbShowtimes.Columns.Add("MovieName"); // MovieName
                    tbShowtimes.Columns.Add("ShowTimeDay"); // Day
                    tbShowtimes.Columns.Add("ShowTimeTimes"); // Times
                }
                clsSupport.LogError(null, "Database column creation complete!");
                return true;
            }
            catch (Exception ex)
            {
                clsSupport.LogError(ex, "Creating table columns");
                return false;
            }
        }

        /// <summary>
        /// Inserts a #Theatre record
        /// </summary>
        /// <returns>Returns TRUE on success, FALSE otherwise</returns>
        internal static bool SaveTheatre(clsMovieTheatre _theatre)
        {
            try
            {
                // No primary key is set on any table, so repeating a TheatreID adds another row
                // rather than replacing the old one.
                DataRow dr = tbTheatres.NewRow();
                dr["TheatreID"] = _theatre.TheatreID;
                dr["TheatreName"] = _theatre.TheatreName;
                dr["TheatreDescription"] = _theatre.TheatreDescription;
                dr["TheatrePhone"] = _theatre.TheatrePhone;
                dr["TheatreWebsite"] = _theatre.TheatreWebsite;
                dr["TheatreAddress"] = _theatre.TheatreAddress;
                dr["TheatreScreens"] = _theatre.TheatreScreens;
                dr["TheatreSound"] = _theatre.TheatreSound;
                dr["Region"] = _theatre.Region;
                tbTheatres.Rows.Add(dr);
                return true;
            }
            catch (Exception ex)
            {
                clsSupport.LogError(ex, "Saving theatre information to the database");
                return false;
            }
        }

        /// <summary>
        /// Inserts a #Movie record
        /// </summary>
        /// <returns>Returns TRUE on success, FALSE otherwise</returns>
        internal static bool SaveMovie(clsMovie _movie)
        {
            try
            {
                // MovieTheatres is never assigned here, so it stays DBNull in every movie row.
                DataRow dr = tbMovies.NewRow();
                dr["MovieID"] = _movie.MovieID;
                dr["MovieName"] = _movie.MovieName;
                dr["MovieCert"] = _movie.MovieCert;
                dr["MovieSynopsis"] = _movie.MovieSynopsis;
                dr["MoviePoster"] = _movie.MoviePoster;
                dr["MovieRuntime"] = _movie.MovieRuntime;
                dr["MovieCast"] = _movie.MovieCast;
                dr["Region"] = _movie.Region;
                tbMovies.Rows.Add(dr);
                return true;
            }
            catch (Exception ex)
            {
                clsSupport.LogError(ex, "Saving movie information to the database");
                return false;
            }
        }

        /// <summary>
        /// Inserts a #ShowTime record
        /// </summary>
        /// <returns>Returns TRUE on success, FALSE otherwise</returns>
        internal static bool SaveShowTime(clsShowtime _showtime)
        {
            try
            {
                DataRow dr = tbShowtimes.NewRow();
                dr["MovieID"] = _showtime.MovieID;
                dr["MovieName"] = _showtime.MovieName;
                dr["TheatreID"] = _showtime.TheatreID;
                dr["ShowTimeDay"] = _showtime.ShowTimeDay;
                dr["ShowTimeTimes"] = _showtime.ShowTimeTimes;
                tbShowtimes.Rows.Add(dr);
                return true;
            }
            catch (Exception ex)
            {
                clsSupport.LogError(ex, "Saving showtime information to the database");
                return false;
            }
        }

        /// <summary>
        /// Placeholder for querying the datatables; no query is run
        /// </summary>
        /// <param name="SQL">SQL query</param>
        /// <returns>Always returns null</returns>
        static DataSet QueryData(string SQL)
        {
            return null;
        }

        #endregion DB functions

        #region Get Database Values
        #region Config

        /// <summary>
        /// Gets the latest Post Code from the configuration table
        /// </summary>
        /// <returns>Returns the latest Post Code from the configuration table or an empty string if unavailable</returns>
        internal static string GetPostCode()
        {
            // Only row 0 is read; the config table is treated as a single-row table.
            // DBNull.ToString() gives an empty string, so an unset value also returns "".
            if (tbConfig.Rows.Count == 0)
                return "";
            try
            {
                return tbConfig.Rows[0]["PostCode"].ToString();
            }
            catch (Exception ex)
            {
                clsSupport.LogError(ex, "Getting PostCode from database");
                return "";
            }
        }
        /// <summary>
        /// Gets the latest Country setting from the configuration table
        /// </summary>
        /// <returns>Returns the latest Country setting from the configuration table or an empty string if unavailable</returns>
        internal static string GetCountry()
        {
            if (tbConfig.Rows.Count == 0)
                return "";
            try
            {
                return tbConfig.Rows[0]["Country"].ToString();
            }
            catch (Exception ex)
            {
                clsSupport.LogError(ex, "Getting Country from database");
                return "";
            }
        }
        /// <summary>
        /// Gets the latest Posters setting from the configuration table
        /// </summary>
        /// <returns>Returns the latest Posters setting from the configuration table or FALSE if unavailable</returns>
        internal static bool GetPosters()
        {
            if (tbConfig.Rows.Count == 0)
                return false;
            try
            {
                // Convert.ToBoolean throws on DBNull, so an unset Posters value is logged and
                // returns false.
                return Convert.ToBoolean(tbConfig.Rows[0]["Posters"]);
            }
            catch (Exception ex)
            {
                clsSupport.LogError(ex, "Getting Posters setting from database");
                return false;
            }
        }
        /// <summary>
        /// Gets the last database update of listing downloaded from the configuration table
        /// </summary>
        /// <returns>Returns the last database update of listing downloaded from the configuration table or unknown date if unavailable</returns>
        internal static DateTime GetLastUpdate()
        {
            // 1 January 1753 is the "unknown" value on both the empty-table path and the error
            // path. Callers can compare against this exact date.
            if (tbConfig.Rows.Count == 0)
                return new DateTime(1753, 1, 1);
            try
            {
                return Convert.ToDateTime(tbConfig.Rows[0]["LastUpdate"]);
            }
            catch (Exception ex)
            {
                clsSupport.LogError(ex, "Getting Last Update date from database");
                return new DateTime(1753, 1, 1);
            }
        }
        #endregion Config
        #region Theatres

        /// <summary>
        /// Gets a list of all theatres in the region
        /// </summary>
        /// <returns>Returns a list of all theatres in the region</returns>
        internal static List<clsMovieTheatre> GetMovieTheatres()
        {
            // Rows of every region are returned. The GetShowTimes methods apply any region filter
            // themselves.
            var theatres = new List<clsMovieTheatre>();

            foreach (DataRow dr in tbTheatres.Rows)
            {
                var t = new clsMovieTheatre();
                // Convert.ToInt32 throws on DBNull. Nothing here catches it, so one row without an
                // ID makes the whole call throw.
                t.TheatreID = Convert.ToInt32(dr["TheatreID"]);
                t.TheatreName = dr["TheatreName"].ToString();
                t.TheatreDescription = dr["TheatreDescription"].ToString();
                t.TheatrePhone = dr["TheatrePhone"].ToString();
                t.TheatreWebsite = dr["TheatreWebsite"].ToString();
                t.TheatreAddress = dr["TheatreAddress"].ToString();
                t.TheatreScreens = dr["TheatreScreens"].ToString();
                t.TheatreSound = dr["TheatreSound"].ToString();
                t.Region = dr["Region"].ToString();
                theatres.Add(t);
            }
            return theatres;
        }
        #endregion Theatres

        #region Movies

        /// <summary>
        /// Gets a list of all the movies showing
        /// </summary>
        /// <returns>Returns a list of all the movies showing</returns>
        internal static List<clsMovie> GetMovies()
        {
            var movies = new List<clsMovie>();
            foreach (DataRow dr in tbMovies.Rows)
            {
                var m = new clsMovie();
                m.MovieID = Convert.ToInt32(dr["MovieID"]);
                m.MovieName = dr["MovieName"].ToString();
                m.MovieCert = dr["MovieCert"].ToString();
                m.MovieSynopsis = dr["MovieSynopsis"].ToString();
                // The cast is only made when a value is present. MoviePoster stays at its default
                // for rows without a poster.
                if (dr["MoviePoster"] != DBNull.Value)
                {

                    m.MoviePoster = (byte[])dr["MoviePoster"];
                }
                m.MovieRuntime = dr["MovieRuntime"].ToString();
                m.MovieCast = dr["MovieCast"].ToString();
                m.Region = dr["Region"].ToString();
                movies.Add(m);
            }
            return movies;
        }
        #endregion Movies

        #region Showtimes

        /// <summary>
        /// Gets a list of all the available showtimes
        /// </summary>
        /// <returns>Returns a list of all showtimes in the system</returns>
        internal static List<clsShowtime> GetShowTimeList()
        {
            var showtimes = new List<clsShowtime>();
            foreach (DataRow dr in tbShowtimes.Rows)
            {
                var s = new clsShowtime();
                // A row with a missing MovieID or TheatreID throws out of this method uncaught.
                s.MovieID = Convert.ToInt32(dr["MovieID"]);
                s.MovieName = dr["MovieName"].ToString();
                s.TheatreID = Convert.ToInt32(dr["TheatreID"]);
                s.ShowTimeDay = dr["ShowTimeDay"].ToString();
                s.ShowTimeTimes = dr["ShowTimeTimes"].ToString();
                showtimes.Add(s);
            }
            return showtimes;
        }

        /// <summary>
        /// Gets a list of showtimes for a movie/theatre in a region
        /// </summary>
        /// <param name="MovieID">ID of the movie to search for</param>
        /// <param name="TheatreID">ID of the theatre to search in</param>
        /// <param name="Region">Region to restrict searches to</param>
        /// <returns>Returns a list of relevant showtimes</returns>
        internal static List<ShowTimeInfo> GetShowTimes(int MovieID, int TheatreID, string Region)
        {
            // All three tables are copied into lists before they are joined. Each query pairs
            // every movie or theatre with every showtime, so the cost grows with the product of
            // their counts.
            var showtimes = GetShowTimeList();
            var movies = GetMovies();
            var theatres = GetMovieTheatres();
            IEnumerable<ShowTimeInfo> result = null;
            // A MovieID of 0 lists the movies at TheatreID, and a TheatreID of 0 lists the
            // theatres showing MovieID. If both are 0 the first branch runs. If neither is 0,
            // result stays null and ToList throws.
            if (MovieID == 0)
            {
                // Region is compared with ==, so it must match exactly, including case.
                // TheatreName is left null in these results.
                result = from _movies in movies
                             from _showtimes in showtimes
                                 where _movies.MovieID == _showtimes.MovieID
                             where _showtimes.TheatreID == TheatreID
                             where _movies.Region == Region
                             select new ShowTimeInfo { MovieName = _movies.MovieName, ShowTimeTimes = _showtimes.ShowTimeTimes, ShowTimeDay = _showtimes.ShowTimeDay };
            }
            else if (TheatreID == 0)
            {
                // MovieName is left null in these results.
                result = from _theatres in theatres
                             from _showtimes in showtimes
                                 where _theatres.TheatreID == _showtimes.TheatreID
                             where _showtimes.MovieID == MovieID
                             where _theatres.Region == Region
                             select new ShowTimeInfo { TheatreName = _theatres.TheatreName, ShowTimeDay = _showtimes.ShowTimeDay, ShowTimeTimes = _showtimes.ShowTimeTimes };
            }
            return result.ToList();
        }

        /// <summary>
        /// Gets a list of showtimes for a movie
        /// </summary>
        /// <param name="MovieName">Name of the movie to search for</param>
        /// <param name="Regions">List of regions</param>
        /// <returns>Returns a list of relevant showtimes</returns>
        internal static List<ShowTimeInfo> GetShowTimes(string MovieName, List<string> Regions)
        {
            var showtimes = GetShowTimeList();
            var movies = GetMovies();
            var theatres = GetMovieTheatres();
            IEnumerable<ShowTimeInfo> result = null;
            // Showtimes are matched to movies by name here, not by MovieID. A film listed under
            // several regions has a row for each, so the movie row of the theatre's region is
            // the one joined.
            result = from _theatres in theatres
                         from _showtimes in showtimes
                         from _movies in movies
                         where _theatres.TheatreID == _showtimes.TheatreID
                         where _movies.MovieName == _showtimes.MovieName
                         where _movies.Region == _theatres.Region && Regions.Contains(_theatres.Region)
                         where _movies.MovieName == MovieName.Replace("&&", "&amp;")
                         select new ShowTimeInfo { TheatreName = _theatres.TheatreName, ShowTimeDay = _showtimes.ShowTimeDay, ShowTimeTimes = _showtimes.ShowTimeTimes };
            return result.ToList();
        }

        #endregion Showtimes
        #endregion Get Database Values

        #region Functions to retrieve data

        internal static string GetVersion()
        {
            // There is no try block here. The table must have a Version column once a row exists,
            // and an unset value returns "".
            if (tbConfig.Rows.Count == 0)
                return "";
            return tbConfig.Rows[0]["Version"].ToString();
        }

        #endregion Functions to retrieve data

        #region DB Updates
        /// <summary>
        /// Updates the local configuration with the passed values and saves it
        /// </summary>
        /// <param name="Core">Settings to store (country, postcode, posters, last update)</param>
        internal static void WriteConfig(clsCore Core)
        {
            // Row 0 is created on first use so the assignments below always have a row to write
            // to.
            if (tbConfig.Rows.Count == 0)
                tbConfig.Rows.Add(tbConfig.NewRow());
            tbConfig.Rows[0]["Country"] = Core.Country;
            tbConfig.Rows[0]["PostCode"] = Core.PostCode;
            tbConfig.Rows[0]["Posters"] = Core.Posters;
            tbConfig.Rows[0]["LastUpdate"] = Core.LastUpdate;
            // Version is always set from the running assembly, not from Core.
            tbConfig.Rows[0]["Version"] = clsSupport.GetAssemblyVersion();
            // A failed save is logged inside SaveData and reported here, as on closing.
            if (!SaveData())
                clsSupport.ShowError("Saving the database", "An error occurred saving data to storage. Check the log for details");
        }
        #endregion DB Updates
    }
}
