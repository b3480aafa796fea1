/*
 * Builds one QuestPDF document for a month, with one page section per employee. GenererPdf reads
 * the inputs once, works out the first and last day of the month, and for each person selects that
 * person's absences overlapping the month and their planning lines. AjouterAbsences draws the
 * absence table with dates clipped to the month. The lines are grouped into Monday-to-Sunday
 * weeks, and AjouterSemaine draws each week with its total, then the month total follows. Header
 * cells use PersonnelPdfService.CelluleEntete, while data cells share AjouterCellule.
 */
using System.Globalization;
using GestionPlanningPersonnel.Core.Models;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace GestionPlanningPersonnel.Core.Services;

/// <summary>
/// Service de génération du PDF du planning nominatif du mois.
/// </summary>
public sealed class PlanningPdfService
{
    /// <summary>
    /// Génère un planning par salarié, chacun sur ses propres pages, avec le contenu de l'aperçu
    /// nominatif : absences du mois, une semaine par bloc avec ses totaux, puis le total du mois.
    /// </summary>
    public void GenererPdf(
        string cheminFichier,
        IEnumerable<Personnel> personnels,
        IEnumerable<LignePlanning> lignesPlanning,
        DateTime mois,
        IEnumerable<AbsencePersonnel> absences
    )
    {
        // The inputs are materialised once because the lines and absences are filtered again for
        // each person inside the document lambda.
        var liste = personnels.ToList();

        // As in PersonnelPdfService, an empty list never writes or overwrites a file.
        if (liste.Count == 0)
        {
            throw new InvalidOperationException(
                "Aucun salarié à exporter."
            );
        }

        var lignes = lignesPlanning.ToList();
        var listeAbsences = absences.ToList();
        var premierJour = new DateOnly(mois.Year, mois.Month, 1);
        // DaysInMonth gives the true last day, so a 30-day month ends on day 30 and February on 28
        // or 29.
        var dernierJour = new DateOnly(mois.Year, mois.Month, DateTime.DaysInMonth(mois.Year, mois.Month));
        // The month name follows the current Windows culture and is then upper-cased for the
        // header.
        var libelleMois = mois.ToString("MMMM yyyy", CultureInfo.CurrentCulture).ToUpperInvariant();

        Document
            .Create(document =>
            {
                foreach (var personnel in liste)
                {
                    // Each call opens a new page section, so every employee starts on a fresh page
                    // with their own header.
                    document.Page(page =>
                    {
                        page.Size(PageSizes.A4);
                        page.Margin(1.5f, Unit.Centimetre);
                        page.DefaultTextStyle(style => style.FontSize(9));

                        page.Header().Column(colonne =>
                        {
                            colonne.Item().AlignCenter().Text("PLANNING NOMINATIF").FontSize(15).Bold();
                            colonne.Item().AlignCenter().Text($"RÉSIDENCE LES PINS - {libelleMois}").Bold();
                            colonne.Item().PaddingTop(6).Text($"Salarié : {personnel.NomComplet}").Bold();
                            colonne.Item().Text(
                                $"Contrat : {personnel.TypeContrat} - {personnel.DureeHebdomadaire:0.##} h par semaine - {personnel.ModePlanning}");
                            colonne.Item().PaddingVertical(5).LineHorizontal(1).LineColor("#244A73");
                        });

                        page.Content().Column(colonne =>
                        {
                            // Overlap test: an absence counts when it starts on or before the last
                            // day and ends on or after the first day, so one running from the
                            // previous month into the 3rd is kept and later shown from the 1st to
                            // the 3rd.
                            AjouterAbsences(colonne, listeAbsences
                                .Where(a => a.PersonnelId == personnel.Id && a.DateDebut <= dernierJour && a.DateFin >= premierJour)
                                .OrderBy(a => a.DateDebut)
                                .ThenBy(a => a.DateFin)
                                .ToList(), premierJour, dernierJour);

                            // Lines are filtered by person only, so any line passed in is printed
                            // whatever its date. Sorting by date, then start time, orders both the
                            // weeks and the rows within each week.
                            var services = lignes
                                .Where(l => l.PersonnelId == personnel.Id)
                                .OrderBy(l => l.Date)
                                .ThenBy(l => l.Debut)
                                .ToList();

                            // Returning here leaves the absence table but draws no weeks and no
                            // month total.
                            if (services.Count == 0)
                            {
                                colonne.Item().PaddingTop(8).Text("Aucun service affecté pour ce mois.");
                                return;
                            }

                            // GroupBy keeps the order in which keys first appear, so with sorted
                            // input the weeks come out in chronological order.
                            foreach (var semaine in services.GroupBy(l => ObtenirLundi(l.Date)))
                            {
                                AjouterSemaine(colonne, personnel, semaine.Key, semaine.ToList(), premierJour, dernierJour);
                            }

                            colonne.Item().PaddingTop(10).LineHorizontal(1).LineColor("#244A73");
                            // Sums every line, so it equals the sum of the week totals, partial
                            // weeks included.
                            colonne.Item().PaddingTop(4).Text($"TOTAL DU MOIS : {services.Sum(l => l.Duree):0.##} h").FontSize(11).Bold();
                        });

                        page.Footer().AlignCenter().Text(texte =>
                        {
                            texte.Span("Page ");
                            texte.CurrentPageNumber();
                            texte.Span(" / ");
                            texte.TotalPages();
                        });
                    });
                }
            })
            .GeneratePdf(cheminFichier);
    }

    /// <summary>
    /// The absence dates are clipped to the month, as in the preview.
    /// </summary>
    private static void AjouterAbsences(
        ColumnDescriptor colonne,
        List<AbsencePersonnel> absences,
        DateOnly premierJour,
        DateOnly dernierJour
    )
    {
        // With no absence in the month, neither the heading nor the table is drawn.
        if (absences.Count == 0)
        {
            return;
        }

        colonne.Item().PaddingTop(4).Text("ABSENCES").Bold();
        colonne.Item().PaddingTop(2).Table(table =>
        {
            table.ColumnsDefinition(columns =>
            {
                // Constant widths are in points; the comment column takes the remaining width.
                columns.ConstantColumn(150); // Période
                columns.ConstantColumn(100); // Type
                columns.RelativeColumn();    // Commentaire
            });

            table.Header(header =>
            {
                foreach (var titre in new[] { "Période", "Type", "Commentaire" })
                {
                    header.Cell().Element(PersonnelPdfService.CelluleEntete).Text(titre);
                }
            });

            foreach (var absence in absences)
            {
                // Clips to the month: an absence ending after the last day shows the last day as
                // its end.
                var debut = absence.DateDebut < premierJour ? premierJour : absence.DateDebut;
                var fin = absence.DateFin > dernierJour ? dernierJour : absence.DateFin;
                // A one-day absence, or one clipped down to a single day, shows one date instead
                // of a range.
                AjouterCellule(table, debut == fin ? $"{debut:dd/MM/yyyy}" : $"{debut:dd/MM/yyyy} au {fin:dd/MM/yyyy}");
                AjouterCellule(table, absence.LibelleType);
                AjouterCellule(table, absence.Commentaire);
            }
        });
    }

    /// <summary>
    /// A week is compared with the contract only when it lies wholly in the month; otherwise only
    /// the month's part of it is totalled.
    /// </summary>
    private static void AjouterSemaine(
        ColumnDescriptor colonne,
        Personnel personnel,
        DateOnly lundi,
        List<LignePlanning> services,
        DateOnly premierJour,
        DateOnly dernierJour
    )
    {
        var dimanche = lundi.AddDays(6);
        // When a month starts on a Wednesday, its first week's Monday lies two days before
        // premierJour, so that week is partial; the same happens to a week that runs past
        // dernierJour.
        var semaineComplete = lundi >= premierJour && dimanche <= dernierJour;
        // Only the lines passed in are summed, so for a partial week the total covers just the
        // days inside the month.
        var totalSemaine = services.Sum(l => l.Duree);

        colonne.Item().PaddingTop(10).Text(
            $"SEMAINE DU {lundi:dd/MM/yyyy} AU {dimanche:dd/MM/yyyy}" +
            (semaineComplete ? string.Empty : " - période partielle dans ce mois")).Bold();

        colonne.Item().PaddingTop(2).Table(table =>
        {
            table.ColumnsDefinition(columns =>
            {
                columns.ConstantColumn(70); // Date
                columns.RelativeColumn();   // Jour
                columns.ConstantColumn(70); // Arrivée
                columns.ConstantColumn(70); // Départ
                columns.ConstantColumn(70); // Durée
            });

            table.Header(header =>
            {
                foreach (var titre in new[] { "Date", "Jour", "Arrivée", "Départ", "Durée" })
                {
                    header.Cell().Element(PersonnelPdfService.CelluleEntete).Text(titre);
                }
            });

            foreach (var ligne in services)
            {
                AjouterCellule(table, $"{ligne.Date:dd/MM/yyyy}");
                AjouterCellule(table, ligne.Jour);
                AjouterCellule(table, $"{ligne.Debut:HH:mm}");
                AjouterCellule(table, $"{ligne.Fin:HH:mm}");
                AjouterCellule(table, $"{ligne.Duree:0.##} h");
            }
        });

        // Format "+0.##;-0.##;0" has a positive, a negative and a zero section: 37.5 h worked
        // against 35 h shows "+2.5", 33 h shows "-2", and an exact match shows "0".
        colonne.Item().PaddingTop(3).Text(semaineComplete
            ? $"Total semaine : {totalSemaine:0.##} h - Contrat : {personnel.DureeHebdomadaire:0.##} h" +
              $" - Écart : {totalSemaine - personnel.DureeHebdomadaire:+0.##;-0.##;0} h"
            : $"Total affiché sur le mois : {totalSemaine:0.##} h");
    }

    /// <summary>
    /// DayOfWeek runs from Sunday = 0, so (day + 6) % 7 counts the days since Monday: Sunday gives
    /// 6 and steps back six days, Wednesday gives 2, and Monday gives 0 and stays put.
    /// </summary>
    private static DateOnly ObtenirLundi(DateOnly date)
        => date.AddDays(-(((int)date.DayOfWeek + 6) % 7));

    /// <summary>
    /// Ajoute une cellule de données au tableau PDF.
    /// </summary>
    private static void AjouterCellule(TableDescriptor table, string texte)
    {
        // Every data cell in both tables gets the same thin border and padding, so a style change
        // here applies to the absence and week tables alike.
        table.Cell()
            .Border(0.5f)
            .BorderColor("#B8C0C8")
            .PaddingHorizontal(3)
            .PaddingVertical(2)
            .Text(texte);
    }
}
