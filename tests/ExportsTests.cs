/*
 * Tests the preview and each export of the main window. PreparerFevrier builds a fixed February,
 * and each test then picks a preview item with Choisir before pressing a button. Dialog answers
 * are queued on the pilote before the click, in the order the dialogs open, and pilote.Messages
 * returns the texts shown. Results are read back outside the program: Apercu gives the preview
 * text, TextePdf extracts a written PDF's text with pdftotext, and Brouillons reads the mail
 * drafts left under the test folder.
 */
using System.Diagnostics;
using GestionPlanningPersonnel.Core.Models;
using GestionPlanningPersonnel.UI;

namespace GestionPlanningPersonnel.Tests;

/// <summary>
/// The preview and what leaves the program: PDF files, mail drafts, WhatsApp.
/// </summary>
public sealed class ExportsTests : EssaiFenetre
{
    /// <summary>
    /// February 2026: Jeanne (35 h, with phone and mail) opens from Monday 2 to Friday 6 and on
    /// Sunday 1st, the end of a week begun in January; Paul has neither phone nor mail and one
    /// service; Jeanne is in training on the 20th.
    /// </summary>
    private static (Personnel Jeanne, Personnel Paul) PreparerFevrier(MainForm fenetre, Pilote pilote)
    {
        // The month is set before any assignment, so the row numbers below index February's
        // planning.
        Reflexion.Champ<DateTimePicker>(fenetre, "dtpMois").Value = new DateTime(2026, 2, 1);
        // Two staff forms are queued for the two clicks that follow: the first with phone and
        // mail, the second with a name only. The lookups by upper-case Nom show that the entered
        // name is stored in capitals.
        pilote.Puis(f => Fenetres.SaisirPersonnel(f, "Dupont", "06 12 34 56 78", "jeanne@exemple.fr"))
            .Puis(f => Fenetres.SaisirPersonnel(f, "Martin"));
        Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
        Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
        var jeanne = Fenetres.Personnels(fenetre).Single(p => p.Nom == "DUPONT");
        var paul = Fenetres.Personnels(fenetre).Single(p => p.Nom == "MARTIN");
        paul.Prenom = "Paul";
        // Jeanne gets six services and Paul gets row 3. Jeanne's month total below is their sum:
        // 6,5 h on Sunday the 1st plus 35 h from Monday the 2nd to Friday the 6th gives 41,5 h.
        foreach (var ligne in new[] { 0, 2, 5, 8, 11, 14 })
            Fenetres.Affecter(fenetre, "dgvPlanning", ligne, jeanne.Id);
        Fenetres.Affecter(fenetre, "dgvPlanning", 3, paul.Id);
        Reflexion.Champ<System.ComponentModel.BindingList<AbsencePersonnel>>(fenetre, "_absences").Add(new AbsencePersonnel
        {
            PersonnelId = jeanne.Id,
            Type = TypeAbsence.Formation,
            DateDebut = new DateOnly(2026, 2, 20),
            DateFin = new DateOnly(2026, 2, 20)
        });
        return (jeanne, paul);
    }

    /// <summary>
    /// Items of the preview's list: 0 "Tous les salariés", 1 "Planning général", then the staff
    /// by name (2 Jeanne DUPONT, 3 Paul MARTIN).
    /// </summary>
    private static void Choisir(MainForm fenetre, int element)
        => Reflexion.Champ<ComboBox>(fenetre, "cboPersonnelApercu").SelectedIndex = element;

    private static string Apercu(MainForm fenetre) => Reflexion.Champ<RichTextBox>(fenetre, "rtbApercu").Text;

    /// <summary>
    /// Runs pdftotext in layout mode with "-" as the output, so the text arrives on standard
    /// output, read as UTF-8 for the accented labels. The output is read to its end before
    /// WaitForExit, which keeps a full pipe from blocking the child process. pdftotext must be on
    /// the PATH, or Process.Start throws.
    /// </summary>
    internal static string TextePdf(string chemin)
    {
        var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", $"-layout \"{chemin}\" -")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            StandardOutputEncoding = System.Text.Encoding.UTF8
        })!;
        var texte = pdftotext.StandardOutput.ReadToEnd();
        pdftotext.WaitForExit();
        return texte;
    }

    [Fact]
    public void L_apercu_montre_le_planning_general_tous_les_salaries_et_un_salarie()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            PreparerFevrier(fenetre, pilote);

            Choisir(fenetre, 1);
            Assert.StartsWith("LE SYRERA - PLANNING DU PERSONNEL\nFÉVRIER 2026", Apercu(fenetre));
            Assert.Contains("Jeanne DUPONT                     41,5 h", Apercu(fenetre));

            Choisir(fenetre, 2);
            var jeanne = Apercu(fenetre);
            Assert.Contains("Salarié : Jeanne DUPONT\nContrat : CDI - 35 h par semaine - Rotatif\nABSENCES", jeanne);
            Assert.Contains("20/02/2026               Formation", jeanne);
            // The week of 26 January to 1 February lies only partly in February, so only the
            // service of Sunday the 1st is counted, giving the 6,5 h shown.
            Assert.Contains("SEMAINE DU 26/01/2026 AU 01/02/2026 - période partielle dans ce mois", jeanne);
            Assert.Contains("Total affiché sur le mois : 6,5 h", jeanne);
            Assert.Contains("Total semaine : 35 h - Contrat : 35 h - Écart : 0 h", jeanne);
            Assert.EndsWith("TOTAL DU MOIS : 41,5 h\n", jeanne);

            Choisir(fenetre, 0);
            Assert.Contains("Salarié : Jeanne DUPONT", Apercu(fenetre));
            Assert.Contains(new string('#', 76) + "\n\nRÉSIDENCE LES PINS - PLANNING NOMINATIF", Apercu(fenetre));
            Assert.Contains("Salarié : Paul MARTIN", Apercu(fenetre));
        });
    }

    [Fact]
    public void Le_planning_s_enregistre_en_pdf_pour_un_salarie_ou_pour_tous()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            PreparerFevrier(fenetre, pilote);
            var unSalarie = Path.Combine(Dossier, "jeanne.pdf");
            var tous = Path.Combine(Dossier, "tous.pdf");

            // After writing, opening the PDF with the desktop's application fails here (README).
            Choisir(fenetre, 2);
            // Steps follow the dialogs. The file chooser gets the path, then OK answers the
            // failure message that comes after writing. The third click, on the general planning,
            // opens no chooser and only gets the refusal.
            pilote.Puis(f => Pilote.Fichier(f, unSalarie)).Puis(DialogResult.OK);
            Fenetres.Cliquer(fenetre, "btnEnregistrerPdf");
            Choisir(fenetre, 0);
            pilote.Puis(f => Pilote.Fichier(f, tous)).Puis(DialogResult.OK);
            Fenetres.Cliquer(fenetre, "btnEnregistrerPdf");
            Choisir(fenetre, 1);
            pilote.Puis(DialogResult.OK);
            Fenetres.Cliquer(fenetre, "btnEnregistrerPdf");
            pilote.Verifier();
            Assert.StartsWith("Le PDF n'a pas pu être créé.", pilote.Messages[0]);
            Assert.Equal("Sélectionnez « Tous les salariés » ou un salarié précis.", pilote.Messages.Last());

            // Both files were written despite the failure messages. One staff member fits on one
            // page, while the all-staff file reaches Page 2 / 2.
            var texte = TextePdf(unSalarie);
            Assert.Contains("PLANNING NOMINATIF", texte);
            Assert.Contains("Salarié : Jeanne DUPONT", texte);
            Assert.Contains("SEMAINE DU 02/02/2026 AU 08/02/2026", texte);
            Assert.Contains("Total semaine : 35 h - Contrat : 35 h - Écart : 0 h", texte);
            Assert.Contains("TOTAL DU MOIS : 41,5 h", texte);
            Assert.Contains("Page 1 / 1", texte);

            texte = TextePdf(tous);
            Assert.Contains("Salarié : Paul MARTIN", texte);
            Assert.Contains("Page 2 / 2", texte);
        });
    }

    /// <summary>
    /// Reads every draft in the brouillons folder, sorted by path and each read whole. A missing
    /// folder gives an empty array, so the tests can assert that no draft exists before the first
    /// one is written.
    /// </summary>
    private string[] Brouillons()
    {
        var dossier = Path.Combine(Dossier, "brouillons");
        return Directory.Exists(dossier)
            ? Directory.GetFiles(dossier).OrderBy(f => f).Select(f => File.ReadAllText(f)).ToArray()
            : Array.Empty<string>();
    }

    [Fact]
    public void Envoyer_par_mail_prepare_un_brouillon_avec_le_pdf_du_salarie()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            PreparerFevrier(fenetre, pilote);

            // The two OKs answer two refusals: item 0 is not a single person, and item 3, Paul,
            // has no address. Neither click writes a draft; only item 2 then writes one, with no
            // message.
            pilote.Puis(DialogResult.OK).Puis(DialogResult.OK);
            Choisir(fenetre, 0);
            Fenetres.Cliquer(fenetre, "btnEnvoyerMail");
            Choisir(fenetre, 3);
            Fenetres.Cliquer(fenetre, "btnEnvoyerMail");
            Assert.Empty(Brouillons());
            Choisir(fenetre, 2);
            Fenetres.Cliquer(fenetre, "btnEnvoyerMail");
            pilote.Verifier();
            Assert.Equal(new[]
            {
                "Sélectionnez un salarié précis dans l'aperçu.",
                "Le message n'a pas pu être préparé.\n\nPaul MARTIN n'a pas d'adresse mail."
            }, pilote.Messages);

            var brouillon = Assert.Single(Brouillons());
            Assert.StartsWith("À : Jeanne DUPONT <jeanne@exemple.fr>\nObjet : Planning février 2026\nPièce jointe : ", brouillon);
            Assert.Contains("Bonjour Jeanne,", brouillon);
            // The third line of the draft holds the attachment path after its label, and the PDF
            // is read back from that path.
            var pdf = brouillon.Split('\n')[2].Substring("Pièce jointe : ".Length);
            Assert.EndsWith("Planning-Jeanne-DUPONT-2026-02.pdf", pdf);
            Assert.Contains("Salarié : Jeanne DUPONT", TextePdf(pdf));
        });
    }

    [Fact]
    public void Envoyer_tous_les_mails_prepare_un_brouillon_par_salarie_avec_adresse()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            var (_, paul) = PreparerFevrier(fenetre, pilote);
            pilote.Puis(f => Fenetres.SaisirPersonnel(f, "Sans-Service", email: "autre@exemple.fr"));
            Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");

            // The first click is answered No and writes nothing; the second, answered Yes, writes
            // the drafts. In the question, Jeanne gives the 1 message and Paul is the 1 ignored.
            // Sans-Service has a mail address but no February service, so it counts in neither.
            pilote.Puis(DialogResult.No).Puis(DialogResult.Yes);
            Fenetres.Cliquer(fenetre, "btnEnvoyerTousMails");
            Assert.Empty(Brouillons());
            Fenetres.Cliquer(fenetre, "btnEnvoyerTousMails");
            pilote.Verifier();
            Assert.Equal("Préparer 1 message(s) dans Thunderbird ?\n\n1 salarié(s) sans adresse mail seront ignorés.",
                pilote.Messages.Last());
            Assert.StartsWith("À : Jeanne DUPONT <jeanne@exemple.fr>", Assert.Single(Brouillons()));

            // With Paul on leave of addresses too, nobody is left to write to.
            Fenetres.Personnels(fenetre).Single(p => p.Nom == "DUPONT").AdresseEmail = string.Empty;
            pilote.Puis(DialogResult.OK);
            Fenetres.Cliquer(fenetre, "btnEnvoyerTousMails");
            pilote.Verifier();
            Assert.Equal("Aucun salarié avec un planning et une adresse mail.", pilote.Messages.Last());
            Assert.Empty(paul.AdresseEmail);
        });
    }

    [Fact]
    public void Envoyer_whatsapp_ecrit_le_pdf_puis_ouvre_whatsapp_sur_le_numero()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            PreparerFevrier(fenetre, pilote);
            // The program writes it in the user's temporary folder, which Mono reads once per run.
            var pdf = Path.Combine(Path.GetTempPath(), "GestionPlanningPersonnel", "Plannings", "Planning-Jeanne-DUPONT-2026-02.pdf");
            File.Delete(pdf);

            pilote.Puis(DialogResult.OK);
            // Paul has no phone number, and the refusal comes before any PDF is written, as the
            // missing file then shows.
            Choisir(fenetre, 3);
            Fenetres.Cliquer(fenetre, "btnEnvoyerWhatsApp");
            pilote.Verifier();
            Assert.Equal("Ce membre du personnel n'a pas de numéro de téléphone.", pilote.Messages.Single());
            Assert.False(File.Exists(pdf));

            // The whatsapp:// address never reaches the system's handler under Mono (README).
            Choisir(fenetre, 2);
            // The click fails only after the PDF is written, so the file is still checked. Both
            // spellings of the number become 33612345678: spaces are dropped, and the leading 0 or
            // 0033 turns into 33.
            Assert.ThrowsAny<Exception>(() => Fenetres.Cliquer(fenetre, "btnEnvoyerWhatsApp"));
            Assert.Contains("Salarié : Jeanne DUPONT", TextePdf(pdf));
            Assert.Equal("33612345678", Reflexion.Appeler(typeof(MainForm), "NettoyerNumeroWhatsApp", "06 12 34 56 78"));
            Assert.Equal("33612345678", Reflexion.Appeler(typeof(MainForm), "NettoyerNumeroWhatsApp", "0033 6 12 34 56 78"));
        });
    }

    [Fact]
    public void La_liste_du_personnel_s_exporte_en_pdf_sur_plusieurs_pages()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            var personnels = Fenetres.Personnels(fenetre);
            // Sixty staff are named NOM01 to NOM60, where the two-digit numbers keep name order
            // equal to number order. Only NOM07 is inactive, so the header counts 60 staff and 59
            // active.
            for (var numero = 1; numero <= 60; numero++)
                personnels.Add(new Personnel { Nom = $"NOM{numero:00}", Prenom = "Prénom", DureeHebdomadaire = 35, Actif = numero != 7 });
            var chemin = Path.Combine(Dossier, "liste.pdf");

            pilote.Puis(f => Pilote.Fichier(f, chemin)).Puis(DialogResult.OK);
            Fenetres.Menu(fenetre, "exporterListePersonnelToolStripMenuItem");
            pilote.Verifier();
            Assert.StartsWith("La liste du personnel n'a pas pu être créée.", pilote.Messages.Single());

            // pdftotext ends each page with a form feed. Splitting on it gives the pages plus
            // blank trailing text, which the filter drops. Three pages remain, and each repeats
            // the column titles.
            var pages = TextePdf(chemin).Split('\f').Where(p => p.Trim().Length > 0).ToList();
            Assert.Equal(3, pages.Count);
            Assert.Contains("Effectif : 60", pages[0]);
            Assert.Contains("Personnel actif : 59", pages[0]);
            Assert.Matches(@"NOM07\s+Prénom.*Inactif", pages[0]);
            Assert.All(pages, p => Assert.Matches(@"Nom\s+Prénom\s+Téléphone", p));
            Assert.Contains("NOM60", pages[2]);
            Assert.Contains("Page 3 / 3", pages[2]);
        });
    }
}
