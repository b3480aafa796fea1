/*
 * Describes a recurring slot on one weekday, with start and end times and a sort order. Its
 * counted hours and deducted break are recomputed by CalculDureeTravail on every read, so they
 * follow any change to Debut or Fin.
 */
namespace GestionPlanningPersonnel.Core.Models;

public sealed class CreneauType
{
    public Guid Id { get; init; } = Guid.NewGuid();
    public DayOfWeek Jour { get; set; }
    public string Libelle { get; set; } = string.Empty;
    public TimeOnly Debut { get; set; }
    public TimeOnly Fin { get; set; }
    public int Ordre { get; set; }
    public decimal DureeHeures => CalculDureeTravail.CalculerDureeComptee(Debut, Fin);
    public decimal PauseDeduiteHeures => CalculDureeTravail.CalculerPauseDeduite(Debut, Fin);

    /// <summary>
    /// The copy keeps the same Id, so it still matches the CreneauId keys used in assignment and
    /// override dictionaries.
    /// </summary>
    public CreneauType Copier()
        => new()
        {
            Id = Id,
            Jour = Jour,
            Libelle = Libelle,
            Debut = Debut,
            Fin = Fin,
            Ordre = Ordre
        };
}
