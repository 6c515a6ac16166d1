/*
 * Drives the settings dialog through its named controls and checks what it leaves in the core
 * settings object and in the saved config file. Each test starts from a new database with the
 * FLIX_GPS environment variable removed, so a position set by one GPS case never carries into the
 * next. The GPS tests share GpsLookup, which opens the dialog over a United Kingdom setting with
 * postcode SW1, presses GPS and waits for the status label to settle before the postcode box is
 * read.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Flix;
using NUnit.Framework;

namespace Tests
{
    public class ConfigTests
    {
        [SetUp]
        public void NewDatabase()
        {
            Support.NewDatabase();
            // Setting the variable to null removes it, and the no-fix GPS case relies on that
            // because it passes null itself.
            Environment.SetEnvironmentVariable("FLIX_GPS", null);
        }

        [Test]
        public void SettingsChosenInTheDialogAreSaved()
        {
            clsCore core = Support.Settings("", "", false);
            frmConfig dialog = new frmConfig(core);
            Support.WhileShown(dialog, delegate
            {
                Support.Find<ComboBox>(dialog, "cboCountry").SelectedItem = "United States & Canada";
                Support.Find<TextBox>(dialog, "txtPostCode").Text = "10036";
                Support.Find<CheckBox>(dialog, "chkPosters").Checked = true;
                Support.Find<Button>(dialog, "cmdOK").PerformClick();
            });
            // WriteConfig is called before the file is read, so the file assertions below see the
            // values chosen in the dialog.
            core.WriteConfig();
            Assert.AreEqual("United States & Canada", core.Country);
            Assert.AreEqual("10036", core.PostCode);
            Assert.IsTrue(core.Posters);
            string saved = File.ReadAllText(Path.Combine(clsSupport.GetAppPath(), "FlixDataConfig.xml"));
            // The ampersand is escaped as &amp; in the saved XML, so the country is matched in its
            // escaped form.
            StringAssert.Contains("<Country>United States &amp; Canada</Country>", saved);
            StringAssert.Contains("<PostCode>10036</PostCode>", saved);
        }

        [Test]
        public void CancelKeepsTheSettings()
        {
            clsCore core = Support.Settings("France", "750", false);
            frmConfig dialog = new frmConfig(core);
            Support.WhileShown(dialog, delegate
            {
                Support.Find<TextBox>(dialog, "txtPostCode").Text = "75005";
                Support.Find<Button>(dialog, "cmdCancel").PerformClick();
            });
            // Cancel must keep the earlier postcode even though the text box was edited just
            // before it was pressed.
            Assert.AreEqual("750", core.PostCode);
        }

        /// <summary>
        /// The de-DE case runs with a comma as the decimal separator and must still give SW1A from
        /// the dotted coordinates; with no fix the box keeps the SW1 that GpsLookup starts with.
        /// </summary>
        [TestCase("51.5014,-0.1419", "en-GB", "SW1A")]
        [TestCase("51.5014,-0.1419", "de-DE", "SW1A")]
        [TestCase(null, "en-GB", "SW1")]
        public void GpsFillsTheNearestPostcodeOnlyWithAFix(string fix, string culture, string expected)
        {
            Environment.SetEnvironmentVariable("FLIX_GPS", fix);
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                Assert.AreEqual(expected, Support.Find<TextBox>(GpsLookup(), "txtPostCode").Text);
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the thread's culture
                // changed for later tests.
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Test]
        public void AGeocoderErrorIsShownAndThePostcodeKept()
        {
            Environment.SetEnvironmentVariable("FLIX_GPS", "51.5014,-0.1419");
            // Switching the proxy to the port from FreePort is what makes the lookup fail in this
            // test; the finally block puts Support.Port back for the other tests.
            Support.UseProxy(Support.FreePort());
            try
            {
                frmConfig dialog = GpsLookup();
                Assert.AreEqual("SW1", Support.Find<TextBox>(dialog, "txtPostCode").Text);
                StringAssert.StartsWith("Error: ", Support.Find<Label>(dialog, "lblStatus").Text);
            }
            finally
            {
                Support.UseProxy(Support.Port);
            }
        }

        /// <summary>
        /// Presses GPS in the dialog over postcode SW1 and returns the dialog once the lookup has
        /// ended, or after 3 seconds.
        /// </summary>
        static frmConfig GpsLookup()
        {
            frmConfig dialog = new frmConfig(Support.Settings("United Kingdom", "SW1", false));
            Label status = Support.Find<Label>(dialog, "lblStatus");
            Support.WhileShown(dialog, delegate
            {
                Support.Find<Button>(dialog, "cmdGPS").PerformClick();
                // The lookup counts as ended when the status label is empty or starts with Error;
                // after 3000 ms the dialog is closed anyway, so a stuck lookup fails the
                // assertions instead of hanging.
                Support.PumpUntil(delegate { return status.Text == "" || status.Text.StartsWith("Error"); }, 3000);
                dialog.Close();
            });
            return dialog;
        }
    }
}
