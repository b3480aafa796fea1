/*
 * Holds the slot templates for a week plus the rotation length and the rotation reference date.
 * CreerConfigurationSyrera builds a fixed template of three slots for each day from Monday to
 * Saturday and two for Sunday. Each slot is made through Creer. The reference date defaults to the
 * Monday of the week in which the object is created.
 */
namespace GestionPlanningPersonnel.Core.Models;

public sealed class ConfigurationPlanning
{
    public List<CreneauType> Creneaux { get; } = new();
    public int NombreSemainesRotation { get; set; } = 1;
    /// <summary>
    /// The default is computed whenever an instance is constructed, so two configurations built on
    /// different weeks start with different reference Mondays.
    /// </summary>
    public DateOnly DateReferenceRotation { get; set; } = ObtenirLundiCourant();

    public static ConfigurationPlanning CreerConfigurationSyrera()
    {
        ConfigurationPlanning configuration = new();
        foreach (DayOfWeek jour in new[]
        {
            DayOfWeek.Monday,
            DayOfWeek.Tuesday,
            DayOfWeek.Wednesday,
            DayOfWeek.Thursday,
            DayOfWeek.Friday,
            DayOfWeek.Saturday
        })
        {
            configuration.Creneaux.Add(Creer(jour, "Ouverture", 7, 0, 14, 30, 1));
            // Ordre restarts at 1 for each day, so it ranks slots within a day rather than across
            // the whole week.
            configuration.Creneaux.Add(Creer(jour, "9h00 --> Fermeture", 9, 0, 21, 0, 2));
            configuration.Creneaux.Add(Creer(jour, "12h00 --> Fermeture", 12, 0, 21, 0, 3));
        }

        configuration.Creneaux.Add(Creer(DayOfWeek.Sunday, "Ouverture", 8, 0, 15, 0, 1));
        configuration.Creneaux.Add(Creer(DayOfWeek.Sunday, "10h --> Fermeture", 10, 0, 15, 0, 2));
        return configuration;
    }

    private static DateOnly ObtenirLundiCourant()
    {
        DateOnly aujourdhui = DateOnly.FromDateTime(DateTime.Today);
        // Shifts the DayOfWeek numbering so Monday is 0. Sunday is (0+6)%7 = 6, giving six days
        // back. Wednesday is (3+6)%7 = 2, giving two days back.
        int decalage = ((int)aujourdhui.DayOfWeek + 6) % 7;
        return aujourdhui.AddDays(-decalage);
    }

    private static CreneauType Creer(DayOfWeek jour, string libelle, int heureDebut, int minuteDebut,
        int heureFin, int minuteFin, int ordre)
        => new()
        {
            Jour = jour,
            Libelle = libelle,
            Debut = new TimeOnly(heureDebut, minuteDebut),
            Fin = new TimeOnly(heureFin, minuteFin),
            Ordre = ordre
        };
}
