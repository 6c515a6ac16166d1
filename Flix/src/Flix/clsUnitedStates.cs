/*
 * Scrapes cinema listings for a postcode from Yahoo's UK film pages and stores them through
 * clsDatabase. GetTheatres drives the whole run. It reads the cinema dropdown from the search
 * result page and fetches each cinema's info page. It then parses the film dropdown from the same
 * saved page, fetches showtimes for each cinema and film pair that share a region, and finally
 * fetches each film's details and, optionally, its poster. The three static lists and PageSource
 * are shared by all these steps and are cleared at the start of each run. SetMainForm must be
 * called first, because every step reports progress through MainForm and poster loading reads
 * Core.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Microsoft.WindowsCE.Forms;
using InputPanel = Microsoft.WindowsCE.Forms.InputPanel;
using System.Drawing;
using System.IO;
using System.Net;

namespace Flix
{
    internal static class clsUnitedStates
    {
        /// <summary>
        /// Filled by GetTheatres and read by GetShowTimes, which pairs each cinema with the films
        /// of the same region.
        /// </summary>
        static List<clsMovieTheatre> Theatres = new List<clsMovieTheatre>();
        /// <summary>
        /// Filled by GetMovieIndexes; each film's MovieURL is only set later, by SetMovieURL during
        /// showtime scraping.
        /// </summary>
        static List<clsMovie> Movies = new List<clsMovie>();
        static List<clsShowtime> ShowTimes = new List<clsShowtime>();

        /// <summary>
        /// Holds the full search result page before strResult is trimmed down to the cinema
        /// options, because the film dropdown is read later from this same page.
        /// </summary>
        static string PageSource = "";

        static frmMain MainForm = null;
        static clsCore Core = null;

        /// <summary>
        /// Both references are used without null checks in every scraping step, so this must run
        /// before GetTheatres.
        /// </summary>
        internal static void SetMainForm(frmMain mf, clsCore core)
        {
            MainForm = mf;
            Core = core;
        }

        /// <summary>
        /// StatusCode carries the HTTP status of the last page request, or 99 when the page reports
        /// that no cinemas were found. Existing theatre rows are cleared before any request, so a
        /// failed run leaves the theatre list and table empty.
        /// </summary>
        internal static void GetTheatres(string _postCode, out int StatusCode)
        {
            Theatres.Clear();
            clsDatabase.tbTheatres.Clear();

            string strResult = "";

            // When the postcode helper gives a non-empty result, its spaces become '+' for the
            // query string; otherwise the input is sent exactly as typed.
            string US_Postcode = clsSupport.UKPostcodeRegex(_postCode.ToUpper());

            if (US_Postcode != "")
            {
                US_Postcode = US_Postcode.Replace(' ', '+');
                MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + US_Postcode);
                strResult = clsSupport.GetPageSource("http://uk.movies.yahoo.com/cinemas/?sp=sel&zip=" + US_Postcode.ToUpper(), out StatusCode);
                // If the full postcode query fails or returns nothing, it is retried with only the
                // part before the first '+'. For example, "AB1+2CD" becomes "AB1".
                if (StatusCode != 200 || strResult == "")
                {
                    US_Postcode = US_Postcode.Substring(0, US_Postcode.IndexOf('+'));
                    MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + US_Postcode);
                    strResult = clsSupport.GetPageSource("http://uk.movies.yahoo.com/cinemas/?sp=sel&zip=" + US_Postcode.ToUpper(), out StatusCode);
                }
            }
            else
            {
                US_Postcode = _postCode;
                MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATRE") + US_Postcode);
                strResult = clsSupport.GetPageSource("http://uk.movies.yahoo.com/cinemas/?sp=sel&zip=" + US_Postcode.ToUpper(), out StatusCode);
            }

            // On failure it returns with the StatusCode set by GetPageSource and adds no cinemas
            // or films.
            if (StatusCode != 200 || strResult == "")
                return;

            if (strResult.Contains("No cinemas were found"))
                StatusCode = 99;
            else
            {
                PageSource = strResult;

                string strToken = "<option value=\"\">All cinemas</option>";

                // Only the text between the "All cinemas" option and the closing select tag is
                // kept, so just this dropdown's options remain. Newlines are removed so that the
                // single-line '.*' patterns below can match each option.
                strResult = strResult.Remove(0, strResult.IndexOf(strToken) + strToken.Length);
                strResult = strResult.Remove(strResult.IndexOf("</select>"), strResult.Length - strResult.IndexOf("</select"));
                strResult = strResult.Replace("\n", "").Replace("> <", "><");

                // Each piece from the split holds one option and starts at its own "<option" tag.
                string[] arrOptions = Regex.Split(strResult, "</option>");
                
                string strCurrentRegion = "";

                for (int i = 0; i < arrOptions.Length; i++)
                {
                    MainForm.SetProgressBar(0, arrOptions.Length, i);

                    try
                    {
                        // Pieces containing "---" are region headers. The text between "---" and
                        // the colon becomes the region for the cinemas that follow, and
                        // GetShowTimes later compares it with each film's region.
                        if (arrOptions[i].Contains("---"))
                        {
                            Regex reRegion = new Regex(@"(?<=---).*(?=:)", RegexOptions.IgnoreCase);
                            Match matchRegion = reRegion.Match(arrOptions[i]);
                            if (matchRegion.Success)
                                strCurrentRegion = matchRegion.Value;
                        }
                        else if (!arrOptions[i].Contains("<option disabled"))
                        {                            
                            clsMovieTheatre Mt = new clsMovieTheatre();

                            // An option whose value pattern does not match ends the loop, so later
                            // options are not read. A value that is not an integer makes
                            // Convert.ToInt32 throw, which the catch below logs before moving on
                            // to the next option.
                            Regex ReTheatreID = new Regex("(?<=<option value=\").*(?=\")", RegexOptions.IgnoreCase);
                            Match TheatreIDmatch = ReTheatreID.Match(arrOptions[i]);
                            if (TheatreIDmatch.Success)
                                Mt.TheatreID = Convert.ToInt32(TheatreIDmatch.Value);
                            else
                            {
                                break;
                            }

                            // Turning '" >' into '">' lets a single pattern take everything after
                            // the tag as the name. When nothing matches, the name is empty.
                            Regex Re = new Regex("(?<=\">).*", RegexOptions.IgnoreCase);
                            Match match = Re.Match(arrOptions[i].Replace("\" >", "\">"));
                            if (match.Success)
                            {
                                Mt.TheatreName = match.Value;
                                Mt.TheatreDescription = match.Value;
                            }
                            else
                            {
                                Mt.TheatreName = match.Value;
                                Mt.TheatreDescription = "";
                            }

                            MainForm.SetProgressLabel(clsLanguage.GetMessage("GETTHEATREINFO") + Mt.TheatreName);

                            string phone = "";
                            string address = "";
                            string numScreens = "";
                            string sound = "";

                            // This makes one extra page request for each cinema.
                            GetTheatreInfo(Mt.TheatreID, out phone, out address, out numScreens, out sound);

                            Mt.TheatrePhone = phone;
                            Mt.TheatreAddress = address;
                            Mt.TheatreScreens = numScreens;
                            Mt.TheatreSound = sound;

                            Mt.Region = strCurrentRegion;
                            
                            Theatres.Add(Mt);
                        }
                    }
                    catch (Exception exc)
                    {
                        clsSupport.LogError(exc, "Getting theatre info");
                        MainForm.SetProgressLabel(clsLanguage.GetMessage("ERRORPARSING"));
                    }
                }

                // The cinemas are saved after the loop, so only those parsed without an exception
                // are stored.
                foreach (clsMovieTheatre mt in Theatres)
                {
                    mt.SaveToDatabase();
                }

                // The order matters. GetShowTimes needs Movies, and it also sets each film's
                // MovieURL, which GetMovieInfo uses to build its page address. Only films that got
                // a link from a showtimes page therefore have a real URL to fetch.
                GetMovieIndexes(PageSource);

                GetShowTimes();

                int movieProgress = 0;

                foreach (clsMovie mv in Movies)
                {
                    MainForm.SetProgressBar(0, Movies.Count, movieProgress);
                    movieProgress++;
                    // Removing "amp;" turns "&amp;" into "&" for display only. The stored name
                    // keeps it.
                    MainForm.SetProgressLabel(clsLanguage.GetMessage("GETMOVIEINFO") + mv.MovieName.Replace("amp;", "&"));
                    GetMovieInfo(mv);
                }

                foreach (clsMovie mv in Movies)
                {
                    mv.SaveToDatabase();
                }

                MainForm.SetProgressLabel(clsLanguage.GetMessage("SAVINGDATA"));

                clsDatabase.SaveData();
            }
        }

        /// <summary>
        /// All four outputs start empty. Each one stays empty if its pattern is not found, and all
        /// of them stay empty if the page request fails.
        /// </summary>
        private static void GetTheatreInfo(int TheatreID, out string _phone, out string _address, out string _numScreens, out string _sound)
        {
            _phone = "";
            _address = "";
            _numScreens = "";
            _sound = "";

            int statusCode;
            string url = "http://uk.movies.yahoo.com/cinemas/info-mov-" + TheatreID + ".html";
            string strResult = clsSupport.GetPageSource(url, out statusCode);

            if (statusCode != 200 || strResult == "")
                return;

            strResult = strResult.Replace("\n", "");
            strResult = strResult.Replace("> <", "><");

            // The phone number is taken as the paragraph that follows a closing list item and
            // comes right before the address paragraph.
            Regex rePhone = new Regex("(?<=</li><p>).*(?=</p><p class=\"cineaddress\">)");
            Match matchPhone = rePhone.Match(strResult);
            if (matchPhone.Success)
                _phone = matchPhone.Value;

            // The address's <br /> tags, with or without a following space, become CRLF line
            // breaks.
            Regex reAddress = new Regex("(?<=<p class=\"cineaddress\">).*(?=</p>)", RegexOptions.IgnoreCase);
            Match matchAddress = reAddress.Match(strResult);
            if (matchAddress.Success)
                _address = matchAddress.Value.Replace("<br /> ","\r\n").Replace("<br />", "\r\n");

            // Screens and Sound are each read up to the dt label that follows them in the page, so
            // each field depends on that next label being present.
            Regex reScreens = new Regex("(?<=<dt>Screens</dt><dd>).*(?=</dd><dt>Sound</dt>)", RegexOptions.IgnoreCase);
            Match matchScreens = reScreens.Match(strResult);
            if (matchScreens.Success)
                _numScreens = matchScreens.Value;

            Regex reSound = new Regex("(?<=<dt>Sound</dt><dd>).*(?=</dd><dt>Facilities</dt>)", RegexOptions.IgnoreCase);
            Match matchSound = reSound.Match(strResult);
            if (matchSound.Success)
                _sound = matchSound.Value;

        }

        /// <summary>
        /// Parses the film dropdown the same way GetTheatres parses the cinema dropdown, and
        /// rebuilds Movies and its table on every run.
        /// </summary>
        private static void GetMovieIndexes(string _source)
        {
            Movies.Clear();
            clsDatabase.tbMovies.Clear();

            MainForm.SetProgressLabel(clsLanguage.GetMessage("GETMOVIES"));

            string strToken = "<option value=\"\">All films</option>";

            _source = _source.Remove(0, _source.IndexOf(strToken) + strToken.Length);
            _source = _source.Remove(_source.IndexOf("</select>"), _source.Length - _source.IndexOf("</select"));
            _source = _source.Replace("\n", "").Replace("> <", "><");

            string[] arrMovies = Regex.Split(_source, "</option>");

            string currentRegion = "";

            for (int i = 0; i < arrMovies.Length; i++)
            {
                MainForm.SetProgressBar(0, arrMovies.Length, i);

                clsMovie mv = new clsMovie();

                try
                {
                    if (arrMovies[i].Contains("---"))
                    {
                        Regex reRegion = new Regex(@"(?<=---).*(?=:)", RegexOptions.IgnoreCase);
                        Match matchRegion = reRegion.Match(arrMovies[i]);
                        if (matchRegion.Success)
                            currentRegion = matchRegion.Value;
                    }
                    else if (!arrMovies[i].Contains("<option disabled"))
                    {
                        Regex Re = new Regex("(?<=<option value=\").*(?=\")", RegexOptions.IgnoreCase);
                        Match match = Re.Match(arrMovies[i]);
                        // A film option without a matching value ends the whole method, so later
                        // films are dropped. GetTheatres, by contrast, only leaves its loop and
                        // continues with saving.
                        if (match.Success)
                            mv.MovieID = Convert.ToInt32(match.Value);
                        else
                            return;

                        Regex ReName = new Regex("(?<=\">).*", RegexOptions.IgnoreCase);
                        Match matchName = ReName.Match(arrMovies[i].Replace("\" >", "\">"));

                        if (matchName.Success)
                            mv.MovieName = matchName.Value;
                        else
                        {
                            mv.MovieName = "";
                        }

                        mv.Region = currentRegion;

                        Movies.Add(mv);
                    }
                }
                catch (Exception exc)
                {
                    clsSupport.LogError(exc, "Getting movie index list");
                }
            }
        }

        /// <summary>
        /// When the page loads, each field falls back to a "not found" text if its pattern misses.
        /// When the page request fails, the film is left unchanged.
        /// </summary>
        private static void GetMovieInfo(clsMovie _movie)
        {
            int statusCode;
            string source = clsSupport.GetPageSource("http://uk.movies.yahoo.com" + _movie.MovieURL, out statusCode);

            if (statusCode == 200 && source != "")
            {
                Regex reSynopsis = new Regex("(?<=<h3>Synopsis</h3>).*</p>", RegexOptions.IgnoreCase);
                Match matchSynopsis = reSynopsis.Match(source);
                if (matchSynopsis.Success)
                {
                    // The greedy match takes in the last "</p>" on the line and may cover several
                    // paragraphs, so only the first <p>…</p> is kept.
                    string synopsis = matchSynopsis.Value.Substring(matchSynopsis.Value.IndexOf("<p>") + 3);
                    synopsis = synopsis.Substring(0, synopsis.IndexOf("</p>"));
                    _movie.MovieSynopsis = synopsis;
                }
                else
                {
                    _movie.MovieSynopsis = "Synopsis not found";
                }

                Regex reCast = new Regex("(?<=<dt>Cast</dt>).*(?=<dt>Director</dt>)", RegexOptions.IgnoreCase);
                Match matchCast = reCast.Match(source);
                if (matchCast.Success)
                {
                    // After "<dd>" and "</a>" are removed, splitting on '>' leaves link openings,
                    // which are skipped, and name pieces. A piece such as "Name One, </dd"
                    // contributes "Name One, ".
                    string cast = matchCast.Value.Replace("<dd>", "").Replace("</a>", "");
                    string[] arrCast = cast.Split('>');
                    cast = "";
                    foreach (string strCast in arrCast)
                    {
                        if (!strCast.StartsWith("<a href"))
                        {
                            if (strCast != "\n")
                            {
                                // Only the text before the first comma of a piece is kept, so a
                                // piece without a comma adds nothing.
                                if(strCast.Contains(','))
                                    cast += strCast.Substring(0, strCast.IndexOf(',')) + ", ";
                                cast = cast.Replace("</dd", "");
                            }
                        }
                    }
                    // Removes the separator left after the last name.
                    if (cast.EndsWith(", "))
                        cast = cast.Substring(0, cast.Length - 2);

                    _movie.MovieCast = cast;
                }
                else
                {
                    _movie.MovieCast = "Cast not found";
                }

                // The running time is the text between the Duration label and the following
                // Official Site label.
                Regex reRuntime = new Regex("(?<=<dt>Duration</dt><dd>).*(?=</dd><dt>Official Site)", RegexOptions.IgnoreCase);
                Match matchRuntime = reRuntime.Match(source);
                if (matchRuntime.Success)
                {
                    _movie.MovieRuntime = matchRuntime.Value;
                }
                else
                {
                    _movie.MovieRuntime = "Duration not found";
                }

                if (Core.Posters)
                {
                    // The poster address is the src of the image tag followed by width='80'.
                    // Download errors are logged, and the film keeps whatever MoviePoster it had
                    // before.
                    Regex rePoster = new Regex("(?<=<img src=\").*(?=\" width='80')", RegexOptions.IgnoreCase);
                    Match matchPoster = rePoster.Match(source);
                    if (matchPoster.Success)
                    {
                        string strURL = matchPoster.Value;

                        try
                        {
                            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strURL);
                            // The response is closed however the read ends.
                            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                            {
                                Stream stream = response.GetResponseStream();

                                // Reads the body to its end, so a reply without a Content-Length
                                // is read as well.
                                MemoryStream body = new MemoryStream();
                                stream.CopyTo(body);
                                _movie.MoviePoster = body.ToArray();
                            }
                        }
                        catch (Exception exc)
                        {
                            clsSupport.LogError(exc, "Trying to download poster");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes one page request for each cinema and film pair that share a region. The progress
        /// bar restarts for each cinema and counts through all films, including those that are
        /// skipped.
        /// </summary>
        private static void GetShowTimes()
        {
            ShowTimes.Clear();
            clsDatabase.tbShowtimes.Clear();

            MainForm.SetProgressLabel(clsLanguage.GetMessage("GETSHOWTIMES"));

            foreach (clsMovieTheatre mvt in Theatres)
            {
                int movProg = 0;

                foreach (clsMovie mv in Movies)
                {
                    MainForm.SetProgressBar(0, Movies.Count, movProg);

                    if (mvt.Region == mv.Region)
                    {
                        MainForm.SetProgressLabel(mv.MovieName.Replace("amp;", "&") + " @ " + mvt.TheatreName);
                        GetShowTimesForMovieAndTheatre(mv.MovieID, mvt.TheatreID, mv.MovieName);
                    }
                    movProg++;                    
                }
            }

            // Only the showtimes collected in this run are saved, because the list and its table
            // were cleared at the start.
            foreach (clsShowtime showTime in ShowTimes)
            {
                showTime.SaveToDatabase(); 
            }

            clsDatabase.SaveData();

            MainForm.SetProgressLabel("Showtimes done");
        }

        /// <summary>
        /// The film's page link is recorded as soon as the page loads, before the check for missing
        /// showtimes, so films without showtimes still get a MovieURL for GetMovieInfo.
        /// </summary>
        private static void GetShowTimesForMovieAndTheatre(int MovieID, int TheatreID, string MovieName)
        {
            string strURL = "http://uk.movies.yahoo.com/cinemas/index.html?mid=" + MovieID + "&cid=" + TheatreID + "&sp=mov";
            int statusCode = 0;

            string source = clsSupport.GetPageSource(strURL, out statusCode);

            if (statusCode != 200 || source == "")
                return;

            // These replacements normalise newlines, the spacing between tags, '" >' and the
            // rowspan attribute, so the fixed markers below match whatever the layout.
            source = source.Replace("\n", "").Replace("> <", "><").Replace("\" >", "\">").Replace(" rowspan=\"2\"", "");

            Regex reMovieURL = new Regex("(?<=<h4><a href=\").*(?=\">.*</h4>)", RegexOptions.IgnoreCase);
            Match matchMovieURL = reMovieURL.Match(source);
            if (matchMovieURL.Success)
                SetMovieURL(MovieID, matchMovieURL.Value);

            if (source.Contains("No showtimes for"))
                return;
            // A page without the showtimes table (an error or a changed page) has none to read.
            if (!source.Contains("<th scope") || !source.Contains("</table></div>"))
                return;

            // The text is cut down to run from the first header cell to the end of the showtimes
            // table.
            source = source.Substring(source.IndexOf("<th scope"));
            source = source.Substring(0, source.IndexOf("</table></div>"));

            // The first 30 characters are dropped, and the rest is split at each row header cell.
            string[] arrShowTimes = Regex.Split(source.Substring(30), "<th scope=\"row\" align=\"right\">");

            if (arrShowTimes.Length == 0)
                return;

            // Pieces come in pairs: the day label, ending at </th>, sits at an even index and its
            // times at the next one. A last day label with no times after it is left out.
            for (int i = 0; i + 1 < arrShowTimes.Length; i += 2)
            {
                clsShowtime st = new clsShowtime();

                st.MovieID = MovieID;
                st.TheatreID = TheatreID;
                st.MovieName = MovieName;

                // The day label is the text before its "</th>".
                st.ShowTimeDay = arrShowTimes[i].Substring(0, arrShowTimes[i].IndexOf("</th>"));

                // After the tags are removed, each cell opening becomes a tab, so the times of one
                // day come out separated by tabs.
                st.ShowTimeTimes = arrShowTimes[i + 1].Replace("</th>", "").Replace("</td>", "").Replace("</tr>", "").Replace("<tr>", "").Replace("</table>", "").Replace("<td>", "\t");

                ShowTimes.Add(st);
            }
        }

        /// <summary>
        /// Every film with a matching ID is updated. If no film has that ID, nothing changes.
        /// </summary>
        private static void SetMovieURL(int MovieID, string URL)
        {
            foreach (clsMovie mv in Movies)
            {
                if(mv.MovieID == MovieID)
                    mv.MovieURL = URL;
            }
        }

        /// <summary>
        /// Appends Text to the named file in the application folder. StreamWriter in append mode
        /// creates the file if it does not exist.
        /// </summary>
        internal static void WriteFile(string FileName, string Text)
        {
            string _path = clsSupport.GetAppPath() + "\\" + FileName;
            TextWriter tw = new StreamWriter(_path, true);
            tw.Write(Text);
            tw.Close();
            tw.Dispose();
        }
    }
}
