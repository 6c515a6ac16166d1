/*
 * Returns user-facing progress and prompt texts in the language of the selected country.
 * GetMessage finds the key's position in Keys and reads the same position from the chosen language
 * array.
 */
namespace Flix
{
    /// <summary>
    /// The program's messages in English, German ("Deutschland") and French ("France"), chosen by
    /// the country of CoreRef. English while CoreRef is unset.
    /// </summary>
    internal static class clsLanguage
    {
        /// <summary>
        /// Only a Country of "Deutschland" or "France" switches away from English; any other value
        /// keeps English.
        /// </summary>
        internal static clsCore CoreRef;

        /// <summary>
        /// Keys and the three language arrays are parallel, since a message is found by position.
        /// Adding or reordering a key needs the same change in all four arrays.
        /// </summary>
        static readonly string[] Keys = { "ASKUPDATE", "ERRORPARSING", "FINDPOSTCODE", "GETMOVIEINFO", "GETMOVIES", "GETSHOWTIMES", "GETTHEATRE", "GETTHEATREINFO", "LASTUPDATE", "LOADLOCS", "NONET", "OPENGPS", "SAVINGDATA", "UPDATEPROGRESS" };

        static readonly string[] English = { "Your listings are more than a week old. Update them now?", "Error reading the listings", "Finding your postcode...", "Getting film info: ", "Getting films...", "Getting showtimes...", "Getting cinemas for ", "Getting cinema info: ", "Last update: ", "Loading locations...", "No network connection could be made.", "Opening GPS...", "Saving data...", "Update progress" };

        static readonly string[] German = { "Ihre Kinodaten sind älter als eine Woche. Jetzt aktualisieren?", "Fehler beim Lesen der Daten", "Postleitzahl wird gesucht...", "Filminfo wird geladen: ", "Filme werden geladen...", "Vorstellungen werden geladen...", "Kinos werden gesucht für ", "Kinoinfo wird geladen: ", "Letzte Aktualisierung: ", "Orte werden geladen...", "Es konnte keine Netzwerkverbindung hergestellt werden.", "GPS wird geöffnet...", "Daten werden gespeichert...", "Fortschritt" };

        static readonly string[] French = { "Vos programmes ont plus d'une semaine. Les mettre à jour ?", "Erreur de lecture des programmes", "Recherche du code postal...", "Infos du film : ", "Recherche des films...", "Recherche des séances...", "Recherche des cinémas pour ", "Infos du cinéma : ", "Dernière mise à jour : ", "Chargement des lieux...", "Aucune connexion réseau n'a pu être établie.", "Ouverture du GPS...", "Enregistrement des données...", "Progression" };

        internal static string GetMessage(string Key)
        {
            string[] messages = English;
            if (CoreRef != null && CoreRef.Country == "Deutschland") messages = German;
            else if (CoreRef != null && CoreRef.Country == "France") messages = French;
            int i = System.Array.IndexOf(Keys, Key);
            // An unknown key comes back unchanged. For example, GETMOVIES is at position 4, which
            // gives "Filme werden geladen..." when Country is Deutschland.
            return i < 0 ? Key : messages[i];
        }
    }
}
