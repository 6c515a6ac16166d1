/*
 * Reads UK cinema listings for a postcode from a movies website and stores them. GetTheatres
 * fetches the postcode's listing page, reads its cinema drop-down and each theatre's detail page,
 * then reads the film drop-down from the same saved page. GetShowTimes requests one page per
 * theatre and film in the same region, recording showtimes and each film's detail URL. Only after
 * that does GetMovieInfo follow those URLs for synopsis, cast, runtime and poster. The static
 * lists and PageSource are shared across these steps and cleared at the start of each run,
 * together with the matching clsDatabase tables.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Flix
{
    static class clsUnitedKingdom
    {
        /// <summary>
        /// Filled during a run and read by later steps: theatres and movies are paired in
        /// GetShowTimes, and each list is handed to the database layer before the run ends.
        /// </summary>
        static List<clsMovieTheatre> Theatres = new List<clsMovieTheatre>();
        static List<clsMovie> Movies = new List<clsMovie>();
        static List<clsShowtime> ShowTimes = new List<clsShowtime>();

        /// <summary>
        /// Keeps the whole listing page, because GetTheatres cuts its own copy down to the cinema
        /// list while GetMovieIndexes still needs the film list from the same page.
        /// </summary>
        static string PageSource = "";
        /// <summary>
        /// Both stay null until SetMainForm runs. Every step reports progress through MainForm and
        /// GetMovieInfo reads Core.Posters, so SetMainForm must be called before GetTheatres.
        /// </summary>
        static frmMain MainForm = null;
        static clsCore Core = null;

        internal static void SetMainForm(frmMain mf, clsCore core)
        {
            MainForm = mf;
            Core = core;
        }

        #region Theatres

        // Get the theatres for the given postcode
        internal static void GetTheatres(string _postCode, out int StatusCode)
        {
            // Results from an earlier run are dropped in memory and in the database table, so a
            // run replaces the stored theatres. StatusCode reports the last page request: 200 on
            // success, 99 when the page lists no cinemas.
            Theatres.Clear();
            clsDatabase.tbTheatres.Clear();

            // If the full postcode gives no data, only the first part is used
            string _source = ""; 
            
            // Example: if the cleaned form is "XX1 2YY", it is sent as "XX1+2YY", and after a
            // failed request only "XX1" is tried. When cleaning returns empty, the input is sent
            // as typed, with no second try.
            string CleanedPostCode = clsSupport.UKPostcodeRegex(_postCode.ToUpper());
            if (CleanedPostCode != "")
            {
                CleanedPostCode = CleanedPostCode.Replace(' ', '+');
                MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + CleanedPostCode);
                _source = clsSupport.GetPageSource("http://uk.movies.yahoo.com/cinemas/?sp=sel&zip=" + CleanedPostCode.ToUpper(), out StatusCode);

                if (StatusCode != 200 || _source=="")
                {
                    int SeparatorIndex = CleanedPostCode.IndexOf('+');
                    if (SeparatorIndex > 0) CleanedPostCode = CleanedPostCode.Substring(0, SeparatorIndex);
                    MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + CleanedPostCode);
                    _source = clsSupport.GetPageSource("http://uk.movies.yahoo.com/cinemas/?sp=sel&zip=" + CleanedPostCode.ToUpper(), out StatusCode);
                }
            }
            else 
            { 
                CleanedPostCode = _postCode;
                MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + CleanedPostCode);
                _source = clsSupport.GetPageSource("http://uk.movies.yahoo.com/cinemas/?sp=sel&zip=" + CleanedPostCode.ToUpper(), out StatusCode);
            }

            // A failed request leaves the lists and the database tables empty, since they were
            // cleared above.
            if (StatusCode != 200 || _source == "") return;
            
            if (_source.Contains("No cinemas were found"))
            {
                StatusCode = 99; //Error code for "no cinemas were found"
                return;   // No theatres found
            }

            PageSource = _source;

            // Only the text between the "All cinemas" option and the closing select tag is kept.
            // After the split on "</option>", each piece holds one option.
            _source = _source.Remove(0, _source.IndexOf("<option value=\"\">All cinemas</option>") + "<option value=\"\">All cinemas</option>".Length); //Delete the part from the source before the first <option> tag, it is not needed
            _source = _source.Remove(_source.IndexOf("</select>"), _source.Length - _source.IndexOf("</select")); //Delete the part after all options are listen (the </select>, as we don't need any data after the <option> list anymore
            _source = _source.Replace("\n", "").Replace("> <", "><"); // Clean the source a little bit
            string[] CinemaSplit = Regex.Split(_source, "</option>"); //Split the source on the end of a <option></option> tag, for easy parsing
            String CurrentRegion = "";

            // Region headings come before their cinemas in the list. CurrentRegion, once set by a
            // heading piece, applies to every theatre that follows until the next heading.
            for (int i = 0; i < CinemaSplit.Length; i++)
            {
                MainForm.SetProgressBar(0, CinemaSplit.Length, i);
                try
                {
                    // Example: a piece containing "---North:" sets the region to "North". Other
                    // disabled options are skipped.
                    if (CinemaSplit[i].Contains("---")) //A new region
                    {
                        //Get current region
                        Regex RegionRegex = new Regex("(?<=---).*(?=:)", RegexOptions.Singleline);
                        Match RegionMatch = RegionRegex.Match(CinemaSplit[i]);
                        if (RegionMatch.Success) CurrentRegion = RegionMatch.Value;
                    }
                    else if (!CinemaSplit[i].Contains("<option disabled"))
                    {
                        clsMovieTheatre NewTheatre = new clsMovieTheatre();

                        //Get TheatreID
                        Regex TheatreIDRegex = new Regex("(?<=<option value=\").*(?=\")", RegexOptions.Singleline);
                        // The ID is the text from the opening quote of the value to the last quote
                        // in the piece; for example, value "42" gives 42. Text that is not a
                        // number makes Convert.ToInt32 throw, and the catch below logs it and
                        // moves on to the next piece.
                        Match TheatreIDMatch = TheatreIDRegex.Match(CinemaSplit[i]);
                        if (TheatreIDMatch.Success) NewTheatre.TheatreID = Convert.ToInt32(TheatreIDMatch.Value);
                        else
                        {
                            // A piece with no option value ends the loop, so no later pieces are
                            // read. The leftover piece after the last "</option>" ends here.
                            break;
                        }
                        //Get Theatre name
                        Regex TheatreNameRegex = new Regex("(?<=\">).*", RegexOptions.Singleline);
                        // The name is everything after the first "\">" once "\" >" is normalised.
                        // For example, <option value="42">Name gives Name as both name and
                        // description.
                        Match TheatreNameMatch = TheatreNameRegex.Match(CinemaSplit[i].Replace("\" >", "\">"));
                        if (TheatreNameMatch.Success)
                        {
                            NewTheatre.TheatreName = TheatreNameMatch.Value;
                            NewTheatre.TheatreDescription = TheatreNameMatch.Value;
                        }
                        else
                        {
                            NewTheatre.TheatreName = TheatreNameMatch.Value;
                            NewTheatre.TheatreDescription = "";
                        }

                        //Get more info
                        MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATREINFO") + NewTheatre.TheatreName);
                        string Phone = "", Address = "", Screens = "", Sound = "";

                        // Makes one extra page request per theatre. If that request fails, all
                        // four values stay empty strings.
                        GetTheatreInfo(NewTheatre.TheatreID, out Phone, out Address, out Screens, out Sound);
                        NewTheatre.TheatrePhone = Phone;
                        NewTheatre.TheatreAddress = Address;
                        NewTheatre.TheatreScreens = Screens;
                        NewTheatre.TheatreSound = Sound;

                        NewTheatre.Region = CurrentRegion;

                        //Add it to the theatres list
                        Theatres.Add(NewTheatre);
                    }
                }
                catch (Exception ex)
                {
                    // A failing piece is logged and skipped, and the loop goes on with the next
                    // piece.
                    clsSupport.LogError(ex, "Getting theatre info");
                    MainForm.SetProgressLabel(clsLanguage.GetMessage("ERRORPARSING"));
                }
            }

            // Each parsed theatre is handed to the database layer before the film steps start.
            foreach (clsMovieTheatre tmpTheatre in Theatres)
            {
                tmpTheatre.SaveToDatabase();
            }

            #region Movies
            // Order matters here. GetShowTimes sets each film's MovieURL, and GetMovieInfo needs
            // that URL to find the film's page, so the detail loop must come after GetShowTimes.
            GetMovieIndexes(PageSource);

            //Get movie showtimes per theatre
            GetShowTimes();

            //Get movie info for each indexed movie
            int count = 0;
            foreach (clsMovie _movie in Movies)
            {
                MainForm.SetProgressBar(0, Movies.Count, count);
                count++;

                // "&amp;" is shown as "&" only in the label. The stored name keeps the entity.
                MainForm.SetProgressLabel(clsLanguage.GetMessage("GETMOVIEINFO") + _movie.MovieName.Replace("amp;", "&"));
                GetMovieInfo(_movie); 
            }

            //Dump it in the database
            foreach (clsMovie _movie in Movies)
            {
                // Films are saved after their details are filled in, so saved entries carry the
                // synopsis, cast, runtime and poster where these were found.
                _movie.SaveToDatabase();
            }
            #endregion

            MainForm.SetProgressLabel(clsLanguage.GetMessage("SAVINGDATA"));
            // GetShowTimes has already called SaveData once, right after storing the showtimes.
            clsDatabase.SaveData();
        }

        static void GetTheatreInfo(int TheatreID, out string _phone, out string _address, out string _numScreens, out string _sound)
        {
            // All outputs start empty, so callers get empty strings for any part that is missing
            // or when the page cannot be fetched.
            _phone = ""; _address = ""; _numScreens = ""; _sound = "";

            int StatusCode = 0;
            string _url = "http://uk.movies.yahoo.com/cinemas/info-mov-" + TheatreID + ".html";
            string _source = clsSupport.GetPageSource(_url, out StatusCode);
            if (StatusCode != 200 || _source == "") return;

            // Newlines are removed so the phone pattern, which has no single-line option, can
            // match across what were separate lines.
            _source = _source.Replace("\n", ""); //Clean it a little
            _source = _source.Replace("> <", "><");

            //Get phone number
            Regex TheatrePhoneRegex = new Regex("(?<=</li><p>).*(?=</p><p class=\"cineaddress\">)");
            Match TheatrePhoneMatch = TheatrePhoneRegex.Match(_source);
            if (TheatrePhoneMatch.Success) _phone = TheatrePhoneMatch.Value;

            //Get address
            Regex TheatreAddressRegex = new Regex("(?<=<p class=\"cineaddress\">).*(?=</p>)", RegexOptions.Singleline);
            Match TheatreAddressMatch = TheatreAddressRegex.Match(_source);
            // Address line breaks become CRLF; for example, "1 High St<br />Town" becomes two
            // lines.
            if (TheatreAddressMatch.Success) _address = TheatreAddressMatch.Value.Replace("<br /> ", "\r\n").Replace("<br />", "\r\n");

            //Get no. screens
            Regex TheatreScreensRegex = new Regex("(?<=<dt>Screens</dt><dd>).*(?=</dd><dt>Sound</dt>)", RegexOptions.Singleline);
            Match TheatreScreensMatch = TheatreScreensRegex.Match(_source);
            // Screens and sound are each cut between their own heading and the next one, so both
            // depend on the Screens, Sound, Facilities order on the page.
            if (TheatreScreensMatch.Success) _numScreens = TheatreScreensMatch.Value;

            //Get sound up setup
            Regex TheatreSoundRegex = new Regex("(?<=<dt>Sound</dt><dd>).*(?=</dd><dt>Facilities</dt>)", RegexOptions.Singleline);
            Match TheatreSoundMatch = TheatreSoundRegex.Match(_source);
            if (TheatreSoundMatch.Success) _sound = TheatreSoundMatch.Value;
        }

        #endregion

        #region Movies
        /// <summary>
        /// Reads the film drop-down from the listing page the same way theatres are read. Region
        /// headings set Region, disabled options are skipped, and each other option gives a film ID
        /// and name. A piece without an option value ends the loop.
        /// </summary>
        static void GetMovieIndexes(string _source)
        {
            // Earlier films are cleared from memory and from the database table.
            Movies.Clear();
            clsDatabase.tbMovies.Clear();
            MainForm.SetProgressLabel(clsLanguage.GetMessage("GETMOVIES"));

            _source = _source.Remove(0, _source.IndexOf("<option value=\"\">All films</option>") + "<option value=\"\">All films</option>".Length);
            _source = _source.Remove(_source.IndexOf("</select>"), _source.Length - _source.IndexOf("</select"));
            _source = _source.Replace("\n", "").Replace("> <", "><");
            string[] MovieSplit = Regex.Split(_source, "</option>");

            string Region = "";

            for (int i = 0; i < MovieSplit.Length; i++)
            {
                MainForm.SetProgressBar(0, MovieSplit.Length, i);
                // A new object is made for every piece, but only option pieces add it to Movies.
                clsMovie Movie = new clsMovie();
                try
                {
                    if (MovieSplit[i].Contains("---")) //A new region
                    {
                        //Get current region
                        Regex RegionRegex = new Regex("(?<=---).*(?=:)", RegexOptions.Singleline);
                        Match RegionMatch = RegionRegex.Match(MovieSplit[i]);
                        if (RegionMatch.Success) Region = RegionMatch.Value;
                    }
                    else if (!MovieSplit[i].Contains("<option disabled"))
                    {
                        //Get MovieID
                        Regex MovieIDRegex = new Regex("(?<=<option value=\").*(?=\")", RegexOptions.Singleline);
                        Match MovieIDMatch = MovieIDRegex.Match(MovieSplit[i]);
                        if (MovieIDMatch.Success) Movie.MovieID = Convert.ToInt32(MovieIDMatch.Value);
                        else break;

                        //Get Movie name
                        Regex MovieNameRegex = new Regex("(?<=\">).*", RegexOptions.Singleline);
                        Match MovieNameMatch = MovieNameRegex.Match(MovieSplit[i].Replace("\" >", "\">"));
                        if (MovieNameMatch.Success)
                        {
                            Movie.MovieName = MovieNameMatch.Value;
                        }
                        else
                        {
                            Movie.MovieName = "";
                        }
                        // The region decides which theatres GetShowTimes pairs this film with.
                        Movie.Region = Region;
                        Movies.Add(Movie);
                    }
                }
                catch (Exception ex)
                {
                    clsSupport.LogError(ex, "Getting movie index list");
                }
            }
        }

        /// <summary>
        /// Fills synopsis, cast, runtime and, if enabled, poster from the film's page, whose URL is
        /// MovieURL appended to the site root. If the request fails, the film keeps its earlier
        /// values. If a section is missing, a fixed "not found" text is stored instead.
        /// </summary>
        static void GetMovieInfo(clsMovie _movie)
        {
            int StatusCode = 0;
            string _url = "http://uk.movies.yahoo.com" + _movie.MovieURL;
            string _source = clsSupport.GetPageSource(_url, out StatusCode);

            if (StatusCode != 200 || _source == "") return;

            #region Get movie synopsis
            Regex MovieSynopsisRegex = new Regex("(?<=<h3>Synopsis</h3>).*</p>", RegexOptions.Singleline);
            Match MovieSynopsisMatch = MovieSynopsisRegex.Match(_source);
            if (MovieSynopsisMatch.Success)
            {
                // The match runs greedily to and takes in the last "</p>". The synopsis is the
                // text of the first paragraph after the heading.
                string s = MovieSynopsisMatch.Value.Substring(MovieSynopsisMatch.Value.IndexOf("<p>") + 3);
                s = s.Substring(0, s.IndexOf("</p>"));
                _movie.MovieSynopsis = s;
            }
            else
            {
                _movie.MovieSynopsis = "Synopsis not found";
            }
            #endregion

            #region Get movie cast
            // The lazy match runs from the Cast heading only to the next <dt>, so only the cast
            // list is taken.
            Regex MovieCastRegex = new Regex("(?<=<dt>Cast</dt>).*?(?=<dt>)", RegexOptions.Singleline);
            Match MovieCastMatch = MovieCastRegex.Match(_source);
            if (MovieCastMatch.Success)
            {
                // Link tags are unwrapped and the rest is split on '>'. Pieces that start with a
                // link tag are dropped. Only pieces that contain a comma add their text, up to
                // that comma, each followed by ", ".
                string s = MovieCastMatch.Value.Replace("<dd>", "").Replace("</a>", "");
                string[] page = s.Split('>');
                s = "";
                foreach (string s1 in page)
                {
                    if (!s1.StartsWith("<a href"))
                    {
                        if (s1 != "\n")
                        {
                            if (s1.Contains(','))
                            {
                                s = s + (s1.Substring(0, s1.IndexOf(','))) + ", ";
                            }
                            s = s.Replace("</dd", "");
                        }
                    }
                }
                // The trailing separator is removed, so "A, B, " becomes "A, B".
                if (s.EndsWith(", ")) s = s.Substring(0, s.Length - 2);
                _movie.MovieCast = s;
            }
            else
            {
                _movie.MovieCast = "Cast not found";
            }
            #endregion

            #region Get movie runtime
            // The lazy match stops at the first </dd><dt> after the Duration value, and the result
            // is stored as page text.
            Regex MovieRuntimeRegex = new Regex("(?<=<dt>Duration</dt><dd>).*?(?=</dd><dt>)", RegexOptions.Singleline);
            Match MovieRuntimeMatch = MovieRuntimeRegex.Match(_source);
            if (MovieRuntimeMatch.Success)
            {
                _movie.MovieRuntime = MovieRuntimeMatch.Value;
            }
            else
            {
                _movie.MovieRuntime = "Duration not found";
            }
            #endregion

            #region Get movie poster
            // When Core.Posters is off, MoviePoster is left as it was.
            if (Core.Posters)
            {
                // Takes the image source up to the last quote that comes before width='80' on the
                // page.
                Regex MoviePosterRegex = new Regex("(?<=<img src=\").*(?=\" width='80')", RegexOptions.Singleline);
                Match MoviePosterMatch = MoviePosterRegex.Match(_source);
                if (MoviePosterMatch.Success)
                {
                    string _posterURL = MoviePosterMatch.Value;

                    try
                    {
                        HttpWebRequest connection = (HttpWebRequest)HttpWebRequest.Create(_posterURL);
                        // The response is closed however the read ends.
                        using (HttpWebResponse response = (HttpWebResponse)connection.GetResponse())
                        {
                            System.IO.Stream stream = response.GetResponseStream();
                            // The whole body is read to its end, so a reply without a
                            // Content-Length header is read as well.
                            System.IO.MemoryStream body = new System.IO.MemoryStream();
                            stream.CopyTo(body);
                            _movie.MoviePoster = body.ToArray();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed download is logged, and the other fields are already set by
                        // this point.
                        clsSupport.LogError(ex, "Trying to download poster");
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Requests one showtimes page for each theatre and film pair that share a region, so T
        /// theatres and M films in one region cost up to T × M requests. Showtimes are saved and
        /// written to the database before GetTheatres fetches film details.
        /// </summary>
        static void GetShowTimes()
        {
            ShowTimes.Clear();
            clsDatabase.tbShowtimes.Clear();

            MainForm.SetProgressLabel(clsLanguage.GetMessage("GETSHOWTIMES"));

            //For each theatre, get this movies showtimes
            foreach (clsMovieTheatre Theatre in Theatres)
            {
                // The counter restarts for each theatre, so the progress bar runs from 0 towards
                // Movies.Count once per theatre.
                int count = 0;

                //For each movie
                foreach (clsMovie Movie in Movies)
                {
                    MainForm.SetProgressBar(0, Movies.Count, count);
                    
                    if (Theatre.Region == Movie.Region)
                    {
                        MainForm.SetProgressLabel(Movie.MovieName.Replace("amp;", "&") + " @ " + Theatre.TheatreName);
                        GetShowTimesForMovieAndTheatre(Movie.MovieID, Theatre.TheatreID, Movie.MovieName);
                    }
                    count++;
                }
            }

            foreach (clsShowtime _showtime in ShowTimes)
            {
                _showtime.SaveToDatabase();
            }

            clsDatabase.SaveData();

            MainForm.SetProgressLabel("Showtimes done");
        }

        /// <summary>
        /// Reads one film at one theatre: first the film's detail URL, then the rows of the
        /// showtime table.
        /// </summary>
        static void GetShowTimesForMovieAndTheatre(int MovieID, int TheatreID, string MovieName)
        {
            string url = "http://uk.movies.yahoo.com/cinemas/index.html?mid=" + MovieID + "&cid=" + TheatreID + "&sp=mov";
            int statuscode = 0;
            string source = clsSupport.GetPageSource(url, out statuscode);

            if (statuscode != 200 || source == "") return;

            // Besides removing newlines, this strips the rowspan attribute so row headers match
            // the split pattern below exactly.
            source = source.Replace("\n", "").Replace("> <", "><").Replace("\" >", "\">").Replace(" rowspan=\"2\"", "");

            #region Get MovieURL
            Regex MovieURLRegex = new Regex("(?<=<h4><a href=\").*(?=\">.*</h4>)", RegexOptions.Singleline);
            Match MovieURLMatch = MovieURLRegex.Match(source);
            // This runs before the no-showtimes check, so the film's URL is recorded even when
            // this theatre has no times for it. When several pages give a URL, the last one read
            // is kept.
            if (MovieURLMatch.Success) SetMovieURL(MovieID, MovieURLMatch.Value);
            #endregion

            if (source.Contains("No showtimes for")) return;
            // A page without the showtimes table (an error or a changed page) has none to read.
            if (!source.Contains("<th scope") || !source.Contains("</table></div>")) return;

            // Keeps the text from the first row header up to the end of the table.
            source = source.Substring(source.IndexOf("<th scope"));
            source = source.Substring(0, source.IndexOf("</table></div>"));

            string[] ShowTimesSplit = Regex.Split(source.Substring(30), "<th scope=\"row\" align=\"right\">");

            if (ShowTimesSplit.Length == 0) return;

            // Pieces are read in pairs: the day label, then that day's times. A last day label
            // with no times after it is left out.
            for (int i = 0; i + 1 < ShowTimesSplit.Length; i += 2)
            {
                // Example: a day piece "Mon</th>" gives the day "Mon", and a times piece
                // "<td>12:00</td><td>15:00</td></tr>" gives "\t12:00\t15:00", with one tab before
                // each time.
                clsShowtime ShowTime = new clsShowtime();
                ShowTime.MovieID = MovieID;
                ShowTime.TheatreID = TheatreID;
                ShowTime.MovieName = MovieName;

                //Set the day
                ShowTime.ShowTimeDay = ShowTimesSplit[i].Substring(0, ShowTimesSplit[i].IndexOf("</th>"));
                //Set the showtimes
                ShowTime.ShowTimeTimes = ShowTimesSplit[i + 1].Replace("</th>", "").Replace("</td>", "").Replace("</tr>", "").Replace("<tr>", "").Replace("</table>", "").Replace("<td>", "\t");

                //Add the showtime
                ShowTimes.Add(ShowTime);
            }
        }

        /// <summary>
        /// Sets the URL on every film entry with this ID, not just the first one.
        /// </summary>
        static void SetMovieURL(int MovieID, string URL)
        {
            foreach (clsMovie _movie in Movies)
            {
                if (_movie.MovieID == MovieID) _movie.MovieURL = URL;
            }
        }

        #endregion

        /// <summary>
        /// Appends Text to FileName in the application folder, creating the file if needed. Each
        /// call opens and closes its own writer.
        /// </summary>
        internal static void WriteFile(string FileName, string Text)
        {
            string appPath = clsSupport.GetAppPath() + "\\" + FileName;
            System.IO.TextWriter writer = new System.IO.StreamWriter(appPath, true);
            writer.Write(Text);
            writer.Close();
            writer.Dispose();
        }
    }
}
