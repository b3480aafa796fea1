// Stand-in for QuestPDF (not served by the package registry here): lays the pages out and writes
// them with PDFsharp, with the DejaVu Sans fonts of the system (Debian's fonts-dejavu-core).
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace QuestPDF.Fluent;

internal static class RenduPdf
{
    public const string FamillePolice = "DejaVu Sans";
    private const string DossierPolices = "/usr/share/fonts/truetype/dejavu/";

    static RenduPdf() => GlobalFontSettings.FontResolver = new ResolveurPolices();

    private sealed class ResolveurPolices : IFontResolver
    {
        /// <summary>
        /// Every text is drawn in DejaVu Sans, or DejaVu Sans Bold when bold. The family name and
        /// the italic flag are ignored, unlike QuestPDF, which uses the family and italic style
        /// that the text asks for.
        /// </summary>
        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            => new(bold ? "DejaVuSans-Bold" : "DejaVuSans");

        public byte[] GetFont(string faceName) => File.ReadAllBytes(Path.Combine(DossierPolices, faceName + ".ttf"));
    }

    private sealed class PagePdf
    {
        public PagePdf(PageDescriptor modele) => Modele = modele;

        public PageDescriptor Modele { get; }
        public List<(Tranche Tranche, float Y)> Tranches { get; } = new();
    }

    public static void Generer(IReadOnlyList<PageDescriptor> modeles, string chemin)
    {
        // The pages are laid out first, so that "Page X / Y" knows Y when the pages are drawn.
        var pages = new List<PagePdf>();
        foreach (var modele in modeles)
        {
            var largeur = modele.Format.Width - 2 * modele.Marge;
            var haut = modele.Marge + modele.EnTete.Mesurer(largeur);
            var bas = modele.Format.Height - modele.Marge - modele.PiedDePage.Mesurer(largeur);
            var page = new PagePdf(modele);
            pages.Add(page);
            var y = haut;
            foreach (var tranche in modele.Contenu.Trancher(largeur))
            {
                if (y + tranche.Hauteur > bas && page.Tranches.Count > 0)
                {
                    pages.Add(page = new PagePdf(modele));
                    y = haut;
                    if (tranche.EnTete is { } enTete)
                    {
                        page.Tranches.Add((enTete, y));
                        y += enTete.Hauteur;
                    }
                }

                page.Tranches.Add((tranche, y));
                y += tranche.Hauteur;
            }
        }

        using var document = new PdfDocument();
        for (var numero = 1; numero <= pages.Count; numero++)
        {
            var modele = pages[numero - 1].Modele;
            var pagePdf = document.AddPage();
            pagePdf.Width = XUnit.FromPoint(modele.Format.Width);
            pagePdf.Height = XUnit.FromPoint(modele.Format.Height);
            using var graphique = XGraphics.FromPdfPage(pagePdf);
            var dessin = new Dessin(graphique, numero, pages.Count);
            var largeur = modele.Format.Width - 2 * modele.Marge;
            var hauteurPied = modele.PiedDePage.Mesurer(largeur);

            modele.EnTete.Dessiner(dessin, modele.Marge, modele.Marge, largeur, modele.EnTete.Mesurer(largeur));
            foreach (var (tranche, y) in pages[numero - 1].Tranches)
                tranche.Dessiner(dessin, modele.Marge, y);
            modele.PiedDePage.Dessiner(dessin, modele.Marge, modele.Format.Height - modele.Marge - hauteurPied, largeur, hauteurPied);
        }

        document.Save(chemin);
    }
}
