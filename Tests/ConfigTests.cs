using System;
using System.IO;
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
            core.WriteConfig();
            Assert.AreEqual("United States & Canada", core.Country);
            Assert.AreEqual("10036", core.PostCode);
            Assert.IsTrue(core.Posters);
            string saved = File.ReadAllText(Path.Combine(clsSupport.GetAppPath(), "FlixDataConfig.xml"));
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
            Assert.AreEqual("750", core.PostCode);
        }

        [TestCase("51.5014,-0.1419", "SW1A")]
        [TestCase(null, "SW1")]
        public void GpsFillsTheNearestPostcodeOnlyWithAFix(string fix, string expected)
        {
            Environment.SetEnvironmentVariable("FLIX_GPS", fix);
            frmConfig dialog = new frmConfig(Support.Settings("United Kingdom", "SW1", false));
            TextBox postcode = Support.Find<TextBox>(dialog, "txtPostCode");
            string found = null;
            Support.WhileShown(dialog, delegate
            {
                Support.Find<Button>(dialog, "cmdGPS").PerformClick();
                Support.PumpUntil(delegate { return postcode.Text != "SW1"; }, 3000);
                found = postcode.Text;
                dialog.Close();
            });
            Assert.AreEqual(expected, found);
        }
    }
}
