/*
 * Dialog for creating or editing a Personnel record. The constructor fills the controls from an
 * existing record, or from defaults when none is given. Valider runs ValiderSaisie, which checks
 * the input, normalises the phone number and, on success, replaces PersonnelSaisi with a new
 * Personnel before the form closes with DialogResult.OK. The Id is fixed at construction, so an
 * edit keeps the record's Id and a creation gets a fresh Guid.
 */
using System.Text.RegularExpressions;
using PB.BZH.Licensing.UI.Theming;
using GestionPlanningPersonnel.Core.Models;

namespace GestionPlanningPersonnel.UI.Forms
{
    public partial class PersonnelForm : Form
    {
        private readonly Guid _personnelId;
        /// <summary>
        /// Holds an empty default Personnel until validation succeeds, so callers should read it
        /// only after an OK result.
        /// </summary>
        public Personnel PersonnelSaisi { get; private set; } = new();

        public PersonnelForm(Personnel? personnel = null)
        {
            InitializeComponent();
            ThemeManager.ApplyDarkTitleBar(this);
            ThemeManager.ApplyDarkTheme(this);
            ThemeManager.StyleDarkButtons(this);
            ThemeManager.ApplyDarkDialogBorder(this, pnlMain);
            ThemeManager.ApplyDarkDialogBorder(this, tlpSaisie);

            // The enum values must be bound before the SelectedItem assignments below, since
            // SelectedItem can only pick an item already in the list.
            cboTypeContrat.DataSource = Enum.GetValues<TypeContrat>();
            cboModePlanning.DataSource = Enum.GetValues<ModePlanning>();

            if (personnel == null)
            {
                _personnelId = Guid.NewGuid();
                cboTypeContrat.SelectedItem = TypeContrat.CDI;
                cboModePlanning.SelectedItem = ModePlanning.Rotatif;
                // NumericUpDown throws if the value falls outside Minimum..Maximum (0 to 60 here).
                // The same applies to an edited record's DureeHebdomadaire.
                nudDureeHebdomadaire.Value = 35;
                chkActif.Checked = true;
                return;
            }

            _personnelId = personnel.Id;
            Text = "Modifier un membre du personnel";
            txtNom.Text = personnel.Nom;
            txtPrenom.Text = personnel.Prenom;
            txtNumeroTelephone.Text = personnel.NumeroTelephone;
            txtAdresseEmail.Text = personnel.AdresseEmail;
            cboTypeContrat.SelectedItem = personnel.TypeContrat;
            nudDureeHebdomadaire.Value = personnel.DureeHebdomadaire;
            cboModePlanning.SelectedItem = personnel.ModePlanning;
            chkWeekEndFixe.Checked = personnel.AffectationWeekEndFixe;
            chkActif.Checked = personnel.Actif;
        }

        /// <summary>
        /// Returns true with an empty result for blank input, so the phone is optional. Example:
        /// "+33 6 12 34 56 78" gives digits "33612345678" (11, starts with 33), which becomes
        /// "0612345678" and then "06 12 34 56 78". "+33 (0)6 12 34 56 78" gives "330612345678"
        /// (12), and dropping the leading "33" gives the same ten digits.
        /// </summary>
        private static bool TryFormaterNumeroTelephone(string saisie, out string numeroFormate)
        {
            numeroFormate = string.Empty;

            if (string.IsNullOrWhiteSpace(saisie))
            {
                return true;
            }

            var chiffres = RegexNonChiffre().Replace(saisie, "");

            if (chiffres.StartsWith("330") && chiffres.Length == 12)
            {
                chiffres = chiffres[2..];
            }
            else if (chiffres.StartsWith("33") && chiffres.Length == 11)
            {
                chiffres = "0" + chiffres[2..];
            }

            // After the country-code handling, only exactly ten digits starting with 0 are
            // accepted.
            if (chiffres.Length != 10 || chiffres[0] != '0')
            {
                return false;
            }

            numeroFormate = RegexPaireChiffres().Replace(chiffres, "$1 ");
            return true;
        }

        private bool ValiderSaisie()
        {
            if (string.IsNullOrWhiteSpace(txtNom.Text))
            {
                MessageBox.Show(this, "Le nom est obligatoire.", "Saisie incomplète",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtNom.Focus();
                return false;
            }

            if (string.IsNullOrWhiteSpace(txtPrenom.Text))
            {
                MessageBox.Show(this, "Le prénom est obligatoire.", "Saisie incomplète",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtPrenom.Focus();
                return false;
            }

            if (!TryFormaterNumeroTelephone(txtNumeroTelephone.Text, out var numeroFormate))
            {
                MessageBox.Show(this, "Le numéro de téléphone doit contenir 10 chiffres.", "Saisie incorrecte",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtNumeroTelephone.Focus();
                return false;
            }

            // Writes the formatted number back to the box, so the user sees it even if a later
            // check fails.
            txtNumeroTelephone.Text = numeroFormate;

            var adresseEmail = txtAdresseEmail.Text.Trim();
            // An empty address is allowed; otherwise it must parse as a MailAddress.
            if (!string.IsNullOrWhiteSpace(adresseEmail) && !System.Net.Mail.MailAddress.TryCreate(adresseEmail, out _))
            {
                MessageBox.Show(this, "L'adresse mail n'est pas valide.", "Saisie incorrecte",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtAdresseEmail.Focus();
                return false;
            }

            var typeContrat = (TypeContrat)cboTypeContrat.SelectedItem!;
            // A zero duration is only allowed for Extra.
            if (typeContrat != TypeContrat.Extra && nudDureeHebdomadaire.Value <= 0)
            {
                MessageBox.Show(this, "La durée hebdomadaire doit être renseignée.", "Saisie incomplète",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                nudDureeHebdomadaire.Focus();
                return false;
            }

            // Built only after every check passes, so a failed attempt leaves the previous
            // PersonnelSaisi unchanged.
            PersonnelSaisi = new Personnel
            {
                Id = _personnelId,
                Nom = txtNom.Text.Trim().ToUpperInvariant(),
                Prenom = txtPrenom.Text.Trim(),
                NumeroTelephone = txtNumeroTelephone.Text.Trim(),
                AdresseEmail = adresseEmail,
                TypeContrat = typeContrat,
                DureeHebdomadaire = nudDureeHebdomadaire.Value,
                ModePlanning = (ModePlanning)cboModePlanning.SelectedItem!,
                AffectationWeekEndFixe = chkWeekEndFixe.Checked,
                Actif = chkActif.Checked
            };

            return true;
        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            // On failure the dialog stays open; ValiderSaisie has already shown the message and
            // moved focus to the faulty field.
            if (!ValiderSaisie())
            {
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Adds a space after each digit pair that is followed by another digit, so "0612345678"
        /// gives "06 12 34 56 78" with no trailing space.
        /// </summary>
        private static Regex RegexPaireChiffres() => new(@"(\d{2})(?=\d)");

        /// <summary>
        /// Matches every non-digit, so spaces, dots, dashes, "+" and parentheses are stripped.
        /// </summary>
        private static Regex RegexNonChiffre() => new(@"\D");
    }
}
