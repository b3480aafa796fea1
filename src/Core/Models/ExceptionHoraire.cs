/*
 * Replacement start and end times for a slot, with hours and break recomputed from them on each
 * read.
 */
namespace GestionPlanningPersonnel.Core.Models;

public sealed class ExceptionHoraire
{
    public TimeOnly Debut { get; init; }
    public TimeOnly Fin { get; init; }
    public decimal DureeHeures => CalculDureeTravail.CalculerDureeComptee(Debut, Fin);
    public decimal PauseDeduiteHeures => CalculDureeTravail.CalculerPauseDeduite(Debut, Fin);
}
