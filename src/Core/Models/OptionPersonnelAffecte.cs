/*
 * Pairs an optional staff Id with the label shown for it.
 */
namespace GestionPlanningPersonnel.Core.Models;

public sealed class OptionPersonnelAffecte
{
    public Guid? PersonnelId { get; init; }
    public string Libelle { get; init; } = string.Empty;
}
