/*
 * This part of MainForm holds menu and button handlers for help, the licence, the rotation
 * settings, closing the form and exporting the plan. The help and licence menus pass the form and
 * its profile or licence service to helper classes. The rotation handlers write into
 * `_configuration`, the planning rows and `_affectations`. The export handlers build PDFs of the
 * month in `_moisAffiche` through `_planningPdfService`, then open them, attach them to a mail
 * draft or pass them on to WhatsApp. The `_chargementEnCours` flag is set during programmatic
 * updates so that change handlers ignore them. `DefinirModifie` records unsaved edits, which are
 * checked again when the form closes.
 */
using System.Diagnostics;

using GestionPlanningPersonnel.Core.Models;

using PELBERA.Help.Library.Services;
using System.Linq;
using GestionPlanningPersonnel.Core.Services;

using GestionPlanningPersonnel.Core.Profiles;

namespace GestionPlanningPersonnel.UI;

public partial class MainForm : Form
{
    #region Gestion de l'aide

    private async void mnuCheckForUpdates_Click(object sender, EventArgs e) => HelpHelper.mnuCheckForUpdates(this, _profile);

    private void mnuAbout_Click(object sender, EventArgs e) => HelpHelper.mnuAbout(this, _profile);

    #endregion

    #region Gestion de la licence

    private void mnuLicense_Click(object sender, EventArgs e) =>
        LicenseHelper.AfficherLicence(this, _licenseService, _profile);

    private void mnuImportLicense_Click(object sender, EventArgs e) =>
        LicenseHelper.ImporterLicence(this, _licenseService);

    #endregion

    private void dtpReferenceRotation_ValueChanged(object sender, EventArgs e)
    {
        // Returns at once while the form is loading or while this handler itself rewrites the
        // picker below.
        if (_chargementEnCours) return;

        var saisie = DateOnly.FromDateTime(dtpReferenceRotation.Value);
        var lundi = ObtenirLundi(saisie);

        // The configuration stores the date that `ObtenirLundi` derives from the input, not the
        // raw date the user picked.
        _configuration.DateReferenceRotation = lundi;

        if (saisie != lundi)
        {
            // Saves the flag and sets it so that assigning `Value` does not run this handler
            // again. It then restores the previous value rather than false, so a surrounding load
            // stays suppressed.
            var ancienChargement = _chargementEnCours;
            _chargementEnCours = true;
            dtpReferenceRotation.Value = lundi.ToDateTime(TimeOnly.MinValue);
            _chargementEnCours = ancienChargement;
        }

        // Reloads the displayed month so the rows pick up rotation weeks based on the new
        // reference date.
        ChargerMois();
        DefinirModifie(true);
    }

    private void btnAppliquerRotation_Click(object sender, EventArgs e)
    {
        // The default button is No because accepting overwrites every assignment of the month.
        var reponse = MessageBox.Show(
            this,
            $"Appliquer la rotation aux services de {_moisAffiche:MMMM yyyy} ?\n\n" +
            "Les affectations actuelles de ce mois seront remplacées.",
            "Appliquer les semaines types",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button2);

        if (reponse != DialogResult.Yes)
        {
            return;
        }

        // Suppresses change handlers while rows are rewritten in bulk. The `finally` block clears
        // the flag even if an assignment throws.
        _chargementEnCours = true;
        try
        {
            foreach (var ligne in _lignesPlanning)
            {
                // When no rotation entry exists for this week and slot, `TryGetValue` leaves
                // `personnelId` at its default value. The slot is then cleared, not kept.
                _rotation.TryGetValue((ligne.SemaineRotation, ligne.CreneauId), out var personnelId);
                ligne.PersonnelId = personnelId;
                // Keeps the `_affectations` dictionary, keyed by date and slot, in step with the
                // row just changed.
                _affectations[(ligne.Date, ligne.CreneauId)] = personnelId;
            }

            // Refreshes the bound grid once, after all rows have changed, instead of once per row.
            _lignesPlanning.ResetBindings();
        }
        finally
        {
            _chargementEnCours = false;
        }

        DefinirModifie(true);
        MettreAJourSynthese();
    }

    private void cboPersonnelApercu_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Rebuilds the preview text for the newly selected entry, except during loading.
        if (!_chargementEnCours) rtbApercu.Text = ConstruireApercu();
    }

    private void quitterToolStripMenuItem_Click(object sender, EventArgs e) => Close();
    private void nouveauToolStripMenuItem_Click(object sender, EventArgs e) => CreerNouveauPlanning();
    private void ouvrirToolStripMenuItem_Click(object sender, EventArgs e) => OuvrirPlanning();
    private void enregistrerToolStripMenuItem_Click(object sender, EventArgs e) =>
        EnregistrerPlanning();
    private void enregistrerSousToolStripMenuItem_Click(object sender, EventArgs e) =>
        EnregistrerPlanningSous();

    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Cancels the close when `ConfirmerAbandonModifications` returns false.
        if (!ConfirmerAbandonModifications()) e.Cancel = true;
    }

    private void btnEnvoyerMail_Click(object sender, EventArgs e)
    {
        // The combo can also hold non-Personnel entries, such as the "Tous les salariés" text,
        // which this single-recipient action refuses.
        if (cboPersonnelApercu.SelectedItem is not Personnel personnel)
        {
            MessageBox.Show(this, "Sélectionnez un salarié précis dans l'aperçu.",
                "Envoi par mail", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // Any failure, including a missing address, is shown to the user instead of propagating
        // out of the click handler.
        try { PreparerCourrielPersonnel(personnel); }
        catch (Exception ex)
        {
            MessageBox.Show(this, "Le message n'a pas pu être préparé.\n\n" + ex.Message,
                "Envoi par mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void PreparerCourrielPersonnel(Personnel personnel)
    {
        // Throws rather than showing a message, so the bulk sender can collect the error and
        // continue with the next person.
        if (string.IsNullOrWhiteSpace(personnel.AdresseEmail))
        {
            throw new InvalidOperationException(personnel.NomComplet + " n'a pas d'adresse mail.");
        }

        // A new GUID subfolder per call keeps PDFs for the same person and month from colliding
        // between drafts.
        var dossier = Path.Combine(Path.GetTempPath(), "GestionPlanningPersonnel", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dossier);

        // For example, first name "Anne" and surname "O:Neil" give the base name "Anne-O-Neil".
        var baseNom = NettoyerNomFichier(personnel.Prenom + "-" + personnel.Nom);
        var chemin = Path.Combine(dossier, $"Planning-{baseNom}-{_moisAffiche:yyyy-MM}.pdf");

        _planningPdfService.GenererPdf(chemin, [personnel], _lignesPlanning, _moisAffiche, _absences);
        MapiMailService.OuvrirBrouillon(personnel, chemin, _moisAffiche);
    }


    private void btnEnvoyerTousMails_Click(object sender, EventArgs e)
    {
        // The first and last day bound the displayed month. `DaysInMonth` handles 28 to 31 days,
        // including leap years.
        var premierJour = new DateOnly(_moisAffiche.Year, _moisAffiche.Month, 1);
        var dernierJour = new DateOnly(_moisAffiche.Year, _moisAffiche.Month, DateTime.DaysInMonth(_moisAffiche.Year, _moisAffiche.Month));

        // Selects only active staff who have at least one planning row in that month, sorted by
        // surname and then first name.
        var personnelsAPreparer = _personnels
            .Where(p => p.Actif)
            .Where(p => _lignesPlanning.Any(l => l.PersonnelId == p.Id && l.Date >= premierJour && l.Date <= dernierJour))
            .OrderBy(p => p.Nom)
            .ThenBy(p => p.Prenom)
            .ToList();

        // People without an address are counted so the confirmation can mention them. `avecMail`
        // holds the rest.
        var ignorés = personnelsAPreparer.Where(p => string.IsNullOrWhiteSpace(p.AdresseEmail)).ToList();
        var avecMail = personnelsAPreparer.Except(ignorés).ToList();

        if (avecMail.Count == 0)
        {
            MessageBox.Show(this, "Aucun salarié avec un planning et une adresse mail.", "Envoi général", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        var message = $"Préparer {avecMail.Count} message(s) dans Thunderbird ?" +
            (ignorés.Count > 0 ? $"\n\n{ignorés.Count} salarié(s) sans adresse mail seront ignorés." : string.Empty);

        if (MessageBox.Show(this, message, "Envoi général", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
        {
            return;
        }

        // One failure does not stop the loop. All errors are reported together at the end, and
        // nothing is shown if every draft succeeds.
        var erreurs = new List<string>();
        foreach (var personnel in avecMail)
        {
            try { PreparerCourrielPersonnel(personnel); }
            catch (Exception ex) { erreurs.Add(personnel.NomComplet + " : " + ex.Message); }
        }

        if (erreurs.Count > 0)
        {
            MessageBox.Show(this, "Certains messages n'ont pas été préparés :\n\n" + string.Join("\n", erreurs),
                "Envoi général", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    /// <summary>
    /// Replaces each character that is invalid in a file name with '-'. Every other character is
    /// kept.
    /// </summary>
    private static string NettoyerNomFichier(string valeur)
    {
        var caracteresInterdits = Path.GetInvalidFileNameChars();
        return new string(valeur.Select(lettre => caracteresInterdits.Contains(lettre) ? '-' : lettre).ToArray());
    }

    /// <summary>
    /// Builds the same name pattern as `PreparerCourrielPersonnel`: "Planning-", the cleaned name,
    /// then the month as yyyy-MM.
    /// </summary>
    private string ConstruireNomFichierPlanningPdf(Personnel personnel) =>
        $"Planning-{NettoyerNomFichier(personnel.Prenom + "-" + personnel.Nom)}-{_moisAffiche:yyyy-MM}.pdf";

    private string GenererPdfPersonnelTemporaire(Personnel personnel)
    {
        // Unlike the mail path, this uses one fixed folder, so the same person and month always
        // map to the same path.
        var dossier = Path.Combine(Path.GetTempPath(), "GestionPlanningPersonnel", "Plannings");
        Directory.CreateDirectory(dossier);

        var chemin = Path.Combine(dossier, ConstruireNomFichierPlanningPdf(personnel));
        _planningPdfService.GenererPdf(chemin, [personnel], _lignesPlanning, _moisAffiche, _absences);
        return chemin;
    }

    private void btnEnregistrerPdf_Click(object sender, EventArgs e)
    {
        List<Personnel> personnelsAExporter;

        // A single person exports only that person. The "Tous les salariés" entry exports every
        // active person, even those with no rows this month.
        if (cboPersonnelApercu.SelectedItem is Personnel personnel)
        {
            personnelsAExporter = [personnel];
        }
        else if (cboPersonnelApercu.SelectedItem is string message &&
            message == "Tous les salariés")
        {
            personnelsAExporter = _personnels
                .Where(p => p.Actif)
                .OrderBy(p => p.Nom)
                .ThenBy(p => p.Prenom)
                .ToList();
        }
        else
        {
            MessageBox.Show(this, "Sélectionnez « Tous les salariés » ou un salarié précis.",
                "Export PDF", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        if (personnelsAExporter.Count == 0)
        {
            MessageBox.Show(this, "Aucun salarié actif à exporter.", "Export PDF",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // One person gets a name-based suggestion, and several people get a generic monthly name.
        var nomSuggere = personnelsAExporter.Count == 1
            ? $"Planning-{personnelsAExporter[0].Prenom}-{personnelsAExporter[0].Nom}-{_moisAffiche:yyyy-MM}.pdf"
            : $"Planning-Personnel-{_moisAffiche:yyyy-MM}.pdf";

        using var dialogue = new SaveFileDialog
        {
            Title = "Enregistrer le planning en PDF",
            Filter = "Document PDF (*.pdf)|*.pdf",
            DefaultExt = "pdf",
            AddExtension = true,
            FileName = nomSuggere,
            OverwritePrompt = true
        };

        // Cancelling the dialog leaves nothing created.
        if (dialogue.ShowDialog(this) != DialogResult.OK) return;

        try
        {
            _planningPdfService.GenererPdf(dialogue.FileName, personnelsAExporter, _lignesPlanning, _moisAffiche, _absences);
            // Shell execution opens the new file in whatever program is associated with PDF.
            Process.Start(new ProcessStartInfo { FileName = dialogue.FileName, UseShellExecute = true });
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, "Le PDF n'a pas pu être créé.\n\n" + ex.Message,
                "Erreur PDF", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void btnEnvoyerWhatsApp_Click(object sender, EventArgs e)
    {
        // WhatsApp sending needs a specific person, not the all-staff entry.
        if (cboPersonnelApercu.SelectedItem is not Personnel personnel)
        {
            MessageBox.Show(this, "Sélectionnez d'abord un membre du personnel.", "WhatsApp", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        EnvoyerPlanningWhatsApp(personnel);
    }

    protected override void Dispose(bool disposing)
    {
        // Designer components are released only on an explicit dispose, not when called from a
        // finalizer.
        if (disposing)
        {
            components?.Dispose();
        }
        base.Dispose(disposing);
    }
}
