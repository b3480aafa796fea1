using System.Configuration;

namespace GestionPlanningPersonnel.Core.Profiles;

/// <summary>
/// What the program tells the maker's licensing and help services about itself.
/// </summary>
public sealed class ServiceManagerProfile
{
    public string ProductName => "Gestion du planning du personnel";

    public Version Version => typeof(ServiceManagerProfile).Assembly.GetName().Version;

    /// <summary>
    /// Address of the update feed, from the program's settings (FluxMisesAJour). A relative
    /// path is taken from the program's folder.
    /// </summary>
    public string? UpdateFeedUrl => ConfigurationManager.AppSettings["FluxMisesAJour"];
}
