/*
 * Manages the main window's planning file and its weekly rotation grid. It rebuilds the rotation
 * rows from the configured slots, the stored assignments and the per-week time exceptions. A
 * double-clicked row can get custom times, checked against the employee's weekly contract hours,
 * and any date can be mapped to its rotation week. The new, open and save paths share the dirty
 * flag `_modifie`, the loading flag `_chargementEnCours` (which stops reloads from marking the
 * plan modified) and `_cheminFichier`, which is shown in the window title. After data changes the
 * code reloads the rotation rows first, then the month view.
 */
using System.Globalization;
using System.Text;
using GestionPlanningPersonnel.Core.Models;
using GestionPlanningPersonnel.Core.Services;
using GestionPlanningPersonnel.UI.Forms;

namespace GestionPlanningPersonnel.UI;

/// <summary>
/// Fenêtre principale de l'application.
/// </summary>
public partial class MainForm : Form
{
    /// <summary>
    /// Lets the user retime one rotation row for its week only. The result is stored as an
    /// exception keyed by (week, slot), or removed when the times match the slot's own bounds.
    /// </summary>
    private void ModifierHoraireSemaineType(LigneRotation ligne)
    {
        // A row whose slot is no longer in the configuration is ignored without any message.
        var creneau = _configuration.Creneaux.FirstOrDefault(c => c.Id == ligne.CreneauId);
        if (creneau is null)
            return;

        // An unassigned row, or an ID missing from `_personnels`, gives a null employee: the
        // dialog shows "Service non affecté" and the weekly check is skipped.
        var personnel = ligne.PersonnelId is Guid personnelId
            ? _personnels.FirstOrDefault(p => p.Id == personnelId)
            : null;

        using var formulaire = new ModificationHoraireForm(
            ligne,
            personnel?.NomComplet ?? "Service non affecté",
            creneau.Debut,
            creneau.Fin);

        if (formulaire.ShowDialog(this) != DialogResult.OK)
            return;

        // When the standard option is ticked, the times typed in the dialog are ignored and the
        // slot's own start and end are used.
        var debut = formulaire.UtiliserHoraireStandard ? creneau.Debut : formulaire.Debut;
        var fin = formulaire.UtiliserHoraireStandard ? creneau.Fin : formulaire.Fin;
        var duree = CalculDureeTravail.CalculerDureeComptee(debut, fin);

        if (personnel is not null && personnel.TypeContrat != TypeContrat.Extra)
        {
            // The row being edited is left out of the sum and replaced by its new duration, so the
            // old hours of that slot are not counted twice. Extra contracts and unassigned rows
            // skip the weekly limit.
            var totalSemaine = _lignesRotation
                .Where(l => l.Semaine == ligne.Semaine
                    && l.PersonnelId == personnel.Id
                    && l.CreneauId != ligne.CreneauId)
                .Sum(l => l.Duree) + duree;

            // The comparison is strict. For example, with a 35 h contract, 28 h on the other rows
            // of that week and a new duration of 7 h, the total is 35 and is accepted; a new
            // duration of 8 h gives 36 and is rejected.
            if (totalSemaine > personnel.DureeHebdomadaire)
            {
                MessageBox.Show(
                    this,
                    $"Modification impossible.\n\n{personnel.NomComplet}\n" +
                    $"Semaine type {ligne.Semaine}\n" +
                    $"Contrat : {personnel.DureeHebdomadaire:0.##} h\n" +
                    $"Total demandé : {totalSemaine:0.##} h",
                    "Dépassement hebdomadaire",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // The rejection happens before any dictionary change, so nothing is stored and the
                // dirty flag is untouched.
                return;
            }
        }

        // This is the same (week, slot) pair that `ChargerRotation` looks up, so the edit applies
        // to this week of the rotation only.
        var cle = (ligne.Semaine, ligne.CreneauId);
        // Custom times equal to the standard bounds count as standard, so the dictionary only
        // holds real deviations and the row loses its exceptional flag on reload.
        if (formulaire.UtiliserHoraireStandard
            || (debut == creneau.Debut && fin == creneau.Fin))
        {
            _exceptionsHorairesRotation.Remove(cle);
        }
        else
        {
            _exceptionsHorairesRotation[cle] = new ExceptionHoraire
            {
                Debut = debut,
                Fin = fin,
            };
        }

        // The rows are rebuilt so the edited row shows its new times and duration. The month view
        // is reloaded next, and then the plan is marked modified.
        ChargerRotation();
        ChargerMois();
        DefinirModifie();
    }

    private void dgvRotation_CellDoubleClick(object? sender, DataGridViewCellEventArgs e)
    {
        // Header cells report RowIndex -1. The row index is then used directly as a position in
        // `_lignesRotation`.
        if (e.RowIndex < 0 || e.RowIndex >= _lignesRotation.Count)
            return;

        ModifierHoraireSemaineType(_lignesRotation[e.RowIndex]);
    }

    /// <summary>
    /// Rebuilds `_lignesRotation` with one row per rotation week and per slot. The previous loading
    /// flag is saved and restored, so a call from inside `AppliquerDonnees` leaves it raised. List
    /// events are suspended during the fill and replaced by a single reset at the end.
    /// </summary>
    private void ChargerRotation()
    {
        var chargementPrecedent = _chargementEnCours;
        _chargementEnCours = true;
        _lignesRotation.RaiseListChangedEvents = false;
        _lignesRotation.Clear();

        // Shifts each day's integer value by six modulo seven: value 1 becomes 0 and value 0
        // becomes 6, so the day numbered 1 leads the week and the day numbered 0 ends it. Slots on
        // the same day follow `Ordre`. The query is deferred, so it is sorted again for each week.
        var creneaux = _configuration.Creneaux
            .OrderBy(c => ((int)c.Jour + 6) % 7)
            .ThenBy(c => c.Ordre);
        for (var semaine = 1; semaine <= _configuration.NombreSemainesRotation; semaine++)
        {
            foreach (var creneau in creneaux)
            {
                // A missing assignment leaves `personnelId` at its type's default value, which is
                // copied onto the row as it is.
                _rotation.TryGetValue((semaine, creneau.Id), out var personnelId);
                var debut = creneau.Debut;
                var fin = creneau.Fin;
                var duree = creneau.DureeHeures;
                var horaireExceptionnel = false;

                // An exception for this week replaces the start, end and duration, and flags the
                // row as exceptional.
                if (_exceptionsHorairesRotation.TryGetValue((semaine, creneau.Id), out var exception))
                {
                    debut = exception.Debut;
                    fin = exception.Fin;
                    duree = exception.DureeHeures;
                    horaireExceptionnel = true;
                }

                _lignesRotation.Add(new LigneRotation
                {
                    Semaine = semaine,
                    CreneauId = creneau.Id,
                    JourSemaine = creneau.Jour,
                    Service = creneau.Libelle,
                    Debut = debut,
                    Fin = fin,
                    Duree = duree,
                    HoraireExceptionnel = horaireExceptionnel,
                    PersonnelId = personnelId,
                });
            }
        }

        _lignesRotation.RaiseListChangedEvents = true;
        // A single reset refreshes any bound grid once, instead of once per added row.
        _lignesRotation.ResetBindings();
        _chargementEnCours = chargementPrecedent;
    }

    /// <summary>
    /// Returns the rotation week, from 1 to `NombreSemainesRotation`, that contains the date.
    /// Example with 4 weeks: 15 days after the reference gives floor(2.14) = 2, so week 3; 10 days
    /// before gives floor(-1.43) = -2, and -2 % 4 = -2, which becomes 2 after the correction, so
    /// week 3.
    /// </summary>
    private int CalculerSemaineRotation(DateOnly date)
    {
        // Floor, rather than integer division, sends dates before the reference into the previous
        // week instead of rounding them toward zero.
        var decalage = (int)Math.Floor((date.DayNumber - _configuration.DateReferenceRotation.DayNumber) / 7d)
            % _configuration.NombreSemainesRotation;
        // The C# remainder keeps the sign of the dividend, so negative offsets are brought back
        // into range here.
        if (decalage < 0)
            decalage += _configuration.NombreSemainesRotation;
        return decalage + 1;
    }

    /// <summary>
    /// Resets the plan to the default configuration with no assignments, exceptions or file path,
    /// and keeps the personnel list. The loading flag covers the whole reset and is cleared in
    /// `finally`. `DefinirModifie(false)` still applies, because only calls that set the flag are
    /// blocked.
    /// </summary>
    private void CreerNouveauPlanning()
    {
        if (!ConfirmerAbandonModifications())
            return;

        _chargementEnCours = true;
        try
        {
            _affectations.Clear();
            _exceptionsHoraires.Clear();
            _exceptionsHorairesRotation.Clear();
            _rotation.Clear();
            _configuration = ConfigurationPlanning.CreerConfigurationSyrera();
            _cheminFichier = null;
            SynchroniserControlesRotation();
            ChargerRotation();
            ChargerMois();
            ActualiserListePersonnelApercu();
            DefinirModifie(false);
        }
        finally
        {
            _chargementEnCours = false;
        }
    }

    private void OuvrirPlanning()
    {
        if (!ConfirmerAbandonModifications())
            return;

        using var dialogue = new OpenFileDialog
        {
            Title = "Ouvrir un planning",
            Filter = "Fichier de planning (*.planning.db)|*.planning.db|Base SQLite (*.db)|*.db|Tous les fichiers (*.*)|*.*",
            CheckFileExists = true,
            Multiselect = false,
        };

        if (dialogue.ShowDialog(this) != DialogResult.OK)
            return;

        try
        {
            // The file path and the clean state are set only after loading and applying both
            // succeed; on an exception the message is shown and the path is left as it was.
            var donnees = PlanningDatabaseService.Charger(dialogue.FileName);
            AppliquerDonnees(donnees);
            _cheminFichier = dialogue.FileName;
            DefinirModifie(false);
        }
        catch (Exception exception)
        {
            MessageBox.Show(this, "Le planning n'a pas pu être ouvert.\n\n" + exception.Message,
                "Ouverture impossible", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Replaces the in-memory plan with loaded data. Personnel from the file is imported only when
    /// the current list is empty; otherwise the existing list is kept and the file's personnel is
    /// ignored.
    /// </summary>
    private void AppliquerDonnees(DonneesPlanning donnees)
    {
        var personnelInitialise = false;
        _chargementEnCours = true;
        try
        {
            if (_personnels.Count == 0 && donnees.Personnels.Count > 0)
            {
                _personnels.RaiseListChangedEvents = false;
                try
                {
                    foreach (var personnel in donnees.Personnels)
                        _personnels.Add(personnel);
                }
                finally
                {
                    _personnels.RaiseListChangedEvents = true;
                    _personnels.ResetBindings();
                }
                personnelInitialise = true;
            }

            // A loaded configuration without any slot is replaced by the default one.
            _configuration = donnees.Configuration.Creneaux.Count > 0
                ? donnees.Configuration
                : ConfigurationPlanning.CreerConfigurationSyrera();
            _affectations.Clear();
            foreach (var affectation in donnees.Affectations)
                _affectations[affectation.Key] = affectation.Value;

            _rotation.Clear();
            foreach (var affectation in donnees.Rotation)
                _rotation[affectation.Key] = affectation.Value;

            _exceptionsHoraires.Clear();
            _exceptionsHorairesRotation.Clear();
            foreach (var exception in donnees.ExceptionsHorairesRotation)
                _exceptionsHorairesRotation[exception.Key] = exception.Value;

            foreach (var exception in donnees.ExceptionsHoraires)
                _exceptionsHoraires[exception.Key] = exception.Value;

            SynchroniserControlesRotation();
            ChargerRotation();
            ChargerMois();
            ActualiserListePersonnelApercu();
        }
        finally
        {
            _chargementEnCours = false;
        }

        // Runs after the `finally`, once the loading flag is down, so a newly imported personnel
        // list is saved permanently.
        if (personnelInitialise)
            EnregistrerPersonnelPermanent();
    }

    private bool EnregistrerPlanning()
    {
        // With no file path yet, falls back to the Save As dialog.
        return _cheminFichier is null ? EnregistrerPlanningSous() : EnregistrerDansFichier(_cheminFichier);
    }

    private string ObtenirNomFichierPlanningParDefaut()
    {
        var debutMois = new DateTime(dtpMois.Value.Year, dtpMois.Value.Month, 1);
        // Gives a name built from the year and two-digit month of the month picker, for example
        // Planning-YYYY-03.planning.db for a March selection.
        return $"Planning-{debutMois:yyyy-MM}.planning.db";
    }

    /// <summary>
    /// Returns false when the dialog is cancelled or the write fails. The path is stored only after
    /// a successful write, and the title is refreshed again because `EnregistrerDansFichier`
    /// updated it while the old name was still set.
    /// </summary>
    private bool EnregistrerPlanningSous()
    {
        using var dialogue = new SaveFileDialog
        {
            Title = "Enregistrer le planning",
            Filter = "Fichier de planning (*.planning.db)|*.planning.db|Base SQLite (*.db)|*.db",
            DefaultExt = "planning.db",
            AddExtension = true,
            FileName = ObtenirNomFichierPlanningParDefaut(),
            OverwritePrompt = true,
        };

        if (dialogue.ShowDialog(this) != DialogResult.OK)
            return false;

        if (!EnregistrerDansFichier(dialogue.FileName))
            return false;

        _cheminFichier = dialogue.FileName;
        MettreAJourTitre();
        return true;
    }

    /// <summary>
    /// Writes the configuration, the assignments, both exception maps and the rotation; personnel
    /// is not passed. On failure the error is shown, false is returned and the dirty flag stays
    /// set.
    /// </summary>
    private bool EnregistrerDansFichier(string cheminFichier)
    {
        try
        {
            PlanningDatabaseService.Enregistrer(
                cheminFichier,
                _configuration,
                _affectations,
                _exceptionsHoraires,
                _exceptionsHorairesRotation,
                _rotation);
            DefinirModifie(false);
            return true;
        }
        catch (Exception exception)
        {
            MessageBox.Show(this, "Le planning n'a pas pu être enregistré.\n\n" + exception.Message,
                "Enregistrement impossible", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }

    /// <summary>
    /// Returns true when the caller may go on. Yes saves, and a cancelled or failed save returns
    /// false and aborts. No discards the changes. Cancel or closing the box returns false.
    /// </summary>
    private bool ConfirmerAbandonModifications()
    {
        if (!_modifie)
            return true;

        var reponse = MessageBox.Show(this, "Le planning a été modifié. Voulez-vous l'enregistrer ?",
            "Modifications non enregistrées", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button1);

        return reponse switch
        {
            DialogResult.Yes => EnregistrerPlanning(),
            DialogResult.No => true,
            _ => false,
        };
    }

    private void DefinirModifie(bool modifie = true)
    {
        // While loading, only calls that would mark the plan modified are ignored; clearing the
        // flag always applies.
        if (_chargementEnCours && modifie)
            return;

        _modifie = modifie;
        MettreAJourTitre();
    }

    private void MettreAJourTitre()
    {
        var nom = _cheminFichier is null ? "Nouveau planning" : Path.GetFileName(_cheminFichier);
        Text = $"Gestion du planning du personnel - {nom}{(_modifie ? " *" : string.Empty)}";
    }

    private void SynchroniserControlesRotation()
    {
        // The loading flag is raised while the two controls are set and then restored to its
        // previous value, so a caller that is already loading keeps it raised.
        var chargementPrecedent = _chargementEnCours;
        _chargementEnCours = true;
        nudNombreSemainesRotation.Value = _configuration.NombreSemainesRotation;
        dtpReferenceRotation.Value = _configuration.DateReferenceRotation.ToDateTime(TimeOnly.MinValue);
        _chargementEnCours = chargementPrecedent;
    }

    private void MettreAJourSynthese()
    {
        // The totals cover the current month's lines; a line with no `PersonnelId` counts as an
        // unassigned service.
        var total = _lignesPlanning.Sum(l => l.Duree);
        var nonAffectes = _lignesPlanning.Count(l => l.PersonnelId is null);
        lblSynthesePersonnel.Text = $"Personnel actif : {_personnels.Count(p => p.Actif)}";
        lblSynthesePlanning.Text = $"{total:0.##} h à couvrir - {nonAffectes} service(s) non affecté(s)";
        rtbApercu.Text = ConstruireApercu();
    }

    /// <summary>
    /// Chooses the preview from the combo selection: a `Personnel` object gives that employee's
    /// sheet, the "Tous les salariés" entry gives every active employee, and anything else,
    /// including no selection, gives the month listing.
    /// </summary>
    private string ConstruireApercu()
    {
        if (cboPersonnelApercu.SelectedItem is Personnel personnel)
            return ConstruireApercuNominatif(personnel);

        if (cboPersonnelApercu.SelectedItem is string selection && selection == "Tous les salariés")
            return ConstruireApercuTousLesSalaries();

        var texte = new StringBuilder();
        texte.AppendLine("LE SYRERA - PLANNING DU PERSONNEL");
        texte.AppendLine(_moisAffiche.ToString("MMMM yyyy", CultureInfo.CurrentCulture).ToUpperInvariant());
        texte.AppendLine(new string('=', 72));
        DateOnly? dateCourante = null;

        foreach (var ligne in _lignesPlanning)
        {
            // A day-and-date header is written whenever the date differs from the previous line's
            // date; days are separated by a blank line and later services on the same date are
            // indented with spaces.
            if (dateCourante != ligne.Date)
            {
                if (dateCourante is not null)
                    texte.AppendLine();
                texte.Append($"{ligne.Jour,-10} {ligne.Date:dd/MM/yyyy}  ");
                dateCourante = ligne.Date;
            }
            else
            {
                texte.Append(new string(' ', 22));
            }

            // An assigned ID not found in `_personnels` is printed as "NON AFFECTÉ", the same as a
            // free service.
            var personne = ligne.PersonnelId is Guid id
                ? _personnels.FirstOrDefault(p => p.Id == id)?.NomComplet
                : null;
            texte.AppendLine($"{ligne.Service,-11} {ligne.Debut:HH:mm}-{ligne.Fin:HH:mm}  {personne ?? "NON AFFECTÉ"}");
        }

        texte.AppendLine();
        texte.AppendLine(new string('=', 72));
        texte.AppendLine("TOTAL DES HEURES AFFECTÉES");
        // Only active employees are totalled, ordered by surname, so hours assigned to inactive
        // ones are not listed.
        foreach (var personne in _personnels.Where(p => p.Actif).OrderBy(p => p.Nom))
        {
            var total = _lignesPlanning.Where(l => l.PersonnelId == personne.Id).Sum(l => l.Duree);
            texte.AppendLine($"{personne.NomComplet,-30} {total,7:0.##} h");
        }

        return texte.ToString();
    }

    /// <summary>
    /// Joins the sheets of active employees, sorted by surname and then first name, with a rule of
    /// '#' between them. Each sheet's trailing whitespace is trimmed so the spacing between sheets
    /// stays even.
    /// </summary>
    private string ConstruireApercuTousLesSalaries()
    {
        var salaries = _personnels
            .Where(p => p.Actif)
            .OrderBy(p => p.Nom)
            .ThenBy(p => p.Prenom)
            .ToList();

        if (salaries.Count == 0)
            return "Aucun salarié actif.";

        var texte = new StringBuilder();
        for (var index = 0; index < salaries.Count; index++)
        {
            if (index > 0)
            {
                texte.AppendLine();
                texte.AppendLine(new string('#', 76));
                texte.AppendLine();
            }

            texte.Append(ConstruireApercuNominatif(salaries[index]).TrimEnd());
            texte.AppendLine();
        }

        return texte.ToString();
    }
}
