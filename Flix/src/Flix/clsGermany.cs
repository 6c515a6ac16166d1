#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;

#endregion

namespace Flix
{
    internal static class clsGermany
    {
        private static List<clsMovieTheatre> Theatres = new List<clsMovieTheatre>();
        private static List<clsMovie> Movies = new List<clsMovie>();
        private static List<clsShowtime> ShowTimes = new List<clsShowtime>();
        private static string PageSource = "";
        
        private static frmMain MainForm = null;
        private static clsCore Core = null;

        #region SetMainForm

        /// <summary>
        /// Must be called before GetTheatres; every step reports progress through MainForm, and
        /// GetMovieInfo reads Core.Posters.
        /// </summary>
        internal static void SetMainForm(frmMain mf, clsCore core)
        {
            MainForm = mf;
            Core = core;
        }

        #endregion

        #region GetTheatres

        /// <summary>
        /// Runs the whole lookup: theatres, then films from the same page, then showtimes, then
        /// film details, each saved as it completes. StatusCode holds the HTTP code, or 99 when the
        /// page lists no theatres.
        /// </summary>
        internal static void GetTheatres(string _postCode, out int StatusCode)
        {
            Theatres.Clear();               //clear existing theatres
            // The theatre table is already empty when any of the early returns below is taken.
            clsDatabase.tbTheatres.Clear(); //clear theatres in db

            string source = "";

            // validate & trim string
            string PCode = clsSupport.UKPostcodeRegex(_postCode.ToUpper());

            // if it is a valid code then replace the initial space with a + 4 use in the URL, otherwise assume it just some text
            if (PCode != "")
            {
                // Makes the space URL-safe, e.g. "X1 2Y" becomes "X1+2Y".
                PCode = PCode.Replace(' ', '+');
                MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + PCode);
                source = clsSupport.GetPageSource("http://de.movies.yahoo.com/cinemas/index.html?sp=sel&zip=" + PCode.ToUpper(), out StatusCode);
                if (StatusCode != 200 || source == "")
                {
                    // if we did not receive a postcode then they may have given a partial postcode (first part), so try searching again with just it....
                    int sep = PCode.IndexOf('+');
                    // Keeps only the part before '+', so "X1+2Y" is retried as "X1".
                    if (sep > 0) PCode = PCode.Substring(0, sep);
                    MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + PCode);
                    source = clsSupport.GetPageSource("http://de.movies.yahoo.com/cinemas/index.html?sp=sel&zip=" + PCode.ToUpper(), out StatusCode);
                }
            }
            else
            {
                // Text that is not a postcode is sent as typed, only uppercased in the URL.
                PCode = _postCode;
                MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + PCode);
                source = clsSupport.GetPageSource("http://de.movies.yahoo.com/cinemas/index.html?sp=sel&zip=" + PCode.ToUpper(), out StatusCode);
            }

            //if the list is empty
            if (StatusCode != 200 || source == "") return;

            // A page without the theatre dropdown yields 99, which tells it apart from a failed
            // request (any non-200 code or an empty page).
            if (!source.Contains("Alle Kinos"))
            {
                StatusCode = 99;
                return; //that at least 1 theatre was included in the source
            }

            // The untrimmed page is kept because the film dropdown ("Alle Filme") is parsed from
            // this same page later. The local copy is cut down to the theatre list below.
            PageSource = source;

            //-----------------------------------------------------------------------------------

            // replace to enable behave in split
            string opt = "<option value=\"\">Alle Kinos</option>";

            //get rid of all the html before this point
            source = source.Remove(0, source.IndexOf(opt) + opt.Length);
            //get rid of all the html after this point
            source = source.Remove(source.IndexOf("</select>"), source.Length - source.IndexOf("</select"));
            //remove all the returns and html breaks from the string so we can split it easier (wont be badly effected on the database this way)
            source = source.Replace("\n", "").Replace("> <", "><");
            //split all the theatres into an array (one theatre per element)
            string[] theatres = Regex.Split(source, "</option>");

            //-----------------------------------------------------------------------------------

            string currentRegion = "";

            // Option texts come in three kinds. A "---" header sets the region for the theatres
            // that follow it (text up to the last ':', "---Nord:" gives "Nord"). Disabled options
            // are skipped, and all others are theatres.
            for (int i = 0; i < theatres.Length; i++)
            {
                MainForm.SetProgressBar(0, theatres.Length, i);

                try
                {
                    if (theatres[i].Contains("---"))
                    {
                        Regex rx = new Regex("(?<=---).*(?=:)", RegexOptions.Singleline);
                        Match m = rx.Match(theatres[i]);

                        if (m.Success) currentRegion = m.Value;
                    }
                    else if (!theatres[i].Contains("<option disabled"))
                    {
                        clsMovieTheatre t = new clsMovieTheatre();

                        // Extracting theatre ID
                        Regex rx = new Regex("(?<=<option value=\").*(?=\")", RegexOptions.Singleline);
                        Match m = rx.Match(theatres[i]);

                        // A non-numeric value makes Convert.ToInt32 throw. The catch below logs
                        // it, skips that option and carries on.
                        if (m.Success)
                            t.TheatreID = Convert.ToInt32(m.Value);
                        else
                        {
                            // This leaves the whole loop, not just this element, but theatres
                            // already added are still saved below. The text after the final
                            // "</option>" has no option value, so the list normally ends here.
                            break; // as no TheatreID then nothing to store, if this goes wrong all other data is pointless
                        }

                        // Extracting theatre name and description
                        Regex namerx = new Regex("(?<=\">).*", RegexOptions.Singleline);
                        // Both `" >` and `">` are made to match; the name is everything after
                        // them.
                        Match namem = namerx.Match(theatres[i].Replace("\" >", "\">"));

                        if (namem.Success)
                        {
                            t.TheatreName = namem.Value;
                            t.TheatreDescription = namem.Value; // for the moment we will use the same as name
                        }
                        else
                        {
                            // A failed Match has an empty Value, so the name ends up empty.
                            t.TheatreName = namem.Value;    // if nothing found use first line
                            t.TheatreDescription = "";      // if we didnt find a name, then why bother
                        }

                        MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATREINFO") + t.TheatreName);

                        // getting theatre info
                        string TheatrePhone = "";
                        string TheatreAddress = "";
                        string TheatreScreens = "";
                        string TheatreSound = "";
                        // This is one extra page request per theatre.
                        GetTheatreInfo(t.TheatreID, out TheatrePhone, out TheatreAddress, out TheatreScreens, out TheatreSound);

                        t.TheatrePhone = TheatrePhone;
                        t.TheatreAddress = TheatreAddress;
                        t.TheatreScreens = TheatreScreens;
                        t.TheatreSound = TheatreSound;
                        // In GetShowTimes only theatres and films with equal Region are paired.
                        t.Region = currentRegion;

                        Theatres.Add(t);


                    }
                }
                catch (Exception ex)
                {
                    clsSupport.LogError(ex, "Getting theatre info");
                    MainForm.SetProgressLabel(clsLanguage.GetMessage("ERRORPARSING"));
                }
            }

            foreach (clsMovieTheatre t in Theatres)
                t.SaveToDatabase();

            //-----------------------------------------------------------------------------------

            GetMovieIndexes(PageSource);
            // GetShowTimes must run before GetMovieInfo, because each showtime page is where
            // SetMovieURL fills in MovieURL, and GetMovieInfo builds its request from that URL.
            GetShowTimes();

            int i2 = 0;
            foreach (clsMovie m in Movies)
            {
                MainForm.SetProgressBar(0, Movies.Count, i2);
                i2++;

                // "&amp;" is turned into "&" only for display; the stored name keeps the entity.
                MainForm.SetProgressLabel(clsLanguage.GetMessage("GETMOVIEINFO") + m.MovieName.Replace("amp;", "&"));
                GetMovieInfo(m);
            }

            foreach (clsMovie m in Movies)
                m.SaveToDatabase();

            MainForm.SetProgressLabel(clsLanguage.GetMessage("SAVINGDATA"));
            clsDatabase.SaveData();
        }

        #endregion

        #region GetTheatreInfo

        /// <summary>
        /// Extracts Theatre phone number, address and screen info
        /// </summary>
        /// <param name="TheatreID">Theatre ID</param>
        /// <param name="_phone">out - Theatre Phone</param>
        /// <param name="_address">out - Theatre Address</param>
        /// <param name="_numScreens">out - Theatre Screens</param>
        /// <param name="_sound">out - Theatre Sound</param>
        private static void GetTheatreInfo(int TheatreID, out string _phone, out string _address, out string _numScreens, out string _sound)
        {
            // Out parameters must be set before the early return; fields not found on the page
            // stay empty.
            _phone = "";
            _address = "";
            _numScreens = "";
            _sound = "";

            int StatusCode; // only needed for return value, atm its useless 

            string URL = "http://de.movies.yahoo.com/kino/info-mov-" + TheatreID + ".html";
            string source = clsSupport.GetPageSource(URL, out StatusCode);

            if (StatusCode != 200 || source == "") return;

            // Once newlines are gone the page is a single line, so the greedy phone pattern runs
            // to the last address paragraph. Collapsing "> <" lets the patterns expect adjacent
            // tags.
            source = source.Replace("\n", "");  //get rid of all the returns in the page
            source = source.Replace("> <", "><");  //get rid of all the returns in the page

            //-----------------------------------------------------------------------------------

            Regex rx1 = new Regex("(?<=</li><p>).*(?=</p><p class=\"cineaddress\">)");
            Match m1 = rx1.Match(source);

            if (m1.Success)
                _phone = m1.Value;

            //--------------

            Regex rx2 = new Regex("(?<=<p class=\"cineaddress\">).*?(?=</p>)", RegexOptions.Singleline);
            Match m2 = rx2.Match(source);

            if (m2.Success)
                _address = m2.Value.Replace("<br /> ", "\r\n").Replace("<br />", "\r\n");

            //--------------

            Regex rx3 = new Regex("(?<=<dt>Leinwände</dt><dd>).*?(?=</dd><dt>)", RegexOptions.Singleline);
            Match m3 = rx3.Match(source);

            if (m3.Success)
                _numScreens = m3.Value;

            //--------------
            
            Regex rx4 = new Regex("(?<=<dt>Ton</dt><dd>).*?(?=</dd>)", RegexOptions.Singleline);
            Match m4 = rx4.Match(source);

            if (m4.Success)
                _sound = m4.Value;

        }

        #endregion

        #region GetMovieIndexes

        /// <summary>
        /// Extracts names of all movies from a Yahoo page source and stores to Movies class.
        /// </summary>
        /// <param name="_source">Webpage Source</param>
        private static void GetMovieIndexes(string _source)
        {
            Movies.Clear();                 //clear existing movies
            clsDatabase.tbMovies.Clear(); //clear movies in db

            MainForm.SetProgressLabel(clsLanguage.GetMessage("GETMOVIES"));

            // replace to enable behave in split
            string opt = "<option value=\"\">Alle Filme</option>";

            //get rid of all the html before this point
            _source = _source.Remove(0, _source.IndexOf(opt) + opt.Length);
            //get rid of all the html after this point
            _source = _source.Remove(_source.IndexOf("</select>"), _source.Length - _source.IndexOf("</select"));
            //remove all the returns and html breaks from the string so we can split it easier (wont be badly effected on the database this way)
            _source = _source.Replace("\n", "").Replace("> <", "><");
            //split all the movies into an array (one movie per element)
            string[] movies = Regex.Split(_source, "</option>");

            //-----------------------------------------------------------------------------------
            // Selecting <select COUNTRIES="107/85/-2">
            //                 <option value="154/-1/-2">Alle Filme</option>
            //                  <option value=""></option>
            //                  <option disabled="disabled">Aktuelle Filme:</option>
            //                  <option value="432/-1/-2">&nbsp;&nbsp;&nbsp;Ladybugs - Das Marienkäfer-Ballett</option>
            //                  <option value="432/-1/-2">&nbsp;&nbsp;&nbsp;Ladybugs - Das Marienkäfer-Ballett</option>
            // -----------------------------

            string currentRegion = "";

            for (int i = 0; i < movies.Length; i++)
            {
                MainForm.SetProgressBar(0, movies.Length, i);
                clsMovie m = new clsMovie();

                try
                {
                    if (movies[i].Contains("---"))
                    {
                        Regex rx = new Regex("(?<=---).*(?=:)", RegexOptions.Singleline);
                        Match mf = rx.Match(movies[i]);

                        if (mf.Success) currentRegion = mf.Value;
                    }
                    else if (!movies[i].Contains("<option disabled"))
                    {
                        // Extracting Movie ID
                        Regex rx = new Regex("(?<=<option value=\").*(?=\")", RegexOptions.Singleline);
                        Match mi = rx.Match(movies[i]);

                        // Unlike the theatre loop, this returns from the method; movies already
                        // added are kept. The text after the last "</option>" has no value and
                        // ends the loop here.
                        if (mi.Success)
                            m.MovieID = Convert.ToInt32(mi.Value);
                        else
                            return; // as no MovieID then nothing to store, if this goes wrong all other data is pointless

                        // Extracting movie name
                        Regex namerx = new Regex("(?<=\">).*", RegexOptions.Singleline);
                        Match namem = namerx.Match(movies[i].Replace("\" >", "\">"));

                        if (namem.Success)
                        {
                            m.MovieName = namem.Value;
                        }
                        else
                        {
                            m.MovieName = ""; // if nothing found leave empty
                        }

                        // save the region
                        m.Region = currentRegion;
                        Movies.Add(m);
                    }


                }
                catch (Exception ex)
                {
                    clsSupport.LogError(ex, "Getting movie index list");
                }
            }
        }

        #endregion

        #region GetMovieInfo

        /// <summary>
        /// Extracts all information for a specified movie
        /// </summary>
        /// <param name="_movie">Movie</param>
        private static void GetMovieInfo(clsMovie _movie)
        {
            int StatusCode; // only needed for return value, atm its useless 

            // MovieURL is a site-relative path taken from a showtime page.
            string URL = "http://de.movies.yahoo.com" + _movie.MovieURL;
            string source = clsSupport.GetPageSource(URL, out StatusCode);

            if (StatusCode != 200 || source == "") return;

            //-----------------------------------------------------------------------------------

            // Movie Synopsis
            Regex rx = new Regex("(?<=<h3>Inhalt</h3>).*</p>", RegexOptions.Singleline);
            Match m = rx.Match(source);

            if (m.Success)
            {
                // The greedy match runs to and takes in the last "</p>", so it is cut back to the
                // first paragraph after "<p>" (3 characters).
                string temp = m.Value.Substring(m.Value.IndexOf("<p>") + 3);
                temp = temp.Substring(0, temp.IndexOf("</p>"));
                _movie.MovieSynopsis = temp;
            } else
            {
                // The German placeholders are stored just like real values.
                _movie.MovieSynopsis = "Synopsis nicht gefunden";
            }

            //-----------------------------------------------------------------------------------

            // Extracting movie cast
            Regex rx2 = new Regex("(?<=<dt>Besetzung</dt>).*?(?=<dt>)", RegexOptions.Singleline);
            Match m2 = rx2.Match(source);

            if (m2.Success)
            {
                // Newlines are not stripped in this method, so the patterns use Singleline and the
                // "\n" pieces are skipped. A piece "X, Y" adds "X, ". Pieces without a comma add
                // nothing, so the cast can end up empty instead of the placeholder.
                string temp = m2.Value.Replace("<dd>", "").Replace("</a>", "");
                string[] temppersons = temp.Split('>');
                temp = "";

                foreach (string person in temppersons)
                {
                    if (!person.StartsWith("<a href"))
                        if (person != "\n")
                        {
                            if (person.Contains(','))
                                temp = temp + person.Substring(0, person.IndexOf(',')) + ", ";
                            temp = temp.Replace("</dd", "");
                        }
                }
                // Drops the separator left after the last name.
                if (temp.EndsWith(", ")) temp = temp.Substring(0, temp.Length - 2);
                _movie.MovieCast = temp;
            } else
            {
                _movie.MovieCast = "Akteure nicht gefunden";
            }

            //-----------------------------------------------------------------------------------

            // Movie runtime (Filmlänge)
            Regex rx3 = new Regex("(?<=<dt>Filmlänge</dt><dd>).*?(?=</dd><dt>)", RegexOptions.Singleline);
            Match m3 = rx3.Match(source);

            if (m3.Success)
            {
                _movie.MovieRuntime = m3.Value;
            }
            else
            {
                _movie.MovieRuntime = "Dauer nicht gefunden";
            }

            // If we want to store poster image...
            if (Core.Posters)
            {
                //------------------------------------------------------------------------

                Regex rx4 = new Regex("(?<=<img src=\").*(?=\" width='80')", RegexOptions.Singleline);
                Match m4 = rx4.Match(source);

                if (m4.Success)
                {
                    string imageURL = m4.Value;

                    try // Getting image
                    {
                        System.Net.HttpWebRequest webreq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(imageURL);
                        // The response is closed however the read ends. The body is read to its
                        // end, so a reply without a Content-Length is read as well.
                        using (System.Net.HttpWebResponse webres = (System.Net.HttpWebResponse)webreq.GetResponse())
                        {
                            Stream stream = webres.GetResponseStream();
                            MemoryStream body = new MemoryStream();
                            stream.CopyTo(body);
                            _movie.MoviePoster = body.ToArray();
                        }

                    }
                    catch (Exception ex)
                    {
                        clsSupport.LogError(ex, "Trying to download poster");
                    }
                }            
            }

            //-----------------------------------------------------------------------------------
        }

        #endregion

        #region GetShowTimes

        /// <summary>
        /// Extracts all movie showtimes for the movies and theatres already collected.
        /// </summary>
        private static void GetShowTimes()
        {
            ShowTimes.Clear();
            clsDatabase.tbShowtimes.Clear(); //clear showtimes in db

            MainForm.SetProgressLabel(clsLanguage.GetMessage("GETSHOWTIMES"));

            // There is one request per theatre-film pair in the same region; e.g. 3 theatres and
            // 10 films in one region cost 30 requests. The progress bar restarts for each theatre.
            foreach (clsMovieTheatre t in Theatres)
            {
                int i = 0;
                foreach (clsMovie m in Movies)
                {
                    MainForm.SetProgressBar(0, Movies.Count, i);

                    if (t.Region == m.Region)
                    {
                        MainForm.SetProgressLabel(m.MovieName.Replace("amp;", "&") + " @ " + t.TheatreName);
                        GetShowTimesForMovieAndTheatre(m.MovieID, t.TheatreID, m.MovieName);
                    }
                    i++;
                }
            }

            //combined loop for increased speed and less redundant code
            foreach (clsShowtime s in ShowTimes) s.SaveToDatabase();

            clsDatabase.SaveData();
            MainForm.SetProgressLabel("Showtimes done");
        }

        /// <summary>
        /// Extracts showtimes for a specified movie and theatre
        /// </summary>
        /// <param name="MovieID">Cinema Movie ID</param>
        /// <param name="TheatreID">Cinema Theatre ID</param>
        /// <param name="MovieName">Movie Name</param>
        private static void GetShowTimesForMovieAndTheatre(int MovieID, int TheatreID, string MovieName)
        {
            string URL = "http://de.movies.yahoo.com/cinemas/index.html?mid=" + MovieID + "&cid=" + TheatreID + "&sp=mov";

            int StatusCode; // only needed for return value, atm its useless

            string source = clsSupport.GetPageSource(URL, out StatusCode);

            if (StatusCode != 200 || source == "") return;

            // Dropping rowspan and normalising tag spacing lets the row-header split string match
            // exactly.
            source = source.Replace("\n", "").Replace("> <", "><").Replace("\" >", "\">").Replace(" rowspan=\"2\"", "");

            // Get MovieURL - 12/02/2007
            Regex rx = new Regex("(?<=<h4><a href=\").*(?=\">.*</h4>)", RegexOptions.Singleline);
            Match m = rx.Match(source);

            if (m.Success) SetMovieURL(MovieID, m.Value);


            if(source.Contains("Es konnten keine Vorstellungen von")) return;
            // A page without the showtimes table (an error or a changed page) has none to read.
            if (!source.Contains("<th scope") || !source.Contains("</table></div>")) return;

            source = source.Substring(source.IndexOf("<th scope"));
            source = source.Substring(0, source.IndexOf("</table></div>"));

            // Elements are read in pairs: the even one gives the day (text up to "</th>") and the
            // next one gives that day's times. A last day with no times after it is left out.
            string[] times = Regex.Split(source.Substring(30), "<th scope=\"row\" align=\"right\">");

            if (times.Length == 0) return;

            for (int i = 0; i + 1 < times.Length; i += 2)
            {
                clsShowtime s = new clsShowtime();
                s.MovieID = MovieID;
                s.TheatreID = TheatreID;
                s.MovieName = MovieName;
                s.ShowTimeDay = times[i].Substring(0, times[i].IndexOf("</th>"));

                // Each cell start becomes a tab, so the times are stored tab-separated; the
                // "(V.O)" marker is removed.
                s.ShowTimeTimes = times[i + 1].Replace("</th>", "").Replace("</td>", "").Replace("</tr>", "").Replace("<tr>", "").Replace("</table>", "").Replace("<td>", "\t").Replace(" <span style=\"font-size:75%\">(V.O)</span>", "");

                ShowTimes.Add(s);
            }
        }

        /// <summary>
        /// Every movie with this ID gets the URL, since the same film can be listed more than once.
        /// Each showtime page for that film overwrites it, so the last one fetched wins.
        /// </summary>
        private static void SetMovieURL(int MovieID, string URL)
        {
            foreach (clsMovie m in Movies)
                if (m.MovieID == MovieID) m.MovieURL = URL;
        }

        #endregion

        #region WriteFile (used for log reading)

        /// <summary>
        /// Writes a string to a file
        /// </summary>
        /// <param name="FileName">File Name</param>
        /// <param name="Text">Text to Write</param>
        internal static void WriteFile(string FileName, string Text)
        {
            string path = clsSupport.GetAppPath() + "\\" + FileName;
            // Opens in append mode, so text is added to an existing file, which is created if
            // missing.
            TextWriter writer = new StreamWriter(path, true);
            writer.Write(Text);
            writer.Close();
            writer.Dispose();
        }

        #endregion

    }
}
