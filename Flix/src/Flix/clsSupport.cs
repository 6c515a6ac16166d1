using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Flix
{
    /// <summary>
    /// Helpers shared by the program and the TheatreInfoControl, which compiles this file in too.
    /// </summary>
    internal static class clsSupport
    {
        /// <summary>
        /// Appends a dated line to Flix.log in the program's folder. A null exception logs just the
        /// text. Logging never throws.
        /// </summary>
        internal static void LogError(Exception ex, string Text)
        {
            try
            {
                string line = DateTime.Now.ToString("s") + " " + Text + (ex == null ? "" : ": " + ex);
                File.AppendAllText(Path.Combine(GetAppPath(), "Flix.log"), line + Environment.NewLine);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The folder the program runs from.
        /// </summary>
        internal static string GetAppPath()
        {
            return Path.GetDirectoryName(typeof(clsSupport).Assembly.Location);
        }

        internal static void ShowError(string Title, string Message)
        {
            MessageBox.Show(Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Gets a page. StatusCode is the HTTP status; an error reply gives its status and "", and
        /// no answer at all gives 0 and "".
        /// </summary>
        internal static string GetPageSource(string url, out int StatusCode)
        {
            StatusCode = 0;
            HttpWebResponse response = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                response = (HttpWebResponse)request.GetResponse();
                StatusCode = (int)response.StatusCode;
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    return reader.ReadToEnd();
            }
            catch (WebException ex)
            {
                if (ex.Response != null) StatusCode = (int)((HttpWebResponse)ex.Response).StatusCode;
                LogError(ex, "Getting " + url);
                return "";
            }
            finally
            {
                if (response != null) response.Close();
            }
        }

        /// <summary>
        /// The first UK postcode in the text, or "" where there is none. The pattern is the one the
        /// TheatreInfoControl uses.
        /// </summary>
        internal static string UKPostcodeRegex(string Text)
        {
            Regex regEx = new Regex(@"(GIR 0AA)|((([A-Z-[QVX]][0-9][0-9]?)|(([A-Z-[QVX]][A-Z-[IJZ]][0-9][0-9]?)|(([A-Z-[QVX]][0-9][A-HJKSTUW])|([A-Z-[QVX]][A-Z-[IJZ]][0-9][ABEHMNPRVWXY])))) [0-9][A-Z-[CIKMOV]]{2})", RegexOptions.Singleline);
            Match result = regEx.Match(Text);
            return result.Success ? result.Value : "";
        }

        internal static string GetAssemblyVersion()
        {
            return typeof(clsSupport).Assembly.GetName().Version.ToString();
        }
    }
}
