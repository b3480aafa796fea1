// Stand-in for the licence check of the maker's licensing library (PB.BZH.Licensing), which cannot
// be had here. It cannot verify the maker's signed licences, so it always refuses, with its reason;
// an imported file is kept where licences are kept, and refused too.
namespace PB.BZH.Licensing.Core.Services;

public sealed class LicenseService
{
    private readonly string _dossierLicences;

    public LicenseService(string productName)
        => _dossierLicences = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PB.BZH", "Licences", productName);

    private string CheminLicence => Path.Combine(_dossierLicences, "licence.lic");

    public bool IsValid(out string reason)
    {
        reason = File.Exists(CheminLicence)
            ? "La signature de la licence installée ne peut pas être vérifiée."
            : "Aucune licence n'est installée.";
        return false;
    }

    public bool Import(string path, out string reason)
    {
        Directory.CreateDirectory(_dossierLicences);
        File.Copy(path, CheminLicence, true);
        return IsValid(out reason);
    }
}
