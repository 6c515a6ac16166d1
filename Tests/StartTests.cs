/*
 * Covers the start and close of the data layer: the files a first load writes, settings that come
 * back after a restart, the main form's last update label and its save on close, the language of
 * messages, UK postcode matching and the About box's version. Every test starts from
 * Support.NewDatabase, and Support.Restart is used wherever a result must come from the saved
 * files rather than from the tables in memory.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Flix;
using NUnit.Framework;

namespace Tests
{
    public class StartTests
    {
        [SetUp]
        public void NewDatabase()
        {
            Support.NewDatabase();
        }

        [Test]
        public void FirstLoadCreatesTheDatabaseWithNoSettings()
        {
            foreach (string table in new[] { "Config", "Movies", "Theatres", "Showtimes" })
            {
                // Each table has both an .xml data file and an .xsd schema file; the table name is
                // the assertion message, so a failure names the table.
                Assert.IsTrue(File.Exists(Path.Combine(clsSupport.GetAppPath(), "FlixData" + table + ".xml")), table);
                Assert.IsTrue(File.Exists(Path.Combine(clsSupport.GetAppPath(), "FlixData" + table + ".xsd")), table);
            }
            // The next start reads the tables from the new files, even when nothing was saved
            // in between.
            Support.Restart();
            // Checking a column, and not only rows, shows the table's schema is read back from the
            // files even when the tables hold no data.
            Assert.IsTrue(clsDatabase.tbMovies.Columns.Contains("MoviePoster"));
            clsCore core = new clsCore();
            core.GetConfig();
            Assert.AreEqual("", core.Country);
            Assert.AreEqual("", core.PostCode);
            // With no update recorded, LastUpdateToString gives "Never".
            Assert.AreEqual("Never", core.LastUpdateToString());
        }

        [Test]
        public void SettingsComeBackAfterARestart()
        {
            clsCore core = Support.Settings("Deutschland", "10117", true);
            core.WriteConfig();
            Support.Restart();
            clsCore loaded = new clsCore();
            loaded.GetConfig();
            Assert.AreEqual("Deutschland", loaded.Country);
            Assert.AreEqual("10117", loaded.PostCode);
            Assert.IsTrue(loaded.Posters);
            // The date is compared as the short date string of the value that was written, in the
            // current culture.
            Assert.AreEqual(core.LastUpdate.ToShortDateString(), loaded.LastUpdateToString());
            Assert.AreEqual(clsSupport.GetAssemblyVersion(), loaded.Version);
        }

        [Test]
        public void StartShowsTheLastUpdateAndExitSavesTheTables()
        {
            Support.Settings("United Kingdom", "SW1", false).WriteConfig();
            Support.Restart();
            frmMain main = new frmMain();
            main.Show();
            Assert.AreEqual("Last update: " + DateTime.Now.ToShortDateString(), Support.Find<Label>(main, "lblLastUpdate").Text);
            // The config row is changed directly and the form then closed with no WriteConfig
            // call, so the new postcode can only reach the file through closing the main form.
            clsDatabase.tbConfig.Rows[0]["PostCode"] = "W1D";
            main.Close();
            StringAssert.Contains("<PostCode>W1D</PostCode>", File.ReadAllText(Path.Combine(clsSupport.GetAppPath(), "FlixDataConfig.xml")));
        }

        [Test]
        public void MessagesFollowTheCountryAndAreEnglishBeforeItIsSet()
        {
            // Before CoreRef is set messages are English; after it is set, the country of the
            // assigned core picks their language.
            Assert.AreEqual("Last update: ", clsLanguage.GetMessage("LASTUPDATE"));
            clsLanguage.CoreRef = Support.Settings("Deutschland", "10", false);
            Assert.AreEqual("Letzte Aktualisierung: ", clsLanguage.GetMessage("LASTUPDATE"));
            clsLanguage.CoreRef = Support.Settings("France", "750", false);
            Assert.AreEqual("Dernière mise à jour : ", clsLanguage.GetMessage("LASTUPDATE"));
        }

        [Test]
        public void PostcodeIsFoundInTextOrEmpty()
        {
            Assert.AreEqual("SW1A 2DD", clsSupport.UKPostcodeRegex("12 WHITEHALL PLACE, LONDON SW1A 2DD"));
            // A bare SW1 is not a full postcode, and the result is an empty string rather than a
            // partial match.
            Assert.AreEqual("", clsSupport.UKPostcodeRegex("SW1"));
        }

        [Test]
        public void AboutShowsTheVersion()
        {
            using (frmAbout about = new frmAbout())
                Assert.AreEqual("Version " + clsSupport.GetAssemblyVersion(), Support.Find<Label>(about, "lblVersion").Text);
        }
    }
}
