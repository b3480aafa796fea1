/*
 * Builds and refreshes the main form's personnel, planning and rotation grids. ChargerMois turns
 * the configured slots into one planning row per day and slot for the displayed month. For each
 * row it applies the rotation-week timetable over the slot's default hours, then any per-date
 * timetable on top of that. ModifierHorairePonctuel edits those per-date timetables and reloads
 * the month. Both assignment combo columns share _optionsPersonnelAffecte, which
 * ActualiserOptionsPersonnelAffecte rebuilds. Methods that rebuild a bound list set
 * _chargementEnCours while they run and then put back its previous value.
 */
using System.ComponentModel;
using System.Globalization;
using GestionPlanningPersonnel.Core.Models;
using GestionPlanningPersonnel.Core.Services;
using GestionPlanningPersonnel.UI.Forms;

namespace GestionPlanningPersonnel.UI;

public partial class MainForm : Form
{
    /// <summary>
    /// The dialog's reference times are what the date would show without a per-date timetable: the
    /// rotation-week timetable if one exists, otherwise the slot defaults. If the row's slot id is
    /// no longer in the configuration, nothing happens.
    /// </summary>
    private void ModifierHorairePonctuel(LignePlanning ligne)
    {
        var creneau = _configuration.Creneaux.FirstOrDefault(c => c.Id == ligne.CreneauId);
        if (creneau is null) return;
        var debut = creneau.Debut;
        var fin = creneau.Fin;
        // This uses the same precedence as ChargerMois, so the week timetable replaces the slot's
        // default hours before the comparison below.
        if (_exceptionsHorairesRotation.TryGetValue((ligne.SemaineRotation, ligne.CreneauId), out var horaireSemaine)) { debut = horaireSemaine.Debut; fin = horaireSemaine.Fin; }

        var personnelNom = ligne.PersonnelId is { } personnelId
            ? _personnels.FirstOrDefault(p => p.Id == personnelId)?.NomComplet ?? "Personnel inconnu"
            : "Service non affecté";

        using var form = new ModificationHoraireForm(ligne, personnelNom, debut, fin);
        if (form.ShowDialog(this) != DialogResult.OK) return;

        var cle = (ligne.Date, ligne.CreneauId);
        // Because && binds tighter than ||, the per-date entry is removed either when the standard
        // option is chosen or when both times are unchanged. For example, if the rotation week
        // gives 08:00–12:00 and the user keeps 08:00–12:00, no override is stored and the date
        // keeps following the week timetable.
        if (form.UtiliserHoraireStandard || form.Debut == debut && form.Fin == fin)
        {
            _exceptionsHoraires.Remove(cle);
        }
        else
        {
            _exceptionsHoraires[cle] = new ExceptionHoraire
            {
                Debut = form.Debut,
                Fin = form.Fin
            };
        }

        // Reloading rebuilds every planning row, so the edited row now shows its new hours and its
        // HoraireExceptionnel flag.
        ChargerMois();
        DefinirModifie(true);

        // The loop finds the rebuilt row with the same date and slot and makes it the current cell
        // again. It uses the same index in _lignesPlanning and in dgvPlanning.Rows, so it relies
        // on the grid rows following the list's order.
        for (var index = 0; index < _lignesPlanning.Count; index++)
        {
            var candidate = _lignesPlanning[index];
            if (candidate.Date != ligne.Date || candidate.CreneauId != ligne.CreneauId) continue;
            dgvPlanning.CurrentCell = dgvPlanning.Rows[index].Cells[0];
            break;
        }
    }

    private void dgvPlanning_CellDoubleClick(object? sender, DataGridViewCellEventArgs e)
    {
        // A header row gives index -1; the upper bound stops any index that lies outside the list.
        if (e.RowIndex < 0 || e.RowIndex >= _lignesPlanning.Count) return;
        ModifierHorairePonctuel(_lignesPlanning[e.RowIndex]);
    }

    private void horairesToolStripMenuItem_Click(object? sender, EventArgs e) => ConfigurerHoraires();


    /// <summary>
    /// Writes the whole personnel list. If it fails, the user sees the exception message and the
    /// method returns false, so the caller can stop instead of going on.
    /// </summary>
    private bool EnregistrerPersonnelPermanent()
    {
        try
        {
            _personnelDatabaseService.Enregistrer(_personnels);
            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show(this,
                "Le personnel n'a pas pu être enregistré.\n\n" + ex.Message,
                "Enregistrement du personnel",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            return false;
        }
    }


    /// <summary>
    /// Adds up Duree for every row in _lignesRotation that has the same week and the same personnel
    /// id as the given row. An unassigned row, an unknown id or an Extra contract returns false
    /// with a total of 0. The limit is exceeded only when the total is strictly greater. With 35 h
    /// weekly, five 7 h services give exactly 35 and pass, while one more 3 h service gives 38 and
    /// fails.
    /// </summary>
    private bool DepasseDureeHebdomadaire(LigneRotation ligne, out Core.Models.Personnel? personnel, out decimal totalSemaine)
    {
        personnel = ligne.PersonnelId is { } id
            ? _personnels.FirstOrDefault(p => p.Id == id)
            : null;

        totalSemaine = 0;
        if (personnel is null || personnel.TypeContrat is TypeContrat.Extra) return false;

        var idPersonnelControle = personnel.Id;
        totalSemaine = _lignesRotation
            .Where(l => l.Semaine == ligne.Semaine && l.PersonnelId == idPersonnelControle)
            .Sum(l => l.Duree);

        return totalSemaine > personnel.DureeHebdomadaire;
    }

    private void dgvRotation_CellBeginEdit(object? sender, DataGridViewCellCancelEventArgs e)
    {
        if (e.RowIndex < 0 || e.RowIndex >= _lignesRotation.Count) return;

        // Records the assignment the row had before the user changes the combo cell.
        _personnelRotationAvantEdition = _lignesRotation[e.RowIndex].PersonnelId;
    }

    /// <summary>
    /// Rebuilds the list shared by both combo columns. It starts with a blank entry whose id is
    /// null, so a cell can show no assignment. Then it adds every person sorted by last name, then
    /// first name. Inactive people stay in the list with a suffix, so existing assignments to them
    /// still display.
    /// </summary>
    private void ActualiserOptionsPersonnelAffecte()
    {
        var chargementAvant = _chargementEnCours;
        _chargementEnCours = true;
        // List notifications are off during the rebuild, so the bound combos refresh only once,
        // through ResetBindings. The finally block makes sure notifications and the previous
        // loading flag are restored even if the rebuild throws.
        _optionsPersonnelAffecte.RaiseListChangedEvents = false;

        try
        {
            _optionsPersonnelAffecte.Clear();
            _optionsPersonnelAffecte.Add(new OptionPersonnelAffecte { PersonnelId = null, Libelle = string.Empty });

            foreach (var personnel in _personnels.OrderBy(p => p.Nom).ThenBy(p => p.Prenom))
            {
                _optionsPersonnelAffecte.Add(new OptionPersonnelAffecte
                {
                    PersonnelId = personnel.Id,
                    Libelle = personnel.Actif ? personnel.NomComplet : personnel.NomComplet + " (inactif)"
                });
            }
        }
        finally
        {
            _optionsPersonnelAffecte.RaiseListChangedEvents = true;
            _optionsPersonnelAffecte.ResetBindings();
            _chargementEnCours = chargementAvant;
        }
    }


    /// <summary>
    /// Odd days of the month are blue and even days are grey, so the 3rd is blue and the 4th is
    /// grey. In a 31-day month, the 31st and the next month's 1st are both blue.
    /// </summary>
    private static Color ObtenirCouleurFondJourPlanning(DateOnly date)
        => date.Day % 2 == 1
            ? Color.FromArgb(214, 230, 252)
            : Color.FromArgb(244, 244, 244);
    /// <summary>
    /// Every cell first gets the colour of its weekday. On rows with HoraireExceptionnel, only the
    /// Service, Début, Fin and Compté cells switch to amber and get a tooltip.
    /// </summary>
    private void dgvRotation_CellFormatting(object? sender, DataGridViewCellFormattingEventArgs e)
    {
        if (e.RowIndex < 0 || e.RowIndex >= _lignesRotation.Count) return;

        var ligne = _lignesRotation[e.RowIndex];
        e.CellStyle.BackColor = ObtenirCouleurFondJourRotation(ligne.Jour);
        e.CellStyle.ForeColor = ObtenirCouleurTexteJourPlanning();
        e.CellStyle.SelectionBackColor = ObtenirCouleurSelectionJourPlanning();
        e.CellStyle.SelectionForeColor = Color.White;

        if (!ligne.HoraireExceptionnel) return;

        var propriete = dgvRotation.Columns[e.ColumnIndex].DataPropertyName;
        var colonneExceptionnelle = propriete is nameof(LigneRotation.Service) or nameof(LigneRotation.Debut)
            or nameof(LigneRotation.Fin) or nameof(LigneRotation.Duree);

        if (!colonneExceptionnelle) return;

        e.CellStyle.BackColor = Color.FromArgb(255, 235, 170);
        e.CellStyle.ForeColor = Color.FromArgb(70, 45, 0);
        e.CellStyle.SelectionBackColor = Color.FromArgb(190, 125, 25);
        e.CellStyle.SelectionForeColor = Color.White;
        dgvRotation.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Horaire modifié pour cette semaine type.";

        // Service gets a "* " prefix, and FormattingApplied tells the grid the value is already
        // formatted.
        if (propriete == nameof(LigneRotation.Service))
        {
            e.Value = "* " + ligne.Service;
            e.FormattingApplied = true;
        }
    }


    /// <summary>
    /// Turns a French day name into 1 to 7, ignoring case and surrounding spaces, and uses the same
    /// odd/even colours as the planning grid. Monday is blue and Tuesday is grey. Sunday (7) and
    /// Monday (1) are both blue. A name it does not recognise gives 0, which is grey.
    /// </summary>
    private static Color ObtenirCouleurFondJourRotation(string jour)
    {
        var numeroJour = jour.Trim().ToLowerInvariant() switch
        {
            "lundi" => 1,
            "mardi" => 2,
            "mercredi" => 3,
            "jeudi" => 4,
            "vendredi" => 5,
            "samedi" => 6,
            "dimanche" => 7,
            _ => 0
        };

        return numeroJour % 2 == 1
            ? Color.FromArgb(214, 230, 252)
            : Color.FromArgb(244, 244, 244);
    }

    private static Color ObtenirCouleurTexteJourPlanning()
        => Color.FromArgb(25, 25, 25);

    private static Color ObtenirCouleurSelectionJourPlanning()
        => Color.FromArgb(55, 105, 165);
    private void ConfigurerGrilles()
    {
        // With AutoGenerateColumns off, only the columns declared here appear.
        dgvPersonnels.AutoGenerateColumns = false;
        dgvPersonnels.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(Core.Models.Personnel.NomComplet),
            HeaderText = "Salarié",
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            MinimumWidth = 130,
            ReadOnly = true
        });
        dgvPersonnels.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(Core.Models.Personnel.TypeContrat),
            HeaderText = "Contrat",
            Width = 70,
            ReadOnly = true
        });
        // Shows 35 as "35 h" and 37.5 as "37.5 h", using the current culture's decimal separator.
        dgvPersonnels.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(Core.Models.Personnel.DureeHebdomadaire),
            HeaderText = "Heures",
            Width = 65,
            ReadOnly = true,
            DefaultCellStyle = new DataGridViewCellStyle { Format = "0.##' h'" }
        });

        dgvPlanning.AutoGenerateColumns = false;
        dgvPlanning.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LignePlanning.Date), HeaderText = "Date", Width = 78, ReadOnly = true, DefaultCellStyle = new DataGridViewCellStyle { Format = "dd/MM" } });
        dgvPlanning.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LignePlanning.Jour), HeaderText = "Jour", Width = 92, ReadOnly = true });
        // Shows rotation week 2 as "Sem. 2".
        dgvPlanning.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LignePlanning.SemaineRotation), HeaderText = "Rotation", Width = 70, ReadOnly = true, DefaultCellStyle = new DataGridViewCellStyle { Format = "'Sem. '0" } });
        dgvPlanning.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LignePlanning.Service), HeaderText = "Service", Width = 125, ReadOnly = true });
        dgvPlanning.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LignePlanning.Debut), HeaderText = "Début", Width = 65, ReadOnly = true, DefaultCellStyle = new DataGridViewCellStyle { Format = "HH:mm" } });
        dgvPlanning.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LignePlanning.Fin), HeaderText = "Fin", Width = 65, ReadOnly = true, DefaultCellStyle = new DataGridViewCellStyle { Format = "HH:mm" } });
        dgvPlanning.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LignePlanning.Duree), HeaderText = "Compté", Width = 70, ReadOnly = true, DefaultCellStyle = new DataGridViewCellStyle { Format = "0.##' h'" } });
        dgvPlanning.Columns.Add(new DataGridViewComboBoxColumn
        {
            DataPropertyName = nameof(LignePlanning.PersonnelId),
            HeaderText = "Personnel affecté",
            DataSource = _optionsPersonnelAffecte,
            DisplayMember = nameof(OptionPersonnelAffecte.Libelle),
            ValueMember = nameof(OptionPersonnelAffecte.PersonnelId),
            DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton,
            FlatStyle = FlatStyle.Flat,
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            MinimumWidth = 180,
            DefaultCellStyle = new DataGridViewCellStyle { NullValue = string.Empty }
        });
        // The grid does not rethrow its data errors, such as a PersonnelId that has no entry in
        // the option list.
        dgvPlanning.DataError += (_, e) => e.ThrowException = false;

        dgvRotation.AutoGenerateColumns = false;
        dgvRotation.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LigneRotation.Semaine), HeaderText = "Semaine", Width = 75, ReadOnly = true, DefaultCellStyle = new DataGridViewCellStyle { Format = "'Sem. '0" } });
        dgvRotation.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LigneRotation.Jour), HeaderText = "Jour", Width = 95, ReadOnly = true });
        dgvRotation.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LigneRotation.Service), HeaderText = "Service", Width = 125, ReadOnly = true });
        dgvRotation.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LigneRotation.Debut), HeaderText = "Début", Width = 65, ReadOnly = true, DefaultCellStyle = new DataGridViewCellStyle { Format = "HH:mm" } });
        dgvRotation.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LigneRotation.Fin), HeaderText = "Fin", Width = 65, ReadOnly = true, DefaultCellStyle = new DataGridViewCellStyle { Format = "HH:mm" } });
        dgvRotation.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(LigneRotation.Duree), HeaderText = "Compté", Width = 70, ReadOnly = true, DefaultCellStyle = new DataGridViewCellStyle { Format = "0.##' h'" } });
        dgvRotation.Columns.Add(new DataGridViewComboBoxColumn
        {
            DataPropertyName = nameof(LigneRotation.PersonnelId),
            HeaderText = "Personnel affecté",
            DataSource = _optionsPersonnelAffecte,
            DisplayMember = nameof(OptionPersonnelAffecte.Libelle),
            ValueMember = nameof(OptionPersonnelAffecte.PersonnelId),
            DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton,
            FlatStyle = FlatStyle.Flat,
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            MinimumWidth = 180,
            DefaultCellStyle = new DataGridViewCellStyle { NullValue = string.Empty }
        });
        dgvRotation.DataError += (_, e) => e.ThrowException = false;
    }
    /// <summary>
    /// Rebuilds the planning rows for the month chosen in dtpMois. For each day, it takes the slots
    /// whose weekday matches, in Ordre order. The assignment comes from _affectations and stays at
    /// its default when the key is absent.
    /// </summary>
    private void ChargerMois()
    {
        var chargementAvant = _chargementEnCours;
        _chargementEnCours = true;
        _moisAffiche = new DateTime(dtpMois.Value.Year, dtpMois.Value.Month, 1);
        lblMois.Text = _moisAffiche.ToString("MMMM yyyy", CultureInfo.CurrentCulture);

        _lignesPlanning.RaiseListChangedEvents = false;
        _lignesPlanning.Clear();
        var joursMois = DateTime.DaysInMonth(_moisAffiche.Year, _moisAffiche.Month);
        for (var jour = 1; jour <= joursMois; jour++)
        {
            var date = new DateOnly(_moisAffiche.Year, _moisAffiche.Month, jour);
            // Each slot's hours are resolved in three layers: the slot's defaults, then the
            // rotation-week timetable, then the per-date timetable. Only the per-date layer sets
            // HoraireExceptionnel. For example, a slot at 08:00–12:00 with a week timetable of
            // 09:00–12:00 shows 09:00–12:00 unflagged; a per-date entry of 10:00–12:00 wins and
            // the row is flagged.
            foreach (var creneau in _configuration.Creneaux.Where(c => c.Jour == date.DayOfWeek).OrderBy(c => c.Ordre))
            {
                var rotation = CalculerSemaineRotation(date);
                _affectations.TryGetValue((date, creneau.Id), out var personnelId);
                var debut = creneau.Debut;
                var fin = creneau.Fin;
                var duree = creneau.DureeHeures;
                if (_exceptionsHorairesRotation.TryGetValue((rotation, creneau.Id), out var horaireSemaine))
                {
                    debut = horaireSemaine.Debut;
                    fin = horaireSemaine.Fin;
                    duree = horaireSemaine.DureeHeures;
                }

                var exceptionnel = false;
                if (_exceptionsHoraires.TryGetValue((date, creneau.Id), out var exception))
                {
                    exceptionnel = true;
                    debut = exception.Debut;
                    fin = exception.Fin;
                    duree = exception.DureeHeures;
                }

                _lignesPlanning.Add(new LignePlanning
                {
                    HoraireExceptionnel = exceptionnel,
                    Date = date,
                    CreneauId = creneau.Id,
                    Service = creneau.Libelle,
                    Debut = debut,
                    Fin = fin,
                    Duree = duree,
                    SemaineRotation = rotation,
                    PersonnelId = personnelId
                });
            }
        }
        // Notifications resume, and one ResetBindings refreshes the grid. The previous loading
        // flag is put back before MettreAJourSynthese runs on the new rows.
        _lignesPlanning.RaiseListChangedEvents = true;
        _lignesPlanning.ResetBindings();
        _chargementEnCours = chargementAvant;
        MettreAJourSynthese();
    }
}
