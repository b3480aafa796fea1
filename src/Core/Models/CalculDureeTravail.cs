namespace GestionPlanningPersonnel.Core.Models;

/// <summary>
/// Counted working time of a slot, in hours: a slot of 6 h or more has a 30-minute break deducted.
/// For example, 7:00 to 14:30 lasts 7.5 h and counts 7 h.
/// </summary>
public static class CalculDureeTravail
{
    private const decimal DureeMinimalePause = 6m;
    private const decimal Pause = 0.5m;

    public static decimal CalculerPauseDeduite(TimeOnly debut, TimeOnly fin)
        => CalculerDureeBrute(debut, fin) >= DureeMinimalePause ? Pause : 0m;

    public static decimal CalculerDureeComptee(TimeOnly debut, TimeOnly fin)
        => CalculerDureeBrute(debut, fin) - CalculerPauseDeduite(debut, fin);

    private static decimal CalculerDureeBrute(TimeOnly debut, TimeOnly fin)
        => (decimal)(fin.ToTimeSpan() - debut.ToTimeSpan()).TotalMinutes / 60m;
}
