/*
 * Aggregates staff, configuration, assignments and time overrides. Dated entries are keyed by date
 * and slot Id, and rotation entries by rotation week and slot Id. In the assignment maps a present
 * key may hold a null staff Id.
 */
namespace GestionPlanningPersonnel.Core.Models;

public sealed class DonneesPlanning
{
    public List<Personnel> Personnels { get; init; } = new();
    public ConfigurationPlanning Configuration { get; init; } = new();
    public Dictionary<(DateOnly Date, Guid CreneauId), Guid?> Affectations { get; init; } = new();
    public Dictionary<(DateOnly Date, Guid CreneauId), ExceptionHoraire> ExceptionsHoraires { get; init; } = new();
    public Dictionary<(int SemaineRotation, Guid CreneauId), Guid?> Rotation { get; init; } = new();
    public Dictionary<(int SemaineRotation, Guid CreneauId), ExceptionHoraire> ExceptionsHorairesRotation { get; init; } = new();
}
