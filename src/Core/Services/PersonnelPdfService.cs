/*
 * Renders a list of staff members into a landscape A4 PDF at a given path, using QuestPDF's fluent
 * document builder. GenererPdf sorts the input and turns it into a list once, then builds three
 * parts: a header with headcount figures, a nine-column table with one row per member, and a
 * footer with page numbers. Header cells are styled through CelluleEntete, and every data cell
 * goes through AjouterCellule. Both helpers use the same border width and color. Empty input stops
 * the method with an exception before any document is built.
 */
using GestionPlanningPersonnel.Core.Models;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace GestionPlanningPersonnel.Core.Services;

/// <summary>
/// Service de génération du PDF de la liste du personnel.
/// </summary>
public sealed class PersonnelPdfService
{
    /// <summary>
    /// Génère le PDF de la liste du personnel.
    /// </summary>
    public void GenererPdf(
        string cheminFichier,
        IEnumerable<Personnel> personnels
    )
    {
        // Sorting by Nom then Prenom and calling ToList enumerates the source only once. The
        // resulting list is then reused for the counts and the row indexes, so a lazy source
        // sequence is not run again.
        var liste = personnels
            .OrderBy(p => p.Nom)
            .ThenBy(p => p.Prenom)
            .ToList();

        // An empty list throws InvalidOperationException, so GeneratePdf is never reached and
        // nothing is written to cheminFichier.
        if (liste.Count == 0)
        {
            throw new InvalidOperationException(
                "Aucun membre du personnel à exporter."
            );
        }

        Document
            .Create(document =>
            {
                document.Page(page =>
                {
                    page.Size(PageSizes.A4.Landscape());
                    page.Margin(1.2f, Unit.Centimetre);

                    // Sets the base font size for all page text; the title, header cells and data
                    // cells build on this style.
                    page.DefaultTextStyle(style => style.FontSize(7.5f));

                    page.Header().Column(colonne =>
                    {
                        colonne.Item()
                            .AlignCenter()
                            .Text("LISTE DU PERSONNEL")
                            .FontSize(15)
                            .Bold();

                        // The two relative items split the row width equally: a left block with
                        // the establishment name and address, and a right-aligned block with the
                        // figures.
                        colonne.Item().PaddingTop(4).Row(ligne =>
                        {
                            ligne.RelativeItem().Column(gauche =>
                            {
                                gauche.Item().Text("RÉSIDENCE DES TILLEULS").Bold();
                                gauche.Item().Text("12 rue des Lilas, Villeneuve");
                            });

                            ligne.RelativeItem().AlignRight().Column(droite =>
                            {
                                droite.Item().Text(
                                    $"Effectif : {liste.Count}"
                                );

                                // Counts only members whose Actif is true. For example, 12 listed
                                // members with 3 inactive show "Effectif : 12" and "Personnel
                                // actif : 9".
                                droite.Item().Text(
                                    $"Personnel actif : {liste.Count(p => p.Actif)}"
                                );

                                // Uses the local machine clock, formatted day/month/year.
                                droite.Item().Text(
                                    $"Édité le {DateTime.Now:dd/MM/yyyy}"
                                );
                            });
                        });

                        colonne.Item()
                            .PaddingVertical(5)
                            .LineHorizontal(1)
                            .LineColor("#244A73");
                    });

                    page.Content().Table(table =>
                    {
                        // These nine columns must stay in the same order as the header titles and
                        // the nine AjouterCellule calls per row. QuestPDF fills cells left to
                        // right, so a mismatch shifts values into the wrong columns. Constant
                        // widths are in points, and relative columns share the remaining width in
                        // proportion; Mail gets 2/4.2 of it.
                        table.ColumnsDefinition(columns =>
                        {
                            columns.RelativeColumn(1.10f); // Nom
                            columns.RelativeColumn(1.10f); // Prénom
                            columns.ConstantColumn(82);    // Téléphone
                            columns.RelativeColumn(2.00f); // Mail
                            columns.ConstantColumn(52);    // Contrat
                            columns.ConstantColumn(55);    // Heures
                            columns.ConstantColumn(72);    // Planning
                            columns.ConstantColumn(58);    // Week-end fixe
                            columns.ConstantColumn(48);    // Statut
                        });

                        // QuestPDF repeats the table header at the top of every page the table
                        // spans.
                        table.Header(header =>
                        {
                            string[] titres =
                            {
                                "Nom",
                                "Prénom",
                                "Téléphone",
                                "Adresse mail",
                                "Contrat",
                                "Heures",
                                "Planning",
                                "Week-end fixe",
                                "Statut"
                            };

                            foreach (string titre in titres)
                            {
                                header.Cell().Element(CelluleEntete).Text(titre);
                            }
                        });

                        for (int index = 0; index < liste.Count; index++)
                        {
                            Personnel personnel = liste[index];

                            // Inactive members always get the pink tint, whatever their position.
                            // Active rows alternate by index parity: indexes 1, 3 and 5 are
                            // blue-grey, while even ones are white. Because index counts inactive
                            // rows too, the striping among active rows can look irregular.
                            string couleurLigne =
                                !personnel.Actif ? "#F7E6E6" :
                                index % 2 == 1 ? "#EEF3F8" :
                                Colors.White;

                            AjouterCellule(table, personnel.Nom, couleurLigne);
                            AjouterCellule(table, personnel.Prenom, couleurLigne);
                            AjouterCellule(table, personnel.NumeroTelephone, couleurLigne);
                            AjouterCellule(table, personnel.AdresseEmail, couleurLigne);
                            // Enum ToString writes the member name as it is declared.
                            AjouterCellule(table, personnel.TypeContrat.ToString(), couleurLigne);
                            // The "0.##" format drops trailing zeros, so 35 prints as "35 h" and
                            // 17.5 as "17.5 h" or "17,5 h", depending on the current culture.
                            AjouterCellule(
                                table,
                                $"{personnel.DureeHebdomadaire:0.##} h",
                                couleurLigne
                            );
                            AjouterCellule(
                                table,
                                personnel.ModePlanning.ToString(),
                                couleurLigne
                            );
                            AjouterCellule(
                                table,
                                personnel.AffectationWeekEndFixe ? "Oui" : "Non",
                                couleurLigne
                            );
                            AjouterCellule(
                                table,
                                personnel.Actif ? "Actif" : "Inactif",
                                couleurLigne
                            );
                        }
                    });

                    // QuestPDF resolves CurrentPageNumber and TotalPages at layout time, giving
                    // for example "Page 2 / 5".
                    page.Footer().AlignCenter().Text(texte =>
                    {
                        texte.Span("Page ");
                        texte.CurrentPageNumber();
                        texte.Span(" / ");
                        texte.TotalPages();
                    });
                });
            })
            .GeneratePdf(cheminFichier);
    }

    /// <summary>
    /// Style d'une cellule d'en-tête.
    /// </summary>
    internal static QuestPDF.Infrastructure.IContainer CelluleEntete(
        QuestPDF.Infrastructure.IContainer container
    )
    {
        // Header cells get a dark blue background, the same thin border as data cells, and white
        // bold text. Setting the text style through DefaultTextStyle means the Text call in the
        // header loop inherits it.
        return container
            .Background("#244A73")
            .Border(0.5f)
            .BorderColor("#B8C0C8")
            .Padding(3)
            .DefaultTextStyle(style => style.Bold().FontColor(Colors.White));
    }

    /// <summary>
    /// Ajoute une cellule de données au tableau PDF.
    /// </summary>
    private static void AjouterCellule(
        TableDescriptor table,
        string texte,
        string couleur
    )
    {
        // Each call adds exactly one cell. The table puts it in the next free column and wraps to
        // a new row after nine cells, and the text keeps the page's normal 7.5 style.
        table.Cell()
            .Background(couleur)
            .Border(0.5f)
            .BorderColor("#B8C0C8")
            .PaddingHorizontal(3)
            .PaddingVertical(3)
            .Text(texte);
    }
}
