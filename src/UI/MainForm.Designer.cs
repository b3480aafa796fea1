using System.Drawing;
using System.Windows.Forms;

namespace GestionPlanningPersonnel.UI
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            menuPrincipal = new MenuStrip();
            fichierToolStripMenuItem = new ToolStripMenuItem();
            nouveauToolStripMenuItem = new ToolStripMenuItem();
            ouvrirToolStripMenuItem = new ToolStripMenuItem();
            separateurFichier1 = new ToolStripSeparator();
            enregistrerToolStripMenuItem = new ToolStripMenuItem();
            enregistrerSousToolStripMenuItem = new ToolStripMenuItem();
            separateurFichier2 = new ToolStripSeparator();
            exporterListePersonnelToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            quitterToolStripMenuItem = new ToolStripMenuItem();
            configurationToolStripMenuItem = new ToolStripMenuItem();
            horairesDesServicesToolStripMenuItem = new ToolStripMenuItem();
            aideToolStripMenuItem = new ToolStripMenuItem();
            mnuCheckForUpdates = new ToolStripMenuItem();
            mnuAbout = new ToolStripMenuItem();
            mnuLicense = new ToolStripMenuItem();
            mnuImportLicense = new ToolStripMenuItem();
            pnlPeriode = new Panel();
            btnMoisPrecedent = new Button();
            dtpMois = new DateTimePicker();
            btnMoisSuivant = new Button();
            lblMois = new Label();
            splitPrincipal = new SplitContainer();
            tlpPersonnel = new TableLayoutPanel();
            lblTitrePersonnel = new Label();
            dgvPersonnels = new DataGridView();
            flpActionsPersonnel = new FlowLayoutPanel();
            btnAjouterPersonnel = new Button();
            btnModifierPersonnel = new Button();
            btnSupprimerPersonnel = new Button();
            tabPrincipal = new TabControl();
            tabPlanning = new TabPage();
            dgvPlanning = new DataGridView();
            tabRotation = new TabPage();
            dgvRotation = new DataGridView();
            pnlRotation = new Panel();
            lblNombreSemainesRotation = new Label();
            nudNombreSemainesRotation = new NumericUpDown();
            lblReferenceRotation = new Label();
            dtpReferenceRotation = new DateTimePicker();
            btnAppliquerRotation = new Button();
            tabApercu = new TabPage();
            rtbApercu = new RichTextBox();
            pnlApercu = new Panel();
            btnAjouterAbsence = new Button();
            btnEnvoyerTousMails = new Button();
            btnEnvoyerMail = new Button();
            btnEnregistrerPdf = new Button();
            lblPersonnelApercu = new Label();
            cboPersonnelApercu = new ComboBox();
            barreEtat = new StatusStrip();
            lblSynthesePersonnel = new ToolStripStatusLabel();
            lblSeparateurEtat = new ToolStripStatusLabel();
            lblSynthesePlanning = new ToolStripStatusLabel();
            pnlMain = new Panel();

            btnEnvoyerWhatsApp = new Button();

            menuPrincipal.SuspendLayout();
            pnlPeriode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitPrincipal).BeginInit();
            splitPrincipal.Panel1.SuspendLayout();
            splitPrincipal.Panel2.SuspendLayout();
            splitPrincipal.SuspendLayout();
            tlpPersonnel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvPersonnels).BeginInit();
            flpActionsPersonnel.SuspendLayout();
            tabPrincipal.SuspendLayout();
            tabPlanning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvPlanning).BeginInit();
            tabRotation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvRotation).BeginInit();
            pnlRotation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudNombreSemainesRotation).BeginInit();
            tabApercu.SuspendLayout();
            pnlApercu.SuspendLayout();
            barreEtat.SuspendLayout();
            pnlMain.SuspendLayout();
            SuspendLayout();

            // 
            // menuPrincipal
            // 
            menuPrincipal.Items.AddRange(new ToolStripItem[] { fichierToolStripMenuItem, configurationToolStripMenuItem, aideToolStripMenuItem });
            menuPrincipal.Location = new Point(0, 0);
            menuPrincipal.Name = "menuPrincipal";
            menuPrincipal.Size = new Size(1276, 24);
            menuPrincipal.TabIndex = 2;
            // 
            // fichierToolStripMenuItem
            // 
            fichierToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { nouveauToolStripMenuItem, ouvrirToolStripMenuItem, separateurFichier1, enregistrerToolStripMenuItem, enregistrerSousToolStripMenuItem, separateurFichier2, exporterListePersonnelToolStripMenuItem, toolStripSeparator1, quitterToolStripMenuItem });
            fichierToolStripMenuItem.Name = "fichierToolStripMenuItem";
            fichierToolStripMenuItem.Size = new Size(54, 20);
            fichierToolStripMenuItem.Text = "Fichier";
            // 
            // nouveauToolStripMenuItem
            // 
            nouveauToolStripMenuItem.Name = "nouveauToolStripMenuItem";
            nouveauToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.N;
            nouveauToolStripMenuItem.Size = new Size(234, 22);
            nouveauToolStripMenuItem.Text = "Nouveau";
            nouveauToolStripMenuItem.Click += nouveauToolStripMenuItem_Click;
            // 
            // ouvrirToolStripMenuItem
            // 
            ouvrirToolStripMenuItem.Name = "ouvrirToolStripMenuItem";
            ouvrirToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            ouvrirToolStripMenuItem.Size = new Size(234, 22);
            ouvrirToolStripMenuItem.Text = "Ouvrir...";
            ouvrirToolStripMenuItem.Click += ouvrirToolStripMenuItem_Click;
            // 
            // separateurFichier1
            // 
            separateurFichier1.Name = "separateurFichier1";
            separateurFichier1.Size = new Size(231, 6);
            // 
            // enregistrerToolStripMenuItem
            // 
            enregistrerToolStripMenuItem.Name = "enregistrerToolStripMenuItem";
            enregistrerToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
            enregistrerToolStripMenuItem.Size = new Size(234, 22);
            enregistrerToolStripMenuItem.Text = "Enregistrer";
            enregistrerToolStripMenuItem.Click += enregistrerToolStripMenuItem_Click;
            // 
            // enregistrerSousToolStripMenuItem
            // 
            enregistrerSousToolStripMenuItem.Name = "enregistrerSousToolStripMenuItem";
            enregistrerSousToolStripMenuItem.Size = new Size(234, 22);
            enregistrerSousToolStripMenuItem.Text = "Enregistrer sous...";
            enregistrerSousToolStripMenuItem.Click += enregistrerSousToolStripMenuItem_Click;
            // 
            // separateurFichier2
            // 
            separateurFichier2.Name = "separateurFichier2";
            separateurFichier2.Size = new Size(231, 6);
            // 
            // exporterListePersonnelToolStripMenuItem
            // 
            exporterListePersonnelToolStripMenuItem.Name = "exporterListePersonnelToolStripMenuItem";
            exporterListePersonnelToolStripMenuItem.Size = new Size(234, 22);
            exporterListePersonnelToolStripMenuItem.Text = "Exporter la liste du personnel...";
            exporterListePersonnelToolStripMenuItem.Click += exporterListePersonnelToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(231, 6);
            // 
            // quitterToolStripMenuItem
            // 
            quitterToolStripMenuItem.Name = "quitterToolStripMenuItem";
            quitterToolStripMenuItem.Size = new Size(234, 22);
            quitterToolStripMenuItem.Text = "Quitter";
            quitterToolStripMenuItem.Click += quitterToolStripMenuItem_Click;
            // 
            // configurationToolStripMenuItem
            // 
            configurationToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { horairesDesServicesToolStripMenuItem });
            configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            configurationToolStripMenuItem.Size = new Size(93, 20);
            configurationToolStripMenuItem.Text = "Configuration";
            // 
            // horairesDesServicesToolStripMenuItem
            // 
            horairesDesServicesToolStripMenuItem.Name = "horairesDesServicesToolStripMenuItem";
            horairesDesServicesToolStripMenuItem.Size = new Size(192, 22);
            horairesDesServicesToolStripMenuItem.Text = "Horaires des services...";
            horairesDesServicesToolStripMenuItem.Click += horairesToolStripMenuItem_Click;
            // 
            // aideToolStripMenuItem
            // 
            aideToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { mnuCheckForUpdates, mnuAbout, mnuLicense, mnuImportLicense });
            aideToolStripMenuItem.Name = "aideToolStripMenuItem";
            aideToolStripMenuItem.Size = new Size(43, 20);
            aideToolStripMenuItem.Text = "Aide";
            // 
            // mnuCheckForUpdates
            // 
            mnuCheckForUpdates.Name = "mnuCheckForUpdates";
            mnuCheckForUpdates.Size = new Size(329, 22);
            mnuCheckForUpdates.Text = "Recherche de mise à jour...";
            mnuCheckForUpdates.Click += mnuCheckForUpdates_Click;
            // 
            // mnuAbout
            // 
            mnuAbout.Name = "mnuAbout";
            mnuAbout.Size = new Size(329, 22);
            mnuAbout.Text = "A propos de Gestion du planning du personnel...";
            mnuAbout.Click += mnuAbout_Click;
            // 
            // mnuLicense
            // 
            mnuLicense.Name = "mnuLicense";
            mnuLicense.Size = new Size(329, 22);
            mnuLicense.Text = "Licence...";
            mnuLicense.Click += mnuLicense_Click;
            // 
            // mnuImportLicense
            // 
            mnuImportLicense.Name = "mnuImportLicense";
            mnuImportLicense.Size = new Size(329, 22);
            mnuImportLicense.Text = "Importer une nouvelle licence";
            mnuImportLicense.Click += mnuImportLicense_Click;
            // 
            // pnlPeriode
            // 
            pnlPeriode.BackColor = Color.FromArgb(245, 247, 250);
            pnlPeriode.Controls.Add(btnMoisPrecedent);
            pnlPeriode.Controls.Add(dtpMois);
            pnlPeriode.Controls.Add(btnMoisSuivant);
            pnlPeriode.Controls.Add(lblMois);
            pnlPeriode.Dock = DockStyle.Top;
            pnlPeriode.Location = new Point(0, 24);
            pnlPeriode.Name = "pnlPeriode";
            pnlPeriode.Padding = new Padding(12, 8, 12, 8);
            pnlPeriode.Size = new Size(1276, 56);
            pnlPeriode.TabIndex = 1;
            // 
            // btnMoisPrecedent
            // 
            btnMoisPrecedent.Location = new Point(12, 10);
            btnMoisPrecedent.Name = "btnMoisPrecedent";
            btnMoisPrecedent.Size = new Size(38, 34);
            btnMoisPrecedent.TabIndex = 0;
            btnMoisPrecedent.Text = "<";
            btnMoisPrecedent.UseVisualStyleBackColor = true;
            btnMoisPrecedent.Click += btnMoisPrecedent_Click;
            // 
            // dtpMois
            // 
            dtpMois.CustomFormat = "MMMM yyyy";
            dtpMois.Format = DateTimePickerFormat.Custom;
            dtpMois.Location = new Point(56, 15);
            dtpMois.Name = "dtpMois";
            dtpMois.ShowUpDown = true;
            dtpMois.Size = new Size(150, 23);
            dtpMois.TabIndex = 1;
            dtpMois.ValueChanged += dtpMois_ValueChanged;
            // 
            // btnMoisSuivant
            // 
            btnMoisSuivant.Location = new Point(212, 10);
            btnMoisSuivant.Name = "btnMoisSuivant";
            btnMoisSuivant.Size = new Size(38, 34);
            btnMoisSuivant.TabIndex = 2;
            btnMoisSuivant.Text = ">";
            btnMoisSuivant.UseVisualStyleBackColor = true;
            btnMoisSuivant.Click += btnMoisSuivant_Click;
            // 
            // lblMois
            // 
            lblMois.AutoSize = true;
            lblMois.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            lblMois.Location = new Point(274, 15);
            lblMois.Name = "lblMois";
            lblMois.Size = new Size(46, 21);
            lblMois.TabIndex = 3;
            lblMois.Text = "Mois";
            // 
            // splitPrincipal
            // 
            splitPrincipal.Dock = DockStyle.Fill;
            splitPrincipal.FixedPanel = FixedPanel.Panel1;
            splitPrincipal.Location = new Point(0, 80);
            splitPrincipal.Name = "splitPrincipal";
            // 
            // splitPrincipal.Panel1
            // 
            splitPrincipal.Panel1.Controls.Add(tlpPersonnel);
            splitPrincipal.Panel1.Padding = new Padding(10);
            // 
            // splitPrincipal.Panel2
            // 
            splitPrincipal.Panel2.Controls.Add(tabPrincipal);
            splitPrincipal.Panel2.Padding = new Padding(0, 10, 10, 10);
            splitPrincipal.Size = new Size(1276, 654);
            splitPrincipal.SplitterDistance = 355;
            splitPrincipal.TabIndex = 0;
            // 
            // tlpPersonnel
            // 
            tlpPersonnel.ColumnCount = 1;
            tlpPersonnel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpPersonnel.Controls.Add(lblTitrePersonnel, 0, 0);
            tlpPersonnel.Controls.Add(dgvPersonnels, 0, 1);
            tlpPersonnel.Controls.Add(flpActionsPersonnel, 0, 2);
            tlpPersonnel.Dock = DockStyle.Fill;
            tlpPersonnel.Location = new Point(10, 10);
            tlpPersonnel.Name = "tlpPersonnel";
            tlpPersonnel.RowCount = 3;
            tlpPersonnel.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            tlpPersonnel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpPersonnel.RowStyles.Add(new RowStyle(SizeType.Absolute, 48F));
            tlpPersonnel.Size = new Size(335, 634);
            tlpPersonnel.TabIndex = 0;
            // 
            // lblTitrePersonnel
            // 
            lblTitrePersonnel.AutoSize = true;
            lblTitrePersonnel.Dock = DockStyle.Fill;
            lblTitrePersonnel.Font = new Font("Segoe UI Semibold", 11F, FontStyle.Bold);
            lblTitrePersonnel.Location = new Point(3, 0);
            lblTitrePersonnel.Name = "lblTitrePersonnel";
            lblTitrePersonnel.Size = new Size(329, 34);
            lblTitrePersonnel.TabIndex = 0;
            lblTitrePersonnel.Text = "Personnel";
            lblTitrePersonnel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dgvPersonnels
            // 
            dgvPersonnels.AllowUserToAddRows = false;
            dgvPersonnels.AllowUserToDeleteRows = false;
            dgvPersonnels.AllowUserToResizeRows = false;
            dgvPersonnels.BackgroundColor = SystemColors.Window;
            dgvPersonnels.BorderStyle = BorderStyle.Fixed3D;
            dgvPersonnels.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvPersonnels.Dock = DockStyle.Fill;
            dgvPersonnels.Location = new Point(3, 37);
            dgvPersonnels.MultiSelect = false;
            dgvPersonnels.Name = "dgvPersonnels";
            dgvPersonnels.ReadOnly = true;
            dgvPersonnels.RowHeadersVisible = false;
            dgvPersonnels.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvPersonnels.Size = new Size(329, 546);
            dgvPersonnels.TabIndex = 1;
            dgvPersonnels.CellDoubleClick += dgvPersonnels_CellDoubleClick;
            // 
            // flpActionsPersonnel
            // 
            flpActionsPersonnel.Controls.Add(btnAjouterPersonnel);
            flpActionsPersonnel.Controls.Add(btnModifierPersonnel);
            flpActionsPersonnel.Controls.Add(btnSupprimerPersonnel);
            flpActionsPersonnel.Dock = DockStyle.Fill;
            flpActionsPersonnel.Location = new Point(3, 589);
            flpActionsPersonnel.Name = "flpActionsPersonnel";
            flpActionsPersonnel.Padding = new Padding(0, 8, 0, 0);
            flpActionsPersonnel.Size = new Size(329, 42);
            flpActionsPersonnel.TabIndex = 2;
            flpActionsPersonnel.WrapContents = false;
            // 
            // btnAjouterPersonnel
            // 
            btnAjouterPersonnel.AutoSize = true;
            btnAjouterPersonnel.Location = new Point(3, 11);
            btnAjouterPersonnel.Name = "btnAjouterPersonnel";
            btnAjouterPersonnel.Size = new Size(75, 25);
            btnAjouterPersonnel.TabIndex = 0;
            btnAjouterPersonnel.Text = "Ajouter";
            btnAjouterPersonnel.UseVisualStyleBackColor = true;
            btnAjouterPersonnel.Click += btnAjouterPersonnel_Click;
            // 
            // btnModifierPersonnel
            // 
            btnModifierPersonnel.AutoSize = true;
            btnModifierPersonnel.Location = new Point(84, 11);
            btnModifierPersonnel.Name = "btnModifierPersonnel";
            btnModifierPersonnel.Size = new Size(75, 25);
            btnModifierPersonnel.TabIndex = 1;
            btnModifierPersonnel.Text = "Modifier";
            btnModifierPersonnel.UseVisualStyleBackColor = true;
            btnModifierPersonnel.Click += btnModifierPersonnel_Click;
            // 
            // btnSupprimerPersonnel
            // 
            btnSupprimerPersonnel.AutoSize = true;
            btnSupprimerPersonnel.Location = new Point(165, 11);
            btnSupprimerPersonnel.Name = "btnSupprimerPersonnel";
            btnSupprimerPersonnel.Size = new Size(75, 25);
            btnSupprimerPersonnel.TabIndex = 2;
            btnSupprimerPersonnel.Text = "Supprimer";
            btnSupprimerPersonnel.UseVisualStyleBackColor = true;
            btnSupprimerPersonnel.Click += btnSupprimerPersonnel_Click;


            // 
            // tabPrincipal
            // 
            tabPrincipal.Controls.Add(tabPlanning);
            tabPrincipal.Controls.Add(tabRotation);
            tabPrincipal.Controls.Add(tabApercu);
            tabPrincipal.Dock = DockStyle.Fill;
            tabPrincipal.Location = new Point(0, 10);
            tabPrincipal.Name = "tabPrincipal";
            tabPrincipal.SelectedIndex = 0;
            tabPrincipal.Size = new Size(907, 634);
            tabPrincipal.TabIndex = 0;
            // 
            // tabPlanning
            // 
            tabPlanning.Controls.Add(dgvPlanning);
            tabPlanning.Location = new Point(4, 24);
            tabPlanning.Name = "tabPlanning";
            tabPlanning.Padding = new Padding(8);
            tabPlanning.Size = new Size(899, 606);
            tabPlanning.TabIndex = 0;
            tabPlanning.Text = "Planning mensuel";
            tabPlanning.UseVisualStyleBackColor = true;
            // 
            // dgvPlanning
            // 
            dgvPlanning.AllowUserToAddRows = false;
            dgvPlanning.AllowUserToDeleteRows = false;
            dgvPlanning.AllowUserToResizeRows = false;
            dgvPlanning.BackgroundColor = SystemColors.Window;
            dgvPlanning.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvPlanning.Dock = DockStyle.Fill;
            dgvPlanning.EditMode = DataGridViewEditMode.EditOnEnter;
            dgvPlanning.Location = new Point(8, 8);
            dgvPlanning.MultiSelect = false;
            dgvPlanning.Name = "dgvPlanning";
            dgvPlanning.RowHeadersVisible = false;
            dgvPlanning.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvPlanning.Size = new Size(883, 590);
            dgvPlanning.TabIndex = 0;
            dgvPlanning.CellBeginEdit += dgvPlanning_CellBeginEdit;
            dgvPlanning.CellDoubleClick += dgvPlanning_CellDoubleClick;
            dgvPlanning.CellFormatting += dgvPlanning_CellFormatting;
            dgvPlanning.CellValueChanged += dgvPlanning_CellValueChanged;
            dgvPlanning.CurrentCellDirtyStateChanged += dgvPlanning_CurrentCellDirtyStateChanged;
            // 
            // tabRotation
            // 
            tabRotation.Controls.Add(dgvRotation);
            tabRotation.Controls.Add(pnlRotation);
            tabRotation.Location = new Point(4, 24);
            tabRotation.Name = "tabRotation";
            tabRotation.Padding = new Padding(8);
            tabRotation.Size = new Size(899, 606);
            tabRotation.TabIndex = 1;
            tabRotation.Text = "Semaines types";
            tabRotation.UseVisualStyleBackColor = true;
            // 
            // dgvRotation
            // 
            dgvRotation.AllowUserToAddRows = false;
            dgvRotation.AllowUserToDeleteRows = false;
            dgvRotation.AllowUserToResizeRows = false;
            dgvRotation.BackgroundColor = SystemColors.Window;
            dgvRotation.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvRotation.Dock = DockStyle.Fill;
            dgvRotation.EditMode = DataGridViewEditMode.EditOnEnter;
            dgvRotation.Location = new Point(8, 60);
            dgvRotation.MultiSelect = false;
            dgvRotation.Name = "dgvRotation";
            dgvRotation.RowHeadersVisible = false;
            dgvRotation.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvRotation.Size = new Size(883, 538);
            dgvRotation.TabIndex = 0;
            dgvRotation.CellBeginEdit += dgvRotation_CellBeginEdit;
            dgvRotation.CellDoubleClick += dgvRotation_CellDoubleClick;
            dgvRotation.CellFormatting += dgvRotation_CellFormatting;
            dgvRotation.CellValueChanged += dgvRotation_CellValueChanged;
            dgvRotation.CurrentCellDirtyStateChanged += dgvRotation_CurrentCellDirtyStateChanged;
            // 
            // pnlRotation
            // 
            pnlRotation.Controls.Add(lblNombreSemainesRotation);
            pnlRotation.Controls.Add(nudNombreSemainesRotation);
            pnlRotation.Controls.Add(lblReferenceRotation);
            pnlRotation.Controls.Add(dtpReferenceRotation);
            pnlRotation.Controls.Add(btnAppliquerRotation);
            pnlRotation.Dock = DockStyle.Top;
            pnlRotation.Location = new Point(8, 8);
            pnlRotation.Name = "pnlRotation";
            pnlRotation.Size = new Size(883, 52);
            pnlRotation.TabIndex = 1;
            // 
            // lblNombreSemainesRotation
            // 
            lblNombreSemainesRotation.AutoSize = true;
            lblNombreSemainesRotation.Location = new Point(4, 17);
            lblNombreSemainesRotation.Name = "lblNombreSemainesRotation";
            lblNombreSemainesRotation.Size = new Size(42, 15);
            lblNombreSemainesRotation.TabIndex = 0;
            lblNombreSemainesRotation.Text = "Cycle :";
            // 
            // nudNombreSemainesRotation
            // 
            nudNombreSemainesRotation.Location = new Point(52, 13);
            nudNombreSemainesRotation.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
            nudNombreSemainesRotation.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudNombreSemainesRotation.Name = "nudNombreSemainesRotation";
            nudNombreSemainesRotation.Size = new Size(48, 23);
            nudNombreSemainesRotation.TabIndex = 1;
            nudNombreSemainesRotation.Value = new decimal(new int[] { 3, 0, 0, 0 });
            nudNombreSemainesRotation.ValueChanged += nudNombreSemainesRotation_ValueChanged;
            // 
            // lblReferenceRotation
            // 
            lblReferenceRotation.AutoSize = true;
            lblReferenceRotation.Location = new Point(124, 17);
            lblReferenceRotation.Name = "lblReferenceRotation";
            lblReferenceRotation.Size = new Size(127, 15);
            lblReferenceRotation.TabIndex = 2;
            lblReferenceRotation.Text = "Lundi de la semaine 1 :";
            // 
            // dtpReferenceRotation
            // 
            dtpReferenceRotation.Format = DateTimePickerFormat.Short;
            dtpReferenceRotation.Location = new Point(276, 13);
            dtpReferenceRotation.Name = "dtpReferenceRotation";
            dtpReferenceRotation.Size = new Size(110, 23);
            dtpReferenceRotation.TabIndex = 3;
            dtpReferenceRotation.ValueChanged += dtpReferenceRotation_ValueChanged;
            // 
            // btnAppliquerRotation
            // 
            btnAppliquerRotation.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAppliquerRotation.Location = new Point(667, 9);
            btnAppliquerRotation.Name = "btnAppliquerRotation";
            btnAppliquerRotation.Size = new Size(212, 32);
            btnAppliquerRotation.TabIndex = 4;
            btnAppliquerRotation.Text = "Appliquer au mois affiché";
            btnAppliquerRotation.UseVisualStyleBackColor = true;
            btnAppliquerRotation.Click += btnAppliquerRotation_Click;
            // 
            // tabApercu
            // 
            tabApercu.Controls.Add(rtbApercu);
            tabApercu.Controls.Add(pnlApercu);
            tabApercu.Location = new Point(4, 24);
            tabApercu.Name = "tabApercu";
            tabApercu.Padding = new Padding(8);
            tabApercu.Size = new Size(899, 606);
            tabApercu.TabIndex = 2;
            tabApercu.Text = "Aperçu";
            tabApercu.UseVisualStyleBackColor = true;
            // 
            // rtbApercu
            // 
            rtbApercu.BackColor = Color.White;
            rtbApercu.BorderStyle = BorderStyle.FixedSingle;
            rtbApercu.Dock = DockStyle.Fill;
            rtbApercu.Font = new Font("Consolas", 10F);
            rtbApercu.Location = new Point(8, 54);
            rtbApercu.Name = "rtbApercu";
            rtbApercu.ReadOnly = true;
            rtbApercu.Size = new Size(883, 544);
            rtbApercu.TabIndex = 0;
            rtbApercu.Text = "";
            rtbApercu.WordWrap = false;
            // 
            // pnlApercu
            // 
            pnlApercu.Controls.Add(btnAjouterAbsence);
            pnlApercu.Controls.Add(btnEnvoyerTousMails);
            pnlApercu.Controls.Add(btnEnvoyerWhatsApp);
            pnlApercu.Controls.Add(btnEnvoyerMail);
            pnlApercu.Controls.Add(btnEnregistrerPdf);
            pnlApercu.Controls.Add(lblPersonnelApercu);
            pnlApercu.Controls.Add(cboPersonnelApercu);
            pnlApercu.Dock = DockStyle.Top;
            pnlApercu.Location = new Point(8, 8);
            pnlApercu.Name = "pnlApercu";
            pnlApercu.Size = new Size(883, 46);
            pnlApercu.TabIndex = 1;
            // 
            // btnAjouterAbsence
            // 
            btnAjouterAbsence.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAjouterAbsence.Location = new Point(249, 9);
            btnAjouterAbsence.Name = "btnAjouterAbsence";
            btnAjouterAbsence.Size = new Size(77, 27);
            btnAjouterAbsence.TabIndex = 2;
            btnAjouterAbsence.Text = "Absence...";
            btnAjouterAbsence.UseVisualStyleBackColor = true;
            btnAjouterAbsence.Click += btnAjouterAbsence_Click;
            // 
            // btnEnvoyerTousMails
            // 
            btnEnvoyerTousMails.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnEnvoyerTousMails.Location = new Point(332, 9);
            btnEnvoyerTousMails.Name = "btnEnvoyerTousMails";
            btnEnvoyerTousMails.Size = new Size(141, 27);
            btnEnvoyerTousMails.TabIndex = 2;
            btnEnvoyerTousMails.Text = "Envoyer tous les mails...";
            btnEnvoyerTousMails.UseVisualStyleBackColor = true;
            btnEnvoyerTousMails.Click += btnEnvoyerTousMails_Click;
            // 
            // btnEnvoyerMail
            // 
            btnEnvoyerMail.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnEnvoyerMail.Location = new Point(479, 9);
            btnEnvoyerMail.Name = "btnEnvoyerMail";
            btnEnvoyerMail.Size = new Size(127, 27);
            btnEnvoyerMail.TabIndex = 2;
            btnEnvoyerMail.Text = "Envoyer par mail...";
            btnEnvoyerMail.UseVisualStyleBackColor = true;
            btnEnvoyerMail.Click += btnEnvoyerMail_Click;
            // 
            // btnEnregistrerPdf
            // 
            btnEnregistrerPdf.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnEnregistrerPdf.Location = new Point(753, 9);
            btnEnregistrerPdf.Name = "btnEnregistrerPdf";
            btnEnregistrerPdf.Size = new Size(127, 27);
            btnEnregistrerPdf.TabIndex = 2;
            btnEnregistrerPdf.Text = "Enregistrer en PDF...";
            btnEnregistrerPdf.UseVisualStyleBackColor = true;
            btnEnregistrerPdf.Click += btnEnregistrerPdf_Click;
            // 
            // lblPersonnelApercu
            // 
            lblPersonnelApercu.AutoSize = true;
            lblPersonnelApercu.Location = new Point(4, 15);
            lblPersonnelApercu.Name = "lblPersonnelApercu";
            lblPersonnelApercu.Size = new Size(51, 15);
            lblPersonnelApercu.TabIndex = 0;
            lblPersonnelApercu.Text = "Aperçu :";
            // 
            // cboPersonnelApercu
            // 
            cboPersonnelApercu.DropDownStyle = ComboBoxStyle.DropDownList;
            cboPersonnelApercu.Location = new Point(68, 11);
            cboPersonnelApercu.Name = "cboPersonnelApercu";
            cboPersonnelApercu.Size = new Size(175, 23);
            cboPersonnelApercu.TabIndex = 1;
            cboPersonnelApercu.SelectedIndexChanged += cboPersonnelApercu_SelectedIndexChanged;
            // 
            // barreEtat
            // 
            barreEtat.Items.AddRange(new ToolStripItem[] { lblSynthesePersonnel, lblSeparateurEtat, lblSynthesePlanning });
            barreEtat.Location = new Point(0, 734);
            barreEtat.Name = "barreEtat";
            barreEtat.Size = new Size(1276, 22);
            barreEtat.TabIndex = 3;
            // 
            // lblSynthesePersonnel
            // 
            lblSynthesePersonnel.Name = "lblSynthesePersonnel";
            lblSynthesePersonnel.Size = new Size(100, 17);
            lblSynthesePersonnel.Text = "Personnel actif : 0";
            // 
            // lblSeparateurEtat
            // 
            lblSeparateurEtat.BorderSides = ToolStripStatusLabelBorderSides.Left;
            lblSeparateurEtat.Margin = new Padding(10, 3, 10, 2);
            lblSeparateurEtat.Name = "lblSeparateurEtat";
            lblSeparateurEtat.Size = new Size(4, 17);
            // 
            // lblSynthesePlanning
            // 
            lblSynthesePlanning.Name = "lblSynthesePlanning";
            lblSynthesePlanning.Size = new Size(1137, 17);
            lblSynthesePlanning.Spring = true;
            lblSynthesePlanning.Text = "Planning";
            lblSynthesePlanning.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlMain
            // 
            pnlMain.Controls.Add(splitPrincipal);
            pnlMain.Controls.Add(pnlPeriode);
            pnlMain.Controls.Add(menuPrincipal);
            pnlMain.Controls.Add(barreEtat);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(2, 2);
            pnlMain.Margin = new Padding(0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(1276, 756);
            pnlMain.TabIndex = 4;
            // 
            // btnEnvoyerWhatsApp
            // 
            btnEnvoyerWhatsApp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnEnvoyerWhatsApp.Location = new Point(620, 9);
            btnEnvoyerWhatsApp.Name = "btnEnvoyerWhatsApp";
            btnEnvoyerWhatsApp.Size = new Size(127, 27);
            btnEnvoyerWhatsApp.TabIndex = 2;
            btnEnvoyerWhatsApp.Text = "Envoyer WhatsApp...";
            btnEnvoyerWhatsApp.UseVisualStyleBackColor = true;
            btnEnvoyerWhatsApp.Click += btnEnvoyerWhatsApp_Click;


            // 
            // MainForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1280, 760);
            Controls.Add(pnlMain);
            Font = new Font("Segoe UI", 9F);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuPrincipal;
            MinimumSize = new Size(1024, 680);
            Name = "MainForm";
            Padding = new Padding(2);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Gestion du planning du personnel ";
            FormClosing += MainForm_FormClosing;

            menuPrincipal.ResumeLayout(false);
            menuPrincipal.PerformLayout();
            pnlPeriode.ResumeLayout(false);
            pnlPeriode.PerformLayout();
            splitPrincipal.Panel1.ResumeLayout(false);
            splitPrincipal.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitPrincipal).EndInit();
            splitPrincipal.ResumeLayout(false);
            tlpPersonnel.ResumeLayout(false);
            tlpPersonnel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvPersonnels).EndInit();
            flpActionsPersonnel.ResumeLayout(false);
            flpActionsPersonnel.PerformLayout();
            tabPrincipal.ResumeLayout(false);
            tabPlanning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvPlanning).EndInit();
            tabRotation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvRotation).EndInit();
            pnlRotation.ResumeLayout(false);
            pnlRotation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudNombreSemainesRotation).EndInit();
            tabApercu.ResumeLayout(false);
            pnlApercu.ResumeLayout(false);
            pnlApercu.PerformLayout();
            barreEtat.ResumeLayout(false);
            barreEtat.PerformLayout();
            pnlMain.ResumeLayout(false);
            pnlMain.PerformLayout();
            ResumeLayout(false);
        }
    }
}
