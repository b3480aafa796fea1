using GestionPlanningPersonnel.Core.Profiles;
using PB.BZH.Licensing.Core.Services;

namespace GestionPlanningPersonnel.Core.Services;

/// <summary>
/// Vérification, affichage et import de la licence du programme.
/// </summary>
public static class LicenseHelper
{
    public static LicenseService CreerLicenseService(ServiceManagerProfile profile) => new(profile.ProductName);

    /// <summary>
    /// Returns false when the program must stop: the licence is not valid, and importing one,
    /// when offered, did not make it valid.
    /// </summary>
    public static bool VerifierLicenceAuDemarrage(ServiceManagerProfile profile)
    {
        var service = CreerLicenseService(profile);
        if (service.IsValid(out var raison))
            return true;

        var reponse = MessageBox.Show(
            $"La licence de {profile.ProductName} n'est pas valide.\n\n{raison}\n\n" +
            "Voulez-vous importer une licence ?",
            "Licence",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button2);

        return reponse == DialogResult.Yes && ImporterLicence(null, service);
    }

    public static void AfficherLicence(IWin32Window owner, LicenseService service, ServiceManagerProfile profile)
    {
        var valide = service.IsValid(out var raison);
        MessageBox.Show(owner,
            $"{profile.ProductName} - version {profile.Version}\n\n" +
            $"État de la licence : {(valide ? "valide" : "non valide")}\n{raison}",
            "Licence",
            MessageBoxButtons.OK,
            valide ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Returns true only when the imported licence is valid. Cancelling the dialog changes
    /// nothing.
    /// </summary>
    public static bool ImporterLicence(IWin32Window? owner, LicenseService service)
    {
        using var dialogue = new OpenFileDialog
        {
            Title = "Importer une licence",
            Filter = "Fichier de licence (*.lic)|*.lic|Tous les fichiers (*.*)|*.*",
            CheckFileExists = true
        };

        if (dialogue.ShowDialog(owner) != DialogResult.OK)
            return false;

        bool valide;
        string raison;
        try
        {
            valide = service.Import(dialogue.FileName, out raison);
        }
        catch (Exception ex)
        {
            valide = false;
            raison = ex.Message;
        }

        MessageBox.Show(owner,
            valide ? "La licence a été importée." : "La licence a été refusée.\n\n" + raison,
            "Importer une licence",
            MessageBoxButtons.OK,
            valide ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        return valide;
    }
}
