/*
 * Represents one dated slot row whose fields are fixed at creation, except PersonnelId, which
 * stays settable so a staff member can be assigned later.
 */
using System.Globalization;

namespace GestionPlanningPersonnel.Core.Models;

public sealed class LignePlanning
{
    public required DateOnly Date { get; init; }
    public required Guid CreneauId { get; init; }
    public required string Service { get; init; }
    public required TimeOnly Debut { get; init; }
    public required TimeOnly Fin { get; init; }
    public required decimal Duree { get; init; }
    public required int SemaineRotation { get; init; }
    public Guid? PersonnelId { get; set; }
    /// <summary>
    /// Formats the date's full weekday name in the current culture and title-cases it, so the text
    /// changes with the thread culture.
    /// </summary>
    public string Jour => CultureInfo.CurrentCulture.TextInfo.ToTitleCase(
        Date.ToDateTime(TimeOnly.MinValue).ToString("dddd", CultureInfo.CurrentCulture));
    public bool HoraireExceptionnel { get; init; }
}
