/*
 * Downloads French cinema listings for a postcode and stores cinemas, films and showtimes through
 * clsDatabase. GetTheatres drives the whole run: it fetches the search page and parses its cinema
 * list into clsMovieTheatre records, fetching a detail page for each. It then reads the film list
 * from the same page, fetches one showtime page per cinema and film sharing a region, and finally
 * fetches each film's own page. The static lists Theatres, Movies and ShowTimes carry results
 * between these steps and are cleared at the start of each step that fills them. SetMainForm must
 * be called first, since every step reports progress through MainForm and poster downloads read
 * Core.
 */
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
    /// <summary>
    /// The French listings, read as clsGermany reads the German ones: the same site on its French
    /// host, with French page labels.
    /// </summary>
    internal static class clsFrance
    {
        /// <summary>
        /// Filled by GetTheatres and read by GetShowTimes, which pairs each cinema with the films
        /// of the same region.
        /// </summary>
        private static List<clsMovieTheatre> Theatres = new List<clsMovieTheatre>();
        /// <summary>
        /// Filled by GetMovieIndexes; GetShowTimes sets each film's MovieURL through SetMovieURL,
        /// and GetMovieInfo then fills in the remaining details.
        /// </summary>
        private static List<clsMovie> Movies = new List<clsMovie>();
        private static List<clsShowtime> ShowTimes = new List<clsShowtime>();
        /// <summary>
        /// Keeps the untrimmed search page, because GetTheatres cuts its own copy down to the
        /// cinema list while GetMovieIndexes needs the full page to find the film list.
        /// </summary>
        private static string PageSource = "";

        private static frmMain MainForm = null;
        private static clsCore Core = null;

        #region SetMainForm

        /// <summary>
        /// Must run before GetTheatres, because the rest of the class calls through MainForm and
        /// reads Core.Posters.
        /// </summary>
        internal static void SetMainForm(frmMain mf, clsCore core)
        {
            MainForm = mf;
            Core = core;
        }

        #endregion

        #region GetTheatres

        /// <summary>
        /// StatusCode returns the status from the last clsSupport.GetPageSource call, or 99 when a
        /// page loaded but holds no cinema list. In either failure case the method returns after
        /// clearing the stored cinemas, and nothing else is fetched.
        /// </summary>
        internal static void GetTheatres(string _postCode, out int StatusCode)
        {
            Theatres.Clear();
            clsDatabase.tbTheatres.Clear();

            string source = "";

            // A non-empty result from clsSupport.UKPostcodeRegex has its spaces turned into '+'
            // for the query. If that search fails, only the part before the first '+' is retried,
            // so "AB1 2CD" is tried as "AB1+2CD" and then as "AB1". Any other input is sent as
            // typed, upper-cased.
            string PCode = clsSupport.UKPostcodeRegex(_postCode.ToUpper());

            if (PCode != "")
            {
                PCode = PCode.Replace(' ', '+');
                MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + PCode);
                source = clsSupport.GetPageSource("http://fr.movies.yahoo.com/cinemas/index.html?sp=sel&zip=" + PCode.ToUpper(), out StatusCode);
                if (StatusCode != 200 || source == "")
                {
                    int sep = PCode.IndexOf('+');
                    if (sep > 0) PCode = PCode.Substring(0, sep);
                    MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + PCode);
                    source = clsSupport.GetPageSource("http://fr.movies.yahoo.com/cinemas/index.html?sp=sel&zip=" + PCode.ToUpper(), out StatusCode);
                }
            }
            else
            {
                PCode = _postCode;
                MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + PCode);
                source = clsSupport.GetPageSource("http://fr.movies.yahoo.com/cinemas/index.html?sp=sel&zip=" + PCode.ToUpper(), out StatusCode);
            }

            if (StatusCode != 200 || source == "") return;

            // A page without the 'Tous les cinémas' option is not a listing page; the value 99
            // lets the caller tell this apart from a failed fetch.
            if (!source.Contains("Tous les cinémas"))
            {
                StatusCode = 99;
                return;
            }

            PageSource = source;

            string opt = "<option value=\"\">Tous les cinémas</option>";

            // Keeps only the text between the all-cinemas option and the end of its select, then
            // flattens newlines so that each split piece holds one option.
            source = source.Remove(0, source.IndexOf(opt) + opt.Length);
            source = source.Remove(source.IndexOf("</select>"), source.Length - source.IndexOf("</select"));
            source = source.Replace("\n", "").Replace("> <", "><");
            string[] theatres = Regex.Split(source, "</option>");

            string currentRegion = "";

            for (int i = 0; i < theatres.Length; i++)
            {
                MainForm.SetProgressBar(0, theatres.Length, i);

                try
                {
                    // Options containing '---' are region headings. The text between '---' and the
                    // last colon becomes the region of every cinema after it, until the next
                    // heading.
                    if (theatres[i].Contains("---"))
                    {
                        Regex rx = new Regex("(?<=---).*(?=:)", RegexOptions.Singleline);
                        Match m = rx.Match(theatres[i]);

                        if (m.Success) currentRegion = m.Value;
                    }
                    else if (!theatres[i].Contains("<option disabled"))
                    {
                        // Disabled options are skipped, and any other piece becomes a cinema.
                        clsMovieTheatre t = new clsMovieTheatre();

                        // The ID is everything between value=" and the piece's last quote. A
                        // non-numeric ID makes Convert.ToInt32 throw, which the catch below logs,
                        // skipping only that option.
                        Regex rx = new Regex("(?<=<option value=\").*(?=\")", RegexOptions.Singleline);
                        Match m = rx.Match(theatres[i]);

                        if (m.Success)
                            t.TheatreID = Convert.ToInt32(m.Value);
                        else
                        {
                            // The first piece with no option value ends the loop, which drops the
                            // leftover text after the final </option>.
                            break;
                        }

                        // The name is everything after the option's closing '">', once a space
                        // before '>' has been removed; the same text also serves as the
                        // description.
                        Regex namerx = new Regex("(?<=\">).*", RegexOptions.Singleline);
                        Match namem = namerx.Match(theatres[i].Replace("\" >", "\">"));

                        if (namem.Success)
                        {
                            t.TheatreName = namem.Value;
                            t.TheatreDescription = namem.Value;
                        }
                        else
                        {
                            t.TheatreName = namem.Value;
                            t.TheatreDescription = "";
                        }

                        MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATREINFO") + t.TheatreName);

                        string TheatrePhone = "";
                        string TheatreAddress = "";
                        string TheatreScreens = "";
                        string TheatreSound = "";
                        // Fetches one detail page per cinema, so a list of N cinemas costs N extra
                        // requests before any films are read.
                        GetTheatreInfo(t.TheatreID, out TheatrePhone, out TheatreAddress, out TheatreScreens, out TheatreSound);

                        t.TheatrePhone = TheatrePhone;
                        t.TheatreAddress = TheatreAddress;
                        t.TheatreScreens = TheatreScreens;
                        t.TheatreSound = TheatreSound;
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

            // Cinemas are saved only after every option has been parsed.
            foreach (clsMovieTheatre t in Theatres)
                t.SaveToDatabase();

            // The film list comes from the same search page. Showtimes are fetched before film
            // details because GetShowTimesForMovieAndTheatre supplies each film's MovieURL, which
            // GetMovieInfo needs.
            GetMovieIndexes(PageSource);
            GetShowTimes();

            int i2 = 0;
            foreach (clsMovie m in Movies)
            {
                MainForm.SetProgressBar(0, Movies.Count, i2);
                i2++;

                MainForm.SetProgressLabel(clsLanguage.GetMessage("GETMOVIEINFO") + m.MovieName.Replace("amp;", "&"));
                GetMovieInfo(m);
            }

            // Films are saved after their details are filled in; SaveData then writes all tables.
            foreach (clsMovie m in Movies)
                m.SaveToDatabase();

            MainForm.SetProgressLabel(clsLanguage.GetMessage("SAVINGDATA"));
            clsDatabase.SaveData();
        }

        #endregion

        #region GetTheatreInfo

        /// <summary>
        /// Every out value starts empty and stays empty when the page fails or its pattern is
        /// absent.
        /// </summary>
        private static void GetTheatreInfo(int TheatreID, out string _phone, out string _address, out string _numScreens, out string _sound)
        {
            _phone = "";
            _address = "";
            _numScreens = "";
            _sound = "";

            int StatusCode;

            string URL = "http://fr.movies.yahoo.com/cinema/info-mov-" + TheatreID + ".html";
            string source = clsSupport.GetPageSource(URL, out StatusCode);

            if (StatusCode != 200 || source == "") return;

            // Newlines are removed and '> <' is closed up so the patterns below can match across
            // the page's original lines.
            source = source.Replace("\n", "");
            source = source.Replace("> <", "><");

            // The phone is the paragraph just before the cineaddress paragraph.
            Regex rx1 = new Regex("(?<=</li><p>).*(?=</p><p class=\"cineaddress\">)");
            Match m1 = rx1.Match(source);

            if (m1.Success)
                _phone = m1.Value;

            Regex rx2 = new Regex("(?<=<p class=\"cineaddress\">).*?(?=</p>)", RegexOptions.Singleline);
            Match m2 = rx2.Match(source);

            // Line breaks in the address become CRLF.
            if (m2.Success)
                _address = m2.Value.Replace("<br /> ", "\r\n").Replace("<br />", "\r\n");

            // 'Salles' labels the screen count and 'Son' the sound system; each takes the shortest
            // text up to the next closing tag.
            Regex rx3 = new Regex("(?<=<dt>Salles</dt><dd>).*?(?=</dd><dt>)", RegexOptions.Singleline);
            Match m3 = rx3.Match(source);

            if (m3.Success)
                _numScreens = m3.Value;

            Regex rx4 = new Regex("(?<=<dt>Son</dt><dd>).*?(?=</dd>)", RegexOptions.Singleline);
            Match m4 = rx4.Match(source);

            if (m4.Success)
                _sound = m4.Value;

        }

        #endregion

        #region GetMovieIndexes

        /// <summary>
        /// Parses the film select list the same way GetTheatres parses the cinema list, giving each
        /// clsMovie an ID, a name and a region. Unlike the cinema loop, a piece without an option
        /// value ends the whole method.
        /// </summary>
        private static void GetMovieIndexes(string _source)
        {
            Movies.Clear();
            clsDatabase.tbMovies.Clear();

            MainForm.SetProgressLabel(clsLanguage.GetMessage("GETMOVIES"));

            string opt = "<option value=\"\">Tous les films</option>";

            // The full page is passed in, so the cut starts at the 'Tous les films' option rather
            // than at the cinema one.
            _source = _source.Remove(0, _source.IndexOf(opt) + opt.Length);
            _source = _source.Remove(_source.IndexOf("</select>"), _source.Length - _source.IndexOf("</select"));
            _source = _source.Replace("\n", "").Replace("> <", "><");
            string[] movies = Regex.Split(_source, "</option>");

            string currentRegion = "";

            for (int i = 0; i < movies.Length; i++)
            {
                MainForm.SetProgressBar(0, movies.Length, i);
                clsMovie m = new clsMovie();

                try
                {
                    // A region heading sets the region of the films that follow it, using the same
                    // rule as for cinemas.
                    if (movies[i].Contains("---"))
                    {
                        Regex rx = new Regex("(?<=---).*(?=:)", RegexOptions.Singleline);
                        Match mf = rx.Match(movies[i]);

                        if (mf.Success) currentRegion = mf.Value;
                    }
                    else if (!movies[i].Contains("<option disabled"))
                    {
                        Regex rx = new Regex("(?<=<option value=\").*(?=\")", RegexOptions.Singleline);
                        Match mi = rx.Match(movies[i]);

                        if (mi.Success)
                            m.MovieID = Convert.ToInt32(mi.Value);
                        else
                            return;

                        Regex namerx = new Regex("(?<=\">).*", RegexOptions.Singleline);
                        Match namem = namerx.Match(movies[i].Replace("\" >", "\">"));

                        if (namem.Success)
                        {
                            m.MovieName = namem.Value;
                        }
                        else
                        {
                            m.MovieName = "";
                        }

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
        /// Fills in the synopsis, cast, runtime and, optionally, the poster from the film's page.
        /// Each text field falls back to a French 'introuvable' phrase when its pattern is missing,
        /// but a failed fetch leaves every field untouched.
        /// </summary>
        private static void GetMovieInfo(clsMovie _movie)
        {
            int StatusCode;

            // MovieURL is a site-relative path set by SetMovieURL during GetShowTimes.
            string URL = "http://fr.movies.yahoo.com" + _movie.MovieURL;
            string source = clsSupport.GetPageSource(URL, out StatusCode);

            if (StatusCode != 200 || source == "") return;

            // Takes the first paragraph after the Synopsis heading, from its '<p>' to the next
            // '</p>'.
            Regex rx = new Regex("(?<=<h3>Synopsis</h3>).*</p>", RegexOptions.Singleline);
            Match m = rx.Match(source);

            if (m.Success)
            {
                string temp = m.Value.Substring(m.Value.IndexOf("<p>") + 3);
                temp = temp.Substring(0, temp.IndexOf("</p>"));
                _movie.MovieSynopsis = temp;
            } else
            {
                _movie.MovieSynopsis = "Synopsis introuvable";
            }

            // The cast is the text between the Distribution heading and the next <dt>.
            Regex rx2 = new Regex("(?<=<dt>Distribution</dt>).*?(?=<dt>)", RegexOptions.Singleline);
            Match m2 = rx2.Match(source);

            if (m2.Success)
            {
                string temp = m2.Value.Replace("<dd>", "").Replace("</a>", "");
                string[] temppersons = temp.Split('>');
                temp = "";

                // After <dd> and </a> are dropped and the text is split on '>', link openings and
                // bare newlines are skipped. A piece containing a comma adds its text before the
                // first comma plus ', ', so 'Ann Lee, <a href="x"' adds 'Ann Lee, '. The final ',
                // ' is trimmed below.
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
                if (temp.EndsWith(", ")) temp = temp.Substring(0, temp.Length - 2);
                _movie.MovieCast = temp;
            } else
            {
                _movie.MovieCast = "Distribution introuvable";
            }

            Regex rx3 = new Regex("(?<=<dt>Durée</dt><dd>).*?(?=</dd><dt>)", RegexOptions.Singleline);
            Match m3 = rx3.Match(source);

            if (m3.Success)
            {
                _movie.MovieRuntime = m3.Value;
            }
            else
            {
                _movie.MovieRuntime = "Durée introuvable";
            }

            // Posters are fetched only when the Core.Posters option is on.
            if (Core.Posters)
            {

                // The poster URL is the src of the img tag that carries width='80'.
                Regex rx4 = new Regex("(?<=<img src=\").*(?=\" width='80')", RegexOptions.Singleline);
                Match m4 = rx4.Match(source);

                if (m4.Success)
                {
                    string imageURL = m4.Value;

                    try
                    {
                        System.Net.HttpWebRequest webreq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(imageURL);
                        // The whole response body is copied into MoviePoster. Any request or read
                        // error is logged, and the film gets no new poster.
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

        }

        #endregion

        #region GetShowTimes

        /// <summary>
        /// Requests one page for every pairing of a cinema with a film in the same region, so each
        /// cinema costs as many requests as its region has films. The progress bar restarts for
        /// each cinema.
        /// </summary>
        private static void GetShowTimes()
        {
            ShowTimes.Clear();
            clsDatabase.tbShowtimes.Clear();

            MainForm.SetProgressLabel(clsLanguage.GetMessage("GETSHOWTIMES"));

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

            // All collected showtimes are saved and written in one go, after every page has been
            // read.
            foreach (clsShowtime s in ShowTimes) s.SaveToDatabase();

            clsDatabase.SaveData();
            MainForm.SetProgressLabel("Showtimes done");
        }

        /// <summary>
        /// Parses one page for a single film at a single cinema into clsShowtime entries, which it
        /// appends to ShowTimes.
        /// </summary>
        private static void GetShowTimesForMovieAndTheatre(int MovieID, int TheatreID, string MovieName)
        {
            string URL = "http://fr.movies.yahoo.com/cinemas/index.html?mid=" + MovieID + "&cid=" + TheatreID + "&sp=mov";

            int StatusCode;

            string source = clsSupport.GetPageSource(URL, out StatusCode);

            if (StatusCode != 200 || source == "") return;

            // Besides flattening the page, removing rowspan="2" lets such day headers match the
            // split pattern below.
            source = source.Replace("\n", "").Replace("> <", "><").Replace("\" >", "\">").Replace(" rowspan=\"2\"", "");

            Regex rx = new Regex("(?<=<h4><a href=\").*(?=\">.*</h4>)", RegexOptions.Singleline);
            Match m = rx.Match(source);

            // The film's link is read before the no-showtimes check, so MovieURL is still set for
            // a film with no showings at this cinema.
            if (m.Success) SetMovieURL(MovieID, m.Value);

            if(source.Contains("Aucune séance pour")) return;
            // Without a row header or the table's closing tags there is nothing to parse.
            if (!source.Contains("<th scope") || !source.Contains("</table></div>")) return;

            // Narrows the text to the showtime table, from its first row header to its end.
            source = source.Substring(source.IndexOf("<th scope"));
            source = source.Substring(0, source.IndexOf("</table></div>"));

            string[] times = Regex.Split(source.Substring(30), "<th scope=\"row\" align=\"right\">");

            if (times.Length == 0) return;

            // Pieces are read in pairs: the day is the first piece up to '</th>', and the times
            // are the second piece with its table tags removed and each '<td>' turned into a tab.
            // An odd final piece is ignored.
            for (int i = 0; i + 1 < times.Length; i += 2)
            {
                clsShowtime s = new clsShowtime();
                s.MovieID = MovieID;
                s.TheatreID = TheatreID;
                s.MovieName = MovieName;
                s.ShowTimeDay = times[i].Substring(0, times[i].IndexOf("</th>"));

                s.ShowTimeTimes = times[i + 1].Replace("</th>", "").Replace("</td>", "").Replace("</tr>", "").Replace("<tr>", "").Replace("</table>", "").Replace("<td>", "\t").Replace(" <span style=\"font-size:75%\">(V.O)</span>", "");

                ShowTimes.Add(s);
            }
        }

        /// <summary>
        /// Sets the URL on every Movies entry with this ID, which covers a film listed under
        /// several regions.
        /// </summary>
        private static void SetMovieURL(int MovieID, string URL)
        {
            foreach (clsMovie m in Movies)
                if (m.MovieID == MovieID) m.MovieURL = URL;
        }

        #endregion

        #region WriteFile (used for log reading)

        /// <summary>
        /// Appends Text unchanged to FileName in the application folder, creating the file if
        /// needed; the writer is closed after each call.
        /// </summary>
        internal static void WriteFile(string FileName, string Text)
        {
            string path = clsSupport.GetAppPath() + "\\" + FileName;
            TextWriter writer = new StreamWriter(path, true);
            writer.Write(Text);
            writer.Close();
            writer.Dispose();
        }

        #endregion

    }
}
