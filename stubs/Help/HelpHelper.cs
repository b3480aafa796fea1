// Stand-in for the maker's help library (PELBERA.Help.Library.Services), which cannot be had here.
// "A propos" shows the product and its version; the update check reads the newest published
// version from the feed that the program's settings name (FluxMisesAJour: stubs/MiseAJour holds a
// stand-in of the maker's feed) and compares it with the running version.
using System.Net;
using GestionPlanningPersonnel.Core.Profiles;

namespace PELBERA.Help.Library.Services;

public static class HelpHelper
{
    public static void mnuAbout(IWin32Window owner, ServiceManagerProfile profile)
        => MessageBox.Show(owner, $"{profile.ProductName}\n\nVersion {profile.Version}",
            "A propos", MessageBoxButtons.OK, MessageBoxIcon.Information);

    public static void mnuCheckForUpdates(IWin32Window owner, ServiceManagerProfile profile)
    {
        string message;
        try
        {
            if (string.IsNullOrWhiteSpace(profile.UpdateFeedUrl))
                throw new InvalidOperationException("Aucune adresse de mise à jour n'est configurée.");

            // A relative setting is a path from the program's folder.
            var adresse = Uri.TryCreate(profile.UpdateFeedUrl, UriKind.Absolute, out var absolue)
                ? absolue
                : new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, profile.UpdateFeedUrl));
            using var client = new WebClient();
            // The feed's last line that is not a '#' comment holds the version.
            var derniere = Version.Parse(client.DownloadString(adresse).Split('\n')
                .Select(ligne => ligne.Trim())
                .Last(ligne => ligne.Length > 0 && !ligne.StartsWith("#")));
            message = derniere > profile.Version
                ? $"Une nouvelle version est disponible : {derniere}.\n\nVersion installée : {profile.Version}."
                : $"Votre version ({profile.Version}) est à jour.";
        }
        catch (Exception ex)
        {
            message = "La recherche de mise à jour a échoué.\n\n" + ex.Message;
        }

        MessageBox.Show(owner, message, "Recherche de mise à jour", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
}
