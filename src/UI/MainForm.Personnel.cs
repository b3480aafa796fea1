/*
 * Handles the staff side of the main window and the two editable grids. It builds a per-employee
 * monthly text preview, with absences listed first and services grouped into Monday-to-Sunday
 * weeks. It keeps the preview selector in step with the staff list, and adds, edits or deletes
 * staff, rolling memory back if EnregistrerPersonnelPermanent fails. It also checks edits in the
 * planning and rotation grids before writing them into _affectations, keyed by (date, slot), or
 * _rotation, keyed by (week, slot). Code that changes bound data itself sets _chargementEnCours so
 * the CellValueChanged handlers ignore it, and always restores the previous value rather than
 * forcing false.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GestionPlanningPersonnel.Core.Models;
using GestionPlanningPersonnel.Core.Services;
using GestionPlanningPersonnel.UI.Forms;

namespace GestionPlanningPersonnel.UI;

public partial class MainForm : Form
{
    /// <summary>
    /// Takes this employee's lines from _lignesPlanning sorted by date then start time. GroupBy
    /// keeps first-occurrence order, so weeks come out in date order and lines inside each week
    /// stay sorted.
    /// </summary>
    private string ConstruireApercuNominatif(Personnel personnel)
    {
        var texte = new StringBuilder();

        texte.AppendLine("RÉSIDENCE LES PINS - PLANNING NOMINATIF");
        // Month name in the current culture, upper-cased for the heading.
        texte.AppendLine(_moisAffiche.ToString("MMMM yyyy", System.Globalization.CultureInfo.CurrentCulture).ToUpperInvariant());
        texte.AppendLine(new string('=', 76));
        texte.AppendLine($"Salarié : {personnel.NomComplet}");
        texte.AppendLine($"Contrat : {personnel.TypeContrat} - {personnel.DureeHebdomadaire:0.##} h par semaine - {personnel.ModePlanning}");
        texte.Append(ConstruireTexteAbsencesMois(personnel));
        texte.AppendLine(new string('=', 76));

        var services = _lignesPlanning
            .Where(l => l.PersonnelId == personnel.Id)
            .OrderBy(l => l.Date)
            .ThenBy(l => l.Debut)
            .ToList();

        // With no services the text ends here, so no weekly blocks and no monthly total are
        // printed.
        if (services.Count == 0)
        {
            texte.AppendLine();
            texte.AppendLine("Aucun service affecté pour ce mois.");
            return texte.ToString();
        }

        var premierJourMois = new DateOnly(_moisAffiche.Year, _moisAffiche.Month, 1);
        var dernierJourMois = new DateOnly(
            _moisAffiche.Year,
            _moisAffiche.Month,
            DateTime.DaysInMonth(_moisAffiche.Year, _moisAffiche.Month));

        foreach (var semaine in services.GroupBy(l => ObtenirLundi(l.Date)))
        {
            var lundi = semaine.Key;
            var dimanche = lundi.AddDays(6);
            // A week that crosses a month boundary is partial. For example, if the month starts on
            // a Wednesday, the first week's Monday falls in the previous month.
            var semaineComplete = lundi >= premierJourMois && dimanche <= dernierJourMois;

            var totalSemaine = semaine.Sum(l => l.Duree);

            texte.AppendLine();
            texte.AppendLine($"SEMAINE DU {lundi:dd/MM/yyyy} AU {dimanche:dd/MM/yyyy}" +
                (semaineComplete ? string.Empty : " - période partielle dans ce mois"));
            texte.AppendLine(new string('-', 76));
            texte.AppendLine(
                $"{"Date",-12}" +
                $"{"Jour",-12}" +
                $"{"Arrivée",10}" +
                $"{"Départ",10}" +
                $"{"Durée",10}");

            foreach (var ligne in semaine)
            {
                texte.AppendLine(
                    $"{ligne.Date:dd/MM/yyyy}  " +
                    $"{ligne.Jour,-10}" +
                    $"{ligne.Debut,10:HH:mm}" +
                    $"{ligne.Fin,10:HH:mm}" +
                    $"{ligne.Duree,9:0.##} h");
            }

            // Only complete weeks are compared with contract hours. Partial weeks show just the
            // hours listed here.
            if (semaineComplete)
            {
                // Example: 37 h worked on a 35 h contract prints "+2 h". The format string forces
                // a sign and prints a plain "0" when hours match.
                var ecartSemaine = totalSemaine - personnel.DureeHebdomadaire;

                texte.AppendLine(
                    $"Total semaine : {totalSemaine:0.##} h" +
                    $" - Contrat : {personnel.DureeHebdomadaire:0.##} h" +
                    $" - Écart : {ecartSemaine:+0.##;-0.##;0} h");
            }
            else
            {
                texte.AppendLine($"Total affiché sur le mois : {totalSemaine:0.##} h");
            }
        }

        var totalMois = services.Sum(l => l.Duree);

        texte.AppendLine();
        texte.AppendLine(new string('=', 76));
        texte.AppendLine($"TOTAL DU MOIS : {totalMois:0.##} h");

        return texte.ToString();
    }

    /// <summary>
    /// Shifts the day-of-week index so that Monday is 0 and Sunday is 6. Sunday gives (0+6)%7 = 6,
    /// so it goes back six days. Monday gives (1+6)%7 = 0 and stays put. Wednesday gives (3+6)%7 =
    /// 2.
    /// </summary>
    private static DateOnly ObtenirLundi(DateOnly date)
    {
        // DayOfWeek.Sunday = 0, Monday = 1, etc.
        // Ce calcul convertit directement la fin de semaine à 6.
        var indexLundi = ((int)date.DayOfWeek + 6) % 7;

        return date.AddDays(-indexLundi);
    }

    /// <summary>
    /// Rebuilds the preview list with two fixed text entries at indices 0 and 1, followed by active
    /// staff sorted by surname then first name. The previous choice is found again by Id. If that
    /// employee is no longer listed, the selection falls back to index 0, or to 1 if "Planning
    /// général" was selected. The flag is held during the rebuild so the selection changes count as
    /// loading. The preview text is then rebuilt once.
    /// </summary>
    private void ActualiserListePersonnelApercu()
    {
        var personnelCourant = cboPersonnelApercu.SelectedItem as Personnel;
        var estPlanningGeneral = cboPersonnelApercu.SelectedItem as string == "Planning général";
        var chargementPrecedent = _chargementEnCours;
        _chargementEnCours = true;

        cboPersonnelApercu.Items.Clear();
        cboPersonnelApercu.Items.Add("Tous les salariés");
        cboPersonnelApercu.Items.Add("Planning général");

        foreach (var personnel in _personnels
                     .Where(p => p.Actif)
                     .OrderBy(p => p.Nom)
                     .ThenBy(p => p.Prenom))
        {
            cboPersonnelApercu.Items.Add(personnel);
        }

        var index = estPlanningGeneral ? 1 : 0;

        if (personnelCourant is not null)
        {
            // Starts at 2 to skip the two fixed string entries.
            for (var i = 2; i < cboPersonnelApercu.Items.Count; i++)
            {
                if (cboPersonnelApercu.Items[i] is Personnel personnel &&
                    personnel.Id == personnelCourant.Id)
                {
                    index = i;
                    break;
                }
            }
        }

        cboPersonnelApercu.SelectedIndex = index;
        _chargementEnCours = chargementPrecedent;
        rtbApercu.Text = ConstruireApercu();
    }

    /// <summary>
    /// Null when there is no current row or the row is not bound to a Personnel.
    /// </summary>
    private Personnel? ObtenirPersonnelSelectionne() =>
        dgvPersonnels.CurrentRow?.DataBoundItem as Personnel;

    private void AjouterPersonnel()
    {
        using var form = new PersonnelForm(null);

        if (form.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        var personnel = form.PersonnelSaisi;
        // The new employee is added before saving so the save includes it. On failure it is
        // removed so memory matches what is stored.
        _personnels.Add(personnel);

        if (!EnregistrerPersonnelPermanent())
        {
            _personnels.Remove(personnel);
            return;
        }

        ActualiserListePersonnelApercu();
        MettreAJourSynthese();
    }

    private void ModifierPersonnel()
    {
        var personnel = ObtenirPersonnelSelectionne();

        if (personnel is null)
        {
            return;
        }

        using var form = new PersonnelForm(personnel);

        if (form.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        // Each field is copied before being overwritten so a failed save can restore it. Any field
        // added to this copy must also be added to the snapshot and the restore block.
        var nomPrecedent = personnel.Nom;
        var prenomPrecedent = personnel.Prenom;
        var telephonePrecedent = personnel.NumeroTelephone;
        var emailPrecedent = personnel.AdresseEmail;
        var typeContratPrecedent = personnel.TypeContrat;
        var dureePrecedente = personnel.DureeHebdomadaire;
        var modePrecedent = personnel.ModePlanning;
        var weekEndFixePrecedent = personnel.AffectationWeekEndFixe;
        var actifPrecedent = personnel.Actif;
        var saisi = form.PersonnelSaisi;
        personnel.Nom = saisi.Nom;
        personnel.Prenom = saisi.Prenom;
        personnel.NumeroTelephone = saisi.NumeroTelephone;
        personnel.AdresseEmail = saisi.AdresseEmail;
        personnel.TypeContrat = saisi.TypeContrat;
        personnel.DureeHebdomadaire = saisi.DureeHebdomadaire;
        personnel.ModePlanning = saisi.ModePlanning;
        personnel.AffectationWeekEndFixe = saisi.AffectationWeekEndFixe;
        personnel.Actif = saisi.Actif;

        if (!EnregistrerPersonnelPermanent())
        {
            personnel.Nom = nomPrecedent;
            personnel.Prenom = prenomPrecedent;
            personnel.NumeroTelephone = telephonePrecedent;
            personnel.AdresseEmail = emailPrecedent;
            personnel.TypeContrat = typeContratPrecedent;
            personnel.DureeHebdomadaire = dureePrecedente;
            personnel.ModePlanning = modePrecedent;
            personnel.AffectationWeekEndFixe = weekEndFixePrecedent;
            personnel.Actif = actifPrecedent;
        }

        // Runs whether the save succeeded or was rolled back. It redraws the bound row and
        // repaints the planning and rotation grids, then rebuilds the preview and summary.
        _personnels.ResetItem(_personnels.IndexOf(personnel));
        dgvPlanning.Invalidate();
        dgvRotation.Invalidate();
        ActualiserListePersonnelApercu();
        MettreAJourSynthese();
    }

    private void SupprimerPersonnel()
    {
        var personnel = ObtenirPersonnelSelectionne();

        if (personnel is null)
        {
            return;
        }

        // Button2 makes "No" the default answer.
        var reponse = MessageBox.Show(this,
            $"Supprimer {personnel.NomComplet} ?\n\nSes services seront remis à l'état non affecté.",
            "Suppression du personnel",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button2);

        if (reponse != DialogResult.Yes)
        {
            return;
        }

        _personnels.Remove(personnel);

        if (!EnregistrerPersonnelPermanent())
        {
            // The rolled-back employee is appended at the end of the list rather than at its old
            // position.
            _personnels.Add(personnel);
            return;
        }

        // Unassigning happens only after the staff list is saved. These planning and rotation
        // changes are not saved yet, so the window is marked modified.
        foreach (var ligne in _lignesPlanning.Where(l => l.PersonnelId == personnel.Id))
        {
            ligne.PersonnelId = null;
        }

        // Keys are copied with ToList first because writing to a dictionary while enumerating it
        // throws.
        foreach (var cle in _affectations.Where(a => a.Value == personnel.Id).Select(a => a.Key).ToList())
        {
            _affectations[cle] = null;
        }

        foreach (var cle in _rotation.Where(a => a.Value == personnel.Id).Select(a => a.Key).ToList())
        {
            _rotation[cle] = null;
        }

        foreach (var ligne in _lignesRotation.Where(l => l.PersonnelId == personnel.Id))
        {
            ligne.PersonnelId = null;
        }

        _lignesPlanning.ResetBindings();
        _lignesRotation.ResetBindings();
        ActualiserListePersonnelApercu();
        DefinirModifie(true);
        MettreAJourSynthese();
    }

    /// <summary>
    /// Setting the picker raises ValueChanged, which reloads through ChargerMois. Both buttons
    /// depend on that event path.
    /// </summary>
    private void btnMoisPrecedent_Click(object sender, EventArgs e) =>
        dtpMois.Value = _moisAffiche.AddMonths(-1);

    private void btnMoisSuivant_Click(object sender, EventArgs e) =>
        dtpMois.Value = _moisAffiche.AddMonths(1);

    private void dtpMois_ValueChanged(object sender, EventArgs e) => ChargerMois();

    private void btnAjouterPersonnel_Click(object sender, EventArgs e) => AjouterPersonnel();

    private void btnModifierPersonnel_Click(object sender, EventArgs e) => ModifierPersonnel();

    private void btnSupprimerPersonnel_Click(object sender, EventArgs e) => SupprimerPersonnel();

    private void dgvPersonnels_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex >= 0)
        {
            ModifierPersonnel();
        }
    }

    /// <summary>
    /// Commits at once so a combo box choice raises CellValueChanged immediately instead of when
    /// the cell loses focus.
    /// </summary>
    private void dgvPlanning_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
        if (dgvPlanning.IsCurrentCellDirty)
        {
            dgvPlanning.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }

    private void dgvPlanning_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        // Ignores changes made while loading and row indices outside the bound list.
        if (_chargementEnCours || e.RowIndex < 0 || e.RowIndex >= _lignesPlanning.Count)
        {
            return;
        }

        var ligne = _lignesPlanning[e.RowIndex];

        // Clearing a slot (null) skips the absence check and is recorded directly.
        if (ligne.PersonnelId is Guid personnelId)
        {
            var absence = TrouverAbsence(personnelId, ligne.Date);

            if (absence is not null)
            {
                // The employee may not be in the list, so the message falls back to "Ce salarié".
                var personnel = _personnels.FirstOrDefault(item => item.Id == personnelId);

                var chargementPrecedent = _chargementEnCours;
                // The revert runs under the flag because ResetItem raises CellValueChanged again.
                // The finally block restores the flag even if the reset throws.
                _chargementEnCours = true;

                try
                {
                    ligne.PersonnelId = _personnelPlanningAvantEdition;
                    _lignesPlanning.ResetItem(e.RowIndex);
                }
                finally
                {
                    _chargementEnCours = chargementPrecedent;
                }

                MessageBox.Show(
                    this,
                    $"Affectation impossible.\n\n" +
                    $"{personnel?.NomComplet ?? "Ce salarié"} est absent " +
                    $"le {ligne.Date:dd/MM/yyyy}.\n\n" +
                    $"Type : {absence.LibelleType}",
                    "Personnel absent",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                return;
            }
        }

        // Records the accepted choice under the line's (date, slot) key.
        _affectations[(ligne.Date, ligne.CreneauId)] = ligne.PersonnelId;
        DefinirModifie(true);
        MettreAJourSynthese();
    }

    /// <summary>
    /// Returns an empty string when there are no absences, so the preview shows no ABSENCES heading
    /// at all.
    /// </summary>
    private string ConstruireTexteAbsencesMois(Personnel personnel)
    {
        var premierJour = new DateOnly(_moisAffiche.Year, _moisAffiche.Month, 1);
        var dernierJour = new DateOnly(
            _moisAffiche.Year,
            _moisAffiche.Month,
            DateTime.DaysInMonth(_moisAffiche.Year, _moisAffiche.Month));

        // An absence overlaps the month when it starts on or before the last day and ends on or
        // after the first.
        var absences = _absences
            .Where(a =>
                a.PersonnelId == personnel.Id &&
                a.DateDebut <= dernierJour &&
                a.DateFin >= premierJour)
            .OrderBy(a => a.DateDebut)
            .ThenBy(a => a.DateFin)
            .ToList();

        if (absences.Count == 0)
        {
            return string.Empty;
        }

        var texte = new StringBuilder();

        texte.AppendLine("ABSENCES");
        texte.AppendLine(new string('-', 78));

        foreach (var absence in absences)
        {
            // Displayed bounds are clipped to the month. An absence from the 25th of the previous
            // month to the 5th of this one shows as the 1st to the 5th.
            var debutAffiche = absence.DateDebut < premierJour
                ? premierJour
                : absence.DateDebut;

            var finAffichee = absence.DateFin > dernierJour
                ? dernierJour
                : absence.DateFin;

            // A one-day absence prints a single date instead of a range.
            var periode = debutAffiche == finAffichee
                ? $"{debutAffiche:dd/MM/yyyy}"
                : $"{debutAffiche:dd/MM/yyyy} au {finAffichee:dd/MM/yyyy}";

            texte.AppendLine($"{periode,-24} {absence.LibelleType}");

            if (!string.IsNullOrWhiteSpace(absence.Commentaire))
            {
                // Indents the comment under the type column, past the 24-character period column.
                texte.AppendLine($"{"",-24} {absence.Commentaire}");
            }
        }

        texte.AppendLine();

        return texte.ToString();
    }

    private void dgvPlanning_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        if (e.RowIndex < 0 || e.RowIndex >= _lignesPlanning.Count)
        {
            return;
        }

        var ligne = _lignesPlanning[e.RowIndex];
        // Every cell first gets the day-based colours, so ordinary lines and the non-schedule
        // columns keep them.
        e.CellStyle.BackColor = ObtenirCouleurFondJourPlanning(ligne.Date);
        e.CellStyle.ForeColor = ObtenirCouleurTexteJourPlanning();
        e.CellStyle.SelectionBackColor = ObtenirCouleurSelectionJourPlanning();
        e.CellStyle.SelectionForeColor = Color.White;

        if (!ligne.HoraireExceptionnel)
        {
            return;
        }

        var propriete = dgvPlanning.Columns[e.ColumnIndex].DataPropertyName;

        // Only the four schedule columns of a line with an exceptional schedule are highlighted.
        if (propriete is not ("Service" or "Debut" or "Fin" or "Duree"))
        {
            return;
        }

        e.CellStyle.BackColor = Color.FromArgb(255, 235, 170);
        e.CellStyle.ForeColor = Color.FromArgb(70, 45, 0);
        e.CellStyle.SelectionBackColor = Color.FromArgb(190, 125, 25);
        e.CellStyle.SelectionForeColor = Color.White;

        dgvPlanning.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText =
            "Horaire modifié uniquement pour cette date.";

        if (propriete == "Service")
        {
            // The "* " prefix marks the changed service. FormattingApplied stops the grid from
            // formatting the value again.
            e.Value = "* " + ligne.Service;
            e.FormattingApplied = true;
        }
    }

    private void dgvRotation_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
        if (dgvRotation.IsCurrentCellDirty)
        {
            dgvRotation.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }

    private void dgvRotation_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        // Same guards as the planning grid, against the rotation lines.
        if (_chargementEnCours || e.RowIndex < 0 || e.RowIndex >= _lignesRotation.Count)
        {
            return;
        }

        var ligne = _lignesRotation[e.RowIndex];

        // The weekly check is done by DepasseDureeHebdomadaire. On an overrun the previous value
        // in _personnelRotationAvantEdition is put back under the flag, as in the planning grid.
        if (DepasseDureeHebdomadaire(ligne, out var personnel, out var duree) && personnel is not null)
        {
            // Example: a 35 h contract with 38.5 h requested gives an overrun of 3.5 h.
            var depassement = duree - personnel.DureeHebdomadaire;

            var chargementPrecedent = _chargementEnCours;
            _chargementEnCours = true;

            try
            {
                ligne.PersonnelId = _personnelRotationAvantEdition;
                _lignesRotation.ResetItem(e.RowIndex);
            }
            finally
            {
                _chargementEnCours = chargementPrecedent;
            }

            MessageBox.Show(
                this,
                $"Affectation impossible.\n\n" +
                $"{personnel.NomComplet}\n" +
                $"Semaine type {ligne.Semaine}\n" +
                $"Contrat : {personnel.DureeHebdomadaire:0.##} h\n" +
                $"Total demandé : {duree:0.##} h\n" +
                $"Dépassement : {depassement:0.##} h",
                "Dépassement hebdomadaire",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);

            return;
        }

        // Records the accepted choice under its (rotation week, slot) key.
        _rotation[(ligne.Semaine, ligne.CreneauId)] = ligne.PersonnelId;
        DefinirModifie(true);
    }

    /// <summary>
    /// Stores the new number of rotation weeks. Assignments and exceptional schedules for weeks
    /// past it are dropped, so going from 4 to 3 removes every week-4 key, while raising the count
    /// removes nothing. Both views are then reloaded.
    /// </summary>
    private void nudNombreSemainesRotation_ValueChanged(object sender, EventArgs e)
    {
        if (_chargementEnCours)
        {
            return;
        }

        var nombreSemaines = (int)nudNombreSemainesRotation.Value;
        _configuration.NombreSemainesRotation = nombreSemaines;

        foreach (var cle in _rotation.Keys.Where(c => c.Semaine > nombreSemaines).ToList())
        {
            _rotation.Remove(cle);
        }

        foreach (var cle in _exceptionsHorairesRotation.Keys
            .Where(c => c.Semaine > nombreSemaines)
            .ToList())
        {
            _exceptionsHorairesRotation.Remove(cle);
        }

        ChargerRotation();
        ChargerMois();
        DefinirModifie(true);
    }
}
