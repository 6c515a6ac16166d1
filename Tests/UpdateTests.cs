/*
 * Runs the full update for each supported country and checks what lands in the theatre, movie and
 * showtime tables and in their saved files. Update builds a core from the given settings and calls
 * DoUpdate with the main form, returning the status text DoUpdate reports through its out
 * parameter. UpdateWithChangedPages wraps that call in a ChangedPages scope whose function gets
 * each fetched URL and page and returns the page the update should read. A new database and main
 * form are made before each test, and TearDown disposes the form and sets the proxy back to
 * Support.Port because some tests switch it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Flix;
using NUnit.Framework;

namespace Tests
{
    public class UpdateTests
    {
        frmMain main;

        [SetUp]
        public void NewDatabase()
        {
            Support.NewDatabase();
            main = new frmMain();
        }

        [TearDown]
        public void CloseMain()
        {
            main.Dispose();
            Support.UseProxy(Support.Port);
        }

        string Update(string Country, string PostCode, bool Posters)
        {
            string status;
            Support.Settings(Country, PostCode, Posters).DoUpdate(out status, main);
            return status;
        }

        /// <summary>
        /// The second UK case gives a full postcode in lower case and expects one cinema, while the
        /// shorter SW1 gives three.
        /// </summary>
        [TestCase("United Kingdom", "SW1", "Westminster Picture House", "(020) 7946 0101", "12 Whitehall Place\r\nLondon\r\nSW1A 2DD", "4", "Dolby Digital", 3)]
        [TestCase("United Kingdom", "sw1a 2dd", "Westminster Picture House", "(020) 7946 0101", "12 Whitehall Place\r\nLondon\r\nSW1A 2DD", "4", "Dolby Digital", 1)]
        [TestCase("United States & Canada", "100", "Times Square Movieplex", "(212) 555-0201", "230 W 42nd St\r\nNew York, NY\r\n10036", "12", "Dolby Atmos", 3)]
        [TestCase("Deutschland", "10", "Kino am Gendarmenmarkt", "030 555 0301", "Markgrafenstraße 12\r\nBerlin\r\n10117", "3", "Dolby Digital", 3)]
        [TestCase("France", "750", "Cinéma du Louvre", "01 55 55 04 01", "12 rue de Rivoli\r\nParis\r\n75001", "5", "Dolby Digital", 3)]
        public void ListingsAreFetchedAndSaved(string country, string postcode, string cinema, string phone, string address, string screens, string sound, int cinemas)
        {
            Assert.AreEqual("Request OK", Update(country, postcode, true));

            List<clsMovieTheatre> theatres = clsDatabase.GetMovieTheatres();
            Assert.AreEqual(cinemas, theatres.Count);
            // Find returns null when no theatre has that name, so a wrong cinema name fails on the
            // next line with a null reference instead of an equality message.
            clsMovieTheatre first = theatres.Find(t => t.TheatreName == cinema);
            Assert.AreEqual(phone, first.TheatrePhone);
            Assert.AreEqual(address, first.TheatreAddress);
            Assert.AreEqual(screens, first.TheatreScreens);
            Assert.AreEqual(sound, first.TheatreSound);

            List<clsMovie> movies = clsDatabase.GetMovies();
            Assert.IsNotEmpty(movies);
            foreach (clsMovie m in movies)
            {
                // Joining the three fields lets one check catch markup left in any of them.
                StringAssert.DoesNotContain("<", m.MovieSynopsis + m.MovieCast + m.MovieRuntime);
                StringAssert.EndsWith(".", m.MovieSynopsis);
                StringAssert.Contains(", ", m.MovieCast);
                StringAssert.IsMatch(@"\d", m.MovieRuntime);
                // Posters are on in every case, so every movie must have one; the movie name is
                // the failure message.
                Assert.IsNotNull(m.MoviePoster, m.MovieName);
            }

            List<clsShowtime> showtimes = clsDatabase.GetShowTimeList();
            Assert.IsNotEmpty(showtimes);
            // The stored times must be one or more tab-prefixed HH:MM values with nothing else in
            // the string.
            StringAssert.IsMatch(@"^(\t\d\d:\d\d)+$", showtimes[0].ShowTimeTimes);
            StringAssert.Contains(cinema, File.ReadAllText(Path.Combine(clsSupport.GetAppPath(), "FlixDataTheatres.xml")));
            StringAssert.Contains(showtimes[0].ShowTimeDay, File.ReadAllText(Path.Combine(clsSupport.GetAppPath(), "FlixDataShowtimes.xml")));
        }

        /// <summary>
        /// Source for the TestCaseSource tests: each pair is a country and a short postcode for
        /// which the unchanged pages give listings.
        /// </summary>
        static readonly object[] Countries =
        {
            new object[] { "United Kingdom", "SW1" },
            new object[] { "United States & Canada", "100" },
            new object[] { "Deutschland", "10" },
            new object[] { "France", "750" },
        };

        /// <summary>
        /// Updates with some of the stand-in's pages changed on their way: the films' pages when
        /// film is set, else the showtime pages.
        /// </summary>
        string UpdateWithChangedPages(string Country, string PostCode, bool film, Func<string, string> change)
        {
            // URLs containing "/movies/info-" are taken as film pages and those containing
            // "sp=mov" as showtime pages; only the chosen kind goes through change, every other
            // page passes unchanged, and posters are off.
            using (new ChangedPages((url, page) => url.Contains(film ? "/movies/info-" : "sp=mov") ? change(page) : page))
                return Update(Country, PostCode, false);
        }

        [TestCaseSource(nameof(Countries))]
        public void ASynopsisThatIsTheLastParagraphIsRead(string country, string postcode)
        {
            // Without the director's paragraph, the synopsis is the page's last paragraph.
            Assert.AreEqual("Request OK", UpdateWithChangedPages(country, postcode, true, page => Regex.Replace(page, "</p><p>[^<]*</p>", "</p>")));
            // The pattern "</p><p>[^<]*</p>" drops each paragraph that directly follows another
            // one, yet every synopsis must still be free of markup and end with a full stop.
            foreach (clsMovie m in clsDatabase.GetMovies())
            {
                StringAssert.DoesNotContain("<", m.MovieSynopsis);
                StringAssert.EndsWith(".", m.MovieSynopsis);
            }
        }

        [TestCaseSource(nameof(Countries))]
        public void ALastDayWithoutTimesIsLeftOut(string country, string postcode)
        {
            // A row with a day header and no times is put just before the closing table tag; every
            // stored row must still hold at least one time, so that day must not be saved.
            Assert.AreEqual("Request OK", UpdateWithChangedPages(country, postcode, false, page => page.Replace("\n</table>", "\n<tr><th scope=\"row\" align=\"right\" rowspan=\"2\">Sat 19/12</th></tr>\n</table>")));
            List<clsShowtime> showtimes = clsDatabase.GetShowTimeList();
            Assert.IsNotEmpty(showtimes);
            foreach (clsShowtime s in showtimes)
                StringAssert.IsMatch(@"^(\t\d\d:\d\d)+$", s.ShowTimeTimes);
        }

        [TestCaseSource(nameof(Countries))]
        public void AShowTimesPageWithoutATableGivesNoShowTimes(string country, string postcode)
        {
            // Singleline lets .* run across lines so the whole table goes; theatres and movies
            // must still be saved with full synopses, and only the showtimes are empty.
            Assert.AreEqual("Request OK", UpdateWithChangedPages(country, postcode, false, page => Regex.Replace(page, "<table>.*</table>", "", RegexOptions.Singleline)));
            Assert.IsEmpty(clsDatabase.GetShowTimeList());
            Assert.IsNotEmpty(clsDatabase.GetMovieTheatres());
            Assert.IsTrue(clsDatabase.GetMovies().TrueForAll(m => m.MovieSynopsis.EndsWith(".")));
        }

        [Test]
        public void PostersAreLeftOutWhenTheyAreOff()
        {
            Assert.AreEqual("Request OK", Update("United Kingdom", "SW1", false));
            Assert.IsTrue(clsDatabase.GetMovies().TrueForAll(m => m.MoviePoster == null));
        }

        /// <summary>
        /// An unknown UK postcode and an unknown German one give different wording, an empty
        /// postcode gives the status 400 text, and no theatre is saved in any case.
        /// </summary>
        [TestCase("United Kingdom", "ZZ9", "No cinemas found!")]
        [TestCase("Deutschland", "99", "No movie theaters found!")]
        [TestCase("United Kingdom", "", "Request returned status code 400")]
        public void AFailedSearchSaysWhy(string country, string postcode, string status)
        {
            Assert.AreEqual(status, Update(country, postcode, false));
            Assert.IsEmpty(clsDatabase.GetMovieTheatres());
        }

        [Test]
        public void NoServerGivesStatusZero()
        {
            // With the proxy on the port from FreePort no response arrives, which DoUpdate reports
            // as status code 0; TearDown puts the port back.
            Support.UseProxy(Support.FreePort());
            Assert.AreEqual("Request returned status code 0", Update("France", "750", false));
        }
    }
}
