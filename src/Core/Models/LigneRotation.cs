/*
 * Represents one slot row in a rotation week, tied to a weekday rather than a calendar date. Only
 * PersonnelId can be changed after creation.
 */
using System.Globalization;

namespace GestionPlanningPersonnel.Core.Models;

public sealed class LigneRotation
{
    public required int Semaine { get; init; }
    public required Guid CreneauId { get; init; }
    public required DayOfWeek JourSemaine { get; init; }
    public required string Service { get; init; }
    public required TimeOnly Debut { get; init; }
    public required TimeOnly Fin { get; init; }
    public required decimal Duree { get; init; }
    public bool HoraireExceptionnel { get; init; }
    public Guid? PersonnelId { get; set; }
    /// <summary>
    /// Uses the culture's day-name table for JourSemaine, so no actual date is needed, and
    /// title-cases the result.
    /// </summary>
    public string Jour => CultureInfo.CurrentCulture.TextInfo.ToTitleCase(
        CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(JourSemaine));
}
