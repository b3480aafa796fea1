/*
 * Main planning window that loads staff and absences from storage, keeps the month's assignments,
 * the rotation and per-slot time exceptions in dictionaries, and shows them through bound grids.
 * Staff must be loaded before absences, because absences are filtered against the loaded staff
 * ids. Absence changes flow through the absence methods: they save to storage, roll back or reload
 * on failure, and then remove any assignment that falls inside an absence. Schedule edits prune
 * every dictionary keyed by a slot that no longer exists. Staff planning PDFs can be exported or
 * handed to WhatsApp.
 */
using GestionPlanningPersonnel.Core.Models;
using GestionPlanningPersonnel.Core.Profiles;
using GestionPlanningPersonnel.Core.Services;
using GestionPlanningPersonnel.UI.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PB.BZH.Licensing.Core.Services;
using PB.BZH.Licensing.UI.Theming;
using System.Windows.Forms;

namespace GestionPlanningPersonnel.UI
{

    public partial class MainForm : Form
    {
        /// <summary>
        /// Choices offered for the assigned-staff column; refreshed whenever _personnels raises
        /// ListChanged.
        /// </summary>
        private readonly BindingList<OptionPersonnelAffecte> _optionsPersonnelAffecte = new();

        private string? _cheminFichier;
        private bool _modifie;
        private bool _chargementEnCours;
        /// <summary>
        /// Staff id held by a row before its cell edit starts; the planning one is captured in
        /// dgvPlanning_CellBeginEdit.
        /// </summary>
        private Guid? _personnelRotationAvantEdition;
        private Guid? _personnelPlanningAvantEdition;
        private readonly BindingList<Personnel> _personnels = new();
        private readonly BindingList<LignePlanning> _lignesPlanning = new();
        private readonly BindingList<LigneRotation> _lignesRotation = new();
        private readonly PlanningDatabaseService _databaseService = new();
        private ConfigurationPlanning _configuration = ConfigurationPlanning.CreerConfigurationSyrera();
        /// <summary>
        /// Assigned staff per calendar date and slot id; a null value is a slot left unassigned.
        /// </summary>
        private readonly Dictionary<(DateOnly Date, Guid CreneauId), Guid?> _affectations = new();
        /// <summary>
        /// Staff per rotation week index and slot id, independent of any calendar date.
        /// </summary>
        private readonly Dictionary<(int Semaine, Guid CreneauId), Guid?> _rotation = new();
        private readonly Dictionary<(DateOnly Date, Guid CreneauId), ExceptionHoraire> _exceptionsHoraires = new();
        private readonly Dictionary<(int Semaine, Guid CreneauId), ExceptionHoraire> _exceptionsHorairesRotation = new();
        private readonly BindingList<AbsencePersonnel> _absences = new();
        private readonly LicenseService _licenseService;
        private ServiceManagerProfile _profile = new();
        private readonly PersonnelPdfService _personnelPdfService = new();
        /// <summary>
        /// Always the first day of the displayed month, starting with the current month.
        /// </summary>
        private DateTime _moisAffiche = new(DateTime.Today.Year, DateTime.Today.Month, 1);

        private IContainer components;
        private MenuStrip menuPrincipal;
        private ToolStripMenuItem fichierToolStripMenuItem;
        private ToolStripMenuItem nouveauToolStripMenuItem;
        private ToolStripMenuItem ouvrirToolStripMenuItem;
        private ToolStripSeparator separateurFichier1;
        private ToolStripMenuItem enregistrerToolStripMenuItem;
        private ToolStripMenuItem enregistrerSousToolStripMenuItem;
        private ToolStripSeparator separateurFichier2;
        private Panel pnlPeriode;
        private Button btnMoisPrecedent;
        private Button btnMoisSuivant;
        private DateTimePicker dtpMois;
        private Label lblMois;
        private SplitContainer splitPrincipal;
        private TableLayoutPanel tlpPersonnel;
        private Label lblTitrePersonnel;
        private DataGridView dgvPersonnels;
        private FlowLayoutPanel flpActionsPersonnel;
        private Button btnAjouterPersonnel;
        private Button btnModifierPersonnel;
        private Button btnSupprimerPersonnel;
        private TabControl tabPrincipal;
        private TabPage tabPlanning;
        private TabPage tabRotation;
        private TabPage tabApercu;
        private DataGridView dgvPlanning;
        private Panel pnlRotation;
        private Label lblNombreSemainesRotation;
        private NumericUpDown nudNombreSemainesRotation;
        private Label lblReferenceRotation;
        private DateTimePicker dtpReferenceRotation;
        private Button btnAppliquerRotation;
        private DataGridView dgvRotation;
        private Panel pnlApercu;
        private Label lblPersonnelApercu;
        private ComboBox cboPersonnelApercu;
        private RichTextBox rtbApercu;
        private StatusStrip barreEtat;
        private ToolStripStatusLabel lblSynthesePersonnel;
        private ToolStripStatusLabel lblSeparateurEtat;
        private ToolStripStatusLabel lblSynthesePlanning;
        private Button btnEnregistrerPdf;
        private Button btnEnvoyerMail;
        private Button btnEnvoyerTousMails;
        private Panel pnlMain;
        private ToolStripMenuItem configurationToolStripMenuItem;
        private ToolStripMenuItem horairesDesServicesToolStripMenuItem;
        private ToolStripMenuItem aideToolStripMenuItem;
        private ToolStripMenuItem mnuCheckForUpdates;
        private ToolStripMenuItem mnuAbout;
        private Button btnAjouterAbsence;
        private ToolStripMenuItem exporterListePersonnelToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem quitterToolStripMenuItem;
        private ToolStripMenuItem mnuLicense;
        private ToolStripMenuItem mnuImportLicense;
        private Button btnEnvoyerWhatsApp;

        public MainForm()
        {
            InitializeComponent();
            ConfigurerGrilles();
            // The flag stays true while the pickers and grid sources are filled, and is cleared
            // before theming and before the rotation and month are loaded.
            _chargementEnCours = true;
            // _profile already holds its initializer value here, since field initializers run
            // before the constructor body.
            _licenseService = LicenseHelper.CreerLicenseService(_profile);
            dtpMois.Value = _moisAffiche;
            nudNombreSemainesRotation.Value = _configuration.NombreSemainesRotation;
            dtpReferenceRotation.Value = _configuration.DateReferenceRotation.ToDateTime(TimeOnly.MinValue);
            dgvPersonnels.DataSource = _personnels;
            // Staff are loaded before absences, which keep only entries whose staff id is in
            // _personnels.
            ChargerPersonnelPermanent();
            ChargerAbsencesPersonnel();
            // Subscribed after the initial load, so the explicit call below builds the options
            // once instead of once per added staff member.
            _personnels.ListChanged += (_, _) => ActualiserOptionsPersonnelAffecte();
            ActualiserOptionsPersonnelAffecte();
            dgvPlanning.DataSource = _lignesPlanning;
            dgvRotation.DataSource = _lignesRotation;
            _chargementEnCours = false;
            ThemeManager.ApplyDarkTitleBar(this);
            ThemeManager.ApplyDarkTheme(this);
            ThemeManager.StyleDarkButtons(this);
            ThemeManager.ApplyDarkDialogBorder(this, pnlMain);
            ChargerRotation();
            ChargerMois();
            ActualiserListePersonnelApercu();
            // Reset last so nothing done during construction leaves the form flagged as modified.
            DefinirModifie(false);
        }

        /// <summary>
        /// These services are declared after the constructor but are still initialized before its
        /// body runs, so ChargerPersonnelPermanent can use _personnelDatabaseService.
        /// </summary>
        private readonly PlanningPdfService _planningPdfService = new();
        private readonly PersonnelDatabaseService _personnelDatabaseService = new();
        private readonly MapiMailService _mailService = new();

        /// <summary>
        /// Keeps only the digits, then strips a leading "00" before replacing a single leading zero
        /// with the prefix "33". For example, "06 12 34 56 78" becomes "0612345678" and then
        /// "33612345678". "0033 612" becomes "0033612", then "33612", which no longer starts with
        /// zero. The "00" check must come first, otherwise "0033" would become "33033".
        /// </summary>
        private static string NettoyerNumeroWhatsApp(string numeroTelephone)
        {
            var numero = new string(numeroTelephone.Where(char.IsDigit).ToArray());

            if (numero.StartsWith("00"))
            {
                numero = numero[2..];
            }

            if (numero.StartsWith("0"))
            {
                numero = "33" + numero[1..];
            }

            return numero;
        }
        private void OuvrirWhatsApp(string numeroTelephone, string message)
        {
            var numero = NettoyerNumeroWhatsApp(numeroTelephone);

            // The message is percent-escaped for the query string; the number needs no escaping
            // because it contains only digits.
            var messageEncode = Uri.EscapeDataString(message);

            var url = $"whatsapp://send?phone={numero}&text={messageEncode}";

            // UseShellExecute lets the shell hand the whatsapp: URI to whatever application
            // handles that scheme.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            });
        }
        private static void OuvrirDossierPdfSelectionne(string cheminPdf)
        {
            // Explorer's /select switch opens the containing folder with the file highlighted;
            // quoting keeps paths with spaces intact.
            System.Diagnostics.Process.Start(
                new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "explorer.exe",
                    Arguments = $"/select,\"{cheminPdf}\"",
                    UseShellExecute = true
                });
        }
        private void EnvoyerPlanningWhatsApp(Personnel personnel)
        {
            // Without a number there is nothing to send to, so no PDF is generated.
            if (string.IsNullOrWhiteSpace(personnel.NumeroTelephone))
            {
                MessageBox.Show(
                    this,
                    "Ce membre du personnel n'a pas de numéro de téléphone.",
                    "WhatsApp",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                return;
            }

            // The send URI carries only text, so the PDF is written first and its folder is opened
            // afterwards for the user to attach it manually.
            var cheminPdf = GenererPdfPersonnelTemporaire(personnel);

            var message =
                $"Bonjour {personnel.Prenom}, " +
                $"voici votre planning pour {_moisAffiche:MMMM yyyy}.";

            OuvrirWhatsApp(
                personnel.NumeroTelephone,
                message);

            OuvrirDossierPdfSelectionne(cheminPdf);

            MessageBox.Show(
                this,
                "WhatsApp a été ouvert avec le message préparé.\r\n\r\n" +
                "Le PDF a aussi été sélectionné dans l'Explorateur Windows.\r\n" +
                "Il reste à joindre le fichier dans WhatsApp.",
                "Envoi WhatsApp",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
        private void ExporterListePersonnelPdf()
        {
            using var dialogue = new SaveFileDialog
            {
                Title = "Exporter la liste du personnel",
                Filter = "Document PDF (*.pdf)|*.pdf",
                DefaultExt = "pdf",
                AddExtension = true,
                FileName = $"Liste-Personnel-Le-Syrera-{DateTime.Today:yyyy-MM-dd}.pdf",
                OverwritePrompt = true
            };

            // A cancelled dialog exports nothing.
            if (dialogue.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Generation and opening share one try, so a failure in either shows the same error
            // message.
            try
            {
                _personnelPdfService.GenererPdf(dialogue.FileName, _personnels);

                System.Diagnostics.Process.Start(
                    new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = dialogue.FileName,
                        UseShellExecute = true
                    });
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    this,
                    "La liste du personnel n'a pas pu être créée.\n\n" + ex.Message,
                    "Erreur PDF",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        private void exporterListePersonnelToolStripMenuItem_Click(
            object sender,
            EventArgs e)
        {
            ExporterListePersonnelPdf();
        }
        /// <summary>
        /// Returns the first absence in list order that covers the date for that person, or null;
        /// if absences overlap, only that first one is seen.
        /// </summary>
        private AbsencePersonnel? TrouverAbsence(Guid personnelId, DateOnly date)
        {
            return _absences.FirstOrDefault(a => a.PersonnelId == personnelId && a.Contient(date));
        }

        private void dgvPlanning_CellBeginEdit(object? sender, DataGridViewCellCancelEventArgs e)
        {
            // Guards against header clicks (-1) and the new-row placeholder, which have no
            // LignePlanning behind them.
            if (e.RowIndex < 0 || e.RowIndex >= _lignesPlanning.Count)
            {
                return;
            }

            _personnelPlanningAvantEdition = _lignesPlanning[e.RowIndex].PersonnelId;
        }

        private void btnAjouterAbsence_Click(object? sender, EventArgs e)
        {
            GererAbsences();
        }

        private void GererAbsences()
        {
            // The dialog receives the live lists, and _absences is only replaced when it returns
            // OK.
            using var dlg = new GestionAbsencesForm(_personnels, _absences);
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Raising of list events is switched off while the list is cleared and refilled, so
            // bound views get one ResetBindings instead of an event per item; the finally block
            // turns it back on even if adding throws.
            _absences.RaiseListChangedEvents = false;
            try
            {
                _absences.Clear();
                foreach (var absence in dlg.AbsencesConfigurees)
                {
                    _absences.Add(absence);
                }
            }
            finally
            {
                _absences.RaiseListChangedEvents = true;
                _absences.ResetBindings();
            }

            // If saving fails, the list is reloaded from storage and the dialog's edits are
            // dropped from memory.
            if (!EnregistrerAbsencesPersonnel())
            {
                ChargerAbsencesPersonnel();
            }

            // Runs even after a failed save, against whichever absences are now in memory.
            NettoyerAffectationsSelonAbsences();
            ChargerMois();
            ActualiserListePersonnelApercu();
            MettreAJourSynthese();
        }

        /// <summary>
        /// Removes every date assignment whose staff member is absent on that date, across all
        /// months held in _affectations. It edits only the dictionary, not _lignesPlanning rows.
        /// Keys are copied with ToList before removal because a dictionary cannot be modified while
        /// it is being enumerated.
        /// </summary>
        private void NettoyerAffectationsSelonAbsences()
        {
            var aModifie = false;
            foreach (var absence in _absences)
            {
                foreach (var cle in _affectations
                    .Where(a => a.Value == absence.PersonnelId && absence.Contient(a.Key.Date))
                    .Select(a => a.Key)
                    .ToList())
                {
                    _affectations.Remove(cle);
                    aModifie = true;
                }
            }

            if (aModifie)
            {
                DefinirModifie(true);
            }
        }

        private void AjouterAbsence()
        {
            // A null second argument opens the form for a new absence rather than an edit.
            using var dlg = new AbsencePersonnelForm(_personnels, null);
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            var absence = dlg.AbsenceSaisie;
            _absences.Add(absence);
            // The absence is added before saving because the whole list is saved; if saving fails,
            // removing it keeps memory in step with storage.
            if (!EnregistrerAbsencesPersonnel())
            {
                _absences.Remove(absence);
                return;
            }

            RetirerAffectationsPendantAbsence(absence);
            ChargerMois();
            ActualiserListePersonnelApercu();
            MettreAJourSynthese();
        }

        private void RetirerAffectationsPendantAbsence(AbsencePersonnel absence)
        {
            var aModifie = false;
            // Rows loaded in _lignesPlanning, meaning the displayed month, are cleared both in the
            // grid and in _affectations; the other months are only held in _affectations.
            foreach (var ligne in _lignesPlanning
                .Where(l => l.PersonnelId == absence.PersonnelId && absence.Contient(l.Date))
                .ToList())
            {
                ligne.PersonnelId = null;
                _affectations.Remove((ligne.Date, ligne.CreneauId));
                aModifie = true;
            }

            // Picks up assignments in months other than the displayed one, which have no grid row.
            foreach (var cle in _affectations
                .Where(a => a.Value == absence.PersonnelId && absence.Contient(a.Key.Date))
                .Select(a => a.Key)
                .ToList())
            {
                _affectations.Remove(cle);
                aModifie = true;
            }

            // The user is only told, and the form only marked modified, when at least one
            // assignment was actually removed.
            if (!aModifie)
            {
                return;
            }

            var personnel = _personnels.FirstOrDefault(p => p.Id == absence.PersonnelId);
            MessageBox.Show(
                this,
                $"{personnel?.NomComplet ?? "Le salarié"} était affecté sur un ou plusieurs services pendant cette absence.\n\nCes services ont été remis à l'état non affecté.",
                "Absence enregistrée",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            DefinirModifie(true);
        }

        private void ChargerPersonnelPermanent()
        {
            try
            {
                // Appends without clearing first; if loading throws partway, the staff added so
                // far stay in the list.
                foreach (var personnel in _personnelDatabaseService.Charger())
                {
                    _personnels.Add(personnel);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    this,
                    "Le personnel n'a pas pu être chargé.\n\n" + ex.Message,
                    "Chargement du personnel",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void ChargerAbsencesPersonnel()
        {
            try
            {
                // Cleared first, so a reload replaces the absences; after an error the list may be
                // empty or partial.
                _absences.Clear();
                var personnelExistant = _personnels.Select(p => p.Id).ToHashSet();
                // Absences of staff missing from _personnels are silently dropped.
                foreach (var absence in _personnelDatabaseService.ChargerAbsences()
                    .Where(a => personnelExistant.Contains(a.PersonnelId)))
                {
                    _absences.Add(absence);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    this,
                    "Les absences n'ont pas pu être chargées.\n\n" + ex.Message,
                    "Chargement des absences",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves the whole absence list and returns false after showing the error, letting callers
        /// roll back or reload.
        /// </summary>
        private bool EnregistrerAbsencesPersonnel()
        {
            try
            {
                _personnelDatabaseService.EnregistrerAbsences(_absences);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    this,
                    "Les absences n'ont pas pu être enregistrées.\n\n" + ex.Message,
                    "Enregistrement des absences",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
        }
        private void ConfigurerHoraires()
        {
            // The dialog is given the live slot list, which is only replaced after OK.
            using var dlg = new ConfigurationHorairesForm(_configuration.Creneaux);
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            var creneaux = dlg.CreneauxConfigures.Select(c => c.Copier()).ToList();
            // Maps each kept slot id to its weekday, used to test whether dated entries still fit
            // their slot.
            var joursParCreneau = creneaux.ToDictionary(c => c.Id, c => c.Jour);

            // Drops date assignments whose slot was deleted or moved to another weekday. For
            // example, if a slot moves from Monday to Tuesday, an assignment stored for a Monday
            // date is removed.
            foreach (var cle in _affectations.Keys
                .Where(cle => !joursParCreneau.TryGetValue(cle.CreneauId, out var jour) || cle.Date.DayOfWeek != jour)
                .ToList())
            {
                _affectations.Remove(cle);
            }

            foreach (var cle in _exceptionsHoraires.Keys
                .Where(cle => !joursParCreneau.TryGetValue(cle.CreneauId, out var jour) || cle.Date.DayOfWeek != jour)
                .ToList())
            {
                _exceptionsHoraires.Remove(cle);
            }

            // Week-keyed entries have no calendar date, so they are dropped only when their slot
            // id no longer exists.
            var identifiantsConserves = creneaux.Select(c => c.Id).ToHashSet();
            foreach (var cle in _exceptionsHorairesRotation.Keys
                .Where(cle => !identifiantsConserves.Contains(cle.CreneauId))
                .ToList())
            {
                _exceptionsHorairesRotation.Remove(cle);
            }

            foreach (var cle in _rotation.Keys
                .Where(cle => !identifiantsConserves.Contains(cle.CreneauId))
                .ToList())
            {
                _rotation.Remove(cle);
            }

            // Cleared and refilled in place, so the configuration keeps the same list instance.
            _configuration.Creneaux.Clear();
            _configuration.Creneaux.AddRange(creneaux);
            // Rotation and month are reloaded only after the slots are replaced, so both views see
            // the new schedule.
            ChargerRotation();
            ChargerMois();
            DefinirModifie(true);
        }
    }
}
