namespace GestionPlanningPersonnel.UI.Forms
{
    partial class PersonnelForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tlpSaisie;
        private System.Windows.Forms.Label lblNom;
        private System.Windows.Forms.TextBox txtNom;
        private System.Windows.Forms.Label lblPrenom;
        private System.Windows.Forms.TextBox txtPrenom;
        private System.Windows.Forms.Label lblTypeContrat;
        private System.Windows.Forms.ComboBox cboTypeContrat;
        private System.Windows.Forms.Label lblDureeHebdomadaire;
        private System.Windows.Forms.NumericUpDown nudDureeHebdomadaire;
        private System.Windows.Forms.Label lblModePlanning;
        private System.Windows.Forms.ComboBox cboModePlanning;
        private System.Windows.Forms.CheckBox chkWeekEndFixe;
        private System.Windows.Forms.CheckBox chkActif;
        private System.Windows.Forms.FlowLayoutPanel flpBoutons;
        private System.Windows.Forms.Button btnValider;
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.Label lblNumeroTelephone;
        private System.Windows.Forms.TextBox txtNumeroTelephone;
        private System.Windows.Forms.Label lblAdresseEmail;
        private System.Windows.Forms.TextBox txtAdresseEmail;
        private System.Windows.Forms.Panel pnlMain;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tlpSaisie = new TableLayoutPanel();
            lblNom = new Label();
            txtNom = new TextBox();
            lblPrenom = new Label();
            txtPrenom = new TextBox();
            lblNumeroTelephone = new Label();
            txtNumeroTelephone = new TextBox();
            lblAdresseEmail = new Label();
            txtAdresseEmail = new TextBox();
            lblTypeContrat = new Label();
            cboTypeContrat = new ComboBox();
            lblDureeHebdomadaire = new Label();
            nudDureeHebdomadaire = new NumericUpDown();
            lblModePlanning = new Label();
            cboModePlanning = new ComboBox();
            chkWeekEndFixe = new CheckBox();
            chkActif = new CheckBox();
            flpBoutons = new FlowLayoutPanel();
            btnValider = new Button();
            btnAnnuler = new Button();
            pnlMain = new Panel();
            tlpSaisie.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudDureeHebdomadaire).BeginInit();
            flpBoutons.SuspendLayout();
            pnlMain.SuspendLayout();
            SuspendLayout();

            tlpSaisie.ColumnCount = 2;
            tlpSaisie.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tlpSaisie.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpSaisie.Controls.Add(lblNom, 0, 0);
            tlpSaisie.Controls.Add(txtNom, 1, 0);
            tlpSaisie.Controls.Add(lblPrenom, 0, 1);
            tlpSaisie.Controls.Add(txtPrenom, 1, 1);
            tlpSaisie.Controls.Add(lblNumeroTelephone, 0, 2);
            tlpSaisie.Controls.Add(txtNumeroTelephone, 1, 2);
            tlpSaisie.Controls.Add(lblAdresseEmail, 0, 3);
            tlpSaisie.Controls.Add(txtAdresseEmail, 1, 3);
            tlpSaisie.Controls.Add(lblTypeContrat, 0, 4);
            tlpSaisie.Controls.Add(cboTypeContrat, 1, 4);
            tlpSaisie.Controls.Add(lblDureeHebdomadaire, 0, 5);
            tlpSaisie.Controls.Add(nudDureeHebdomadaire, 1, 5);
            tlpSaisie.Controls.Add(lblModePlanning, 0, 6);
            tlpSaisie.Controls.Add(cboModePlanning, 1, 6);
            tlpSaisie.Controls.Add(chkWeekEndFixe, 1, 7);
            tlpSaisie.Controls.Add(chkActif, 1, 8);
            tlpSaisie.Controls.Add(flpBoutons, 0, 9);
            tlpSaisie.Dock = DockStyle.Fill;
            tlpSaisie.Location = new Point(0, 0);
            tlpSaisie.Name = "tlpSaisie";
            tlpSaisie.Padding = new Padding(18);
            tlpSaisie.RowCount = 10;
            tlpSaisie.RowStyles.Add(new RowStyle(SizeType.Absolute, 44F));
            tlpSaisie.RowStyles.Add(new RowStyle(SizeType.Absolute, 44F));
            tlpSaisie.RowStyles.Add(new RowStyle(SizeType.Absolute, 44F));
            tlpSaisie.RowStyles.Add(new RowStyle(SizeType.Absolute, 44F));
            tlpSaisie.RowStyles.Add(new RowStyle(SizeType.Absolute, 44F));
            tlpSaisie.RowStyles.Add(new RowStyle(SizeType.Absolute, 44F));
            tlpSaisie.RowStyles.Add(new RowStyle(SizeType.Absolute, 44F));
            tlpSaisie.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tlpSaisie.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tlpSaisie.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpSaisie.Size = new Size(556, 516);
            tlpSaisie.TabIndex = 0;

            lblNom.Dock = DockStyle.Fill;
            lblNom.Location = new Point(21, 18);
            lblNom.Name = "lblNom";
            lblNom.Size = new Size(174, 44);
            lblNom.TabIndex = 0;
            lblNom.Text = "Nom :";
            lblNom.TextAlign = ContentAlignment.MiddleLeft;

            txtNom.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtNom.CharacterCasing = CharacterCasing.Upper;
            txtNom.Location = new Point(201, 28);
            txtNom.MaxLength = 80;
            txtNom.Name = "txtNom";
            txtNom.Size = new Size(334, 23);
            txtNom.TabIndex = 1;

            lblPrenom.Dock = DockStyle.Fill;
            lblPrenom.Location = new Point(21, 62);
            lblPrenom.Name = "lblPrenom";
            lblPrenom.Size = new Size(174, 44);
            lblPrenom.TabIndex = 2;
            lblPrenom.Text = "Prénom :";
            lblPrenom.TextAlign = ContentAlignment.MiddleLeft;

            txtPrenom.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtPrenom.Location = new Point(201, 72);
            txtPrenom.MaxLength = 80;
            txtPrenom.Name = "txtPrenom";
            txtPrenom.Size = new Size(334, 23);
            txtPrenom.TabIndex = 3;

            lblNumeroTelephone.Dock = DockStyle.Fill;
            lblNumeroTelephone.Location = new Point(21, 106);
            lblNumeroTelephone.Name = "lblNumeroTelephone";
            lblNumeroTelephone.Size = new Size(174, 44);
            lblNumeroTelephone.TabIndex = 4;
            lblNumeroTelephone.Text = "Téléphone :";
            lblNumeroTelephone.TextAlign = ContentAlignment.MiddleLeft;

            txtNumeroTelephone.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtNumeroTelephone.Location = new Point(201, 116);
            txtNumeroTelephone.MaxLength = 30;
            txtNumeroTelephone.Name = "txtNumeroTelephone";
            txtNumeroTelephone.Size = new Size(334, 23);
            txtNumeroTelephone.TabIndex = 5;

            lblAdresseEmail.Dock = DockStyle.Fill;
            lblAdresseEmail.Location = new Point(21, 150);
            lblAdresseEmail.Name = "lblAdresseEmail";
            lblAdresseEmail.Size = new Size(174, 44);
            lblAdresseEmail.TabIndex = 6;
            lblAdresseEmail.Text = "Adresse mail :";
            lblAdresseEmail.TextAlign = ContentAlignment.MiddleLeft;

            txtAdresseEmail.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtAdresseEmail.Location = new Point(201, 160);
            txtAdresseEmail.MaxLength = 254;
            txtAdresseEmail.Name = "txtAdresseEmail";
            txtAdresseEmail.Size = new Size(334, 23);
            txtAdresseEmail.TabIndex = 7;

            lblTypeContrat.Dock = DockStyle.Fill;
            lblTypeContrat.Location = new Point(21, 194);
            lblTypeContrat.Name = "lblTypeContrat";
            lblTypeContrat.Size = new Size(174, 44);
            lblTypeContrat.TabIndex = 4;
            lblTypeContrat.Text = "Type de contrat :";
            lblTypeContrat.TextAlign = ContentAlignment.MiddleLeft;

            cboTypeContrat.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            cboTypeContrat.DropDownStyle = ComboBoxStyle.DropDownList;
            cboTypeContrat.Location = new Point(201, 204);
            cboTypeContrat.Name = "cboTypeContrat";
            cboTypeContrat.Size = new Size(334, 23);
            cboTypeContrat.TabIndex = 5;

            lblDureeHebdomadaire.Dock = DockStyle.Fill;
            lblDureeHebdomadaire.Location = new Point(21, 238);
            lblDureeHebdomadaire.Name = "lblDureeHebdomadaire";
            lblDureeHebdomadaire.Size = new Size(174, 44);
            lblDureeHebdomadaire.TabIndex = 6;
            lblDureeHebdomadaire.Text = "Durée hebdomadaire :";
            lblDureeHebdomadaire.TextAlign = ContentAlignment.MiddleLeft;

            nudDureeHebdomadaire.Anchor = AnchorStyles.Left;
            nudDureeHebdomadaire.DecimalPlaces = 2;
            nudDureeHebdomadaire.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            nudDureeHebdomadaire.Location = new Point(201, 248);
            nudDureeHebdomadaire.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            nudDureeHebdomadaire.Name = "nudDureeHebdomadaire";
            nudDureeHebdomadaire.Size = new Size(110, 23);
            nudDureeHebdomadaire.TabIndex = 7;

            lblModePlanning.Dock = DockStyle.Fill;
            lblModePlanning.Location = new Point(21, 282);
            lblModePlanning.Name = "lblModePlanning";
            lblModePlanning.Size = new Size(174, 44);
            lblModePlanning.TabIndex = 8;
            lblModePlanning.Text = "Mode de planning :";
            lblModePlanning.TextAlign = ContentAlignment.MiddleLeft;

            cboModePlanning.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            cboModePlanning.DropDownStyle = ComboBoxStyle.DropDownList;
            cboModePlanning.Location = new Point(201, 292);
            cboModePlanning.Name = "cboModePlanning";
            cboModePlanning.Size = new Size(334, 23);
            cboModePlanning.TabIndex = 9;

            chkWeekEndFixe.Anchor = AnchorStyles.Left;
            chkWeekEndFixe.AutoSize = true;
            chkWeekEndFixe.Location = new Point(201, 336);
            chkWeekEndFixe.Name = "chkWeekEndFixe";
            chkWeekEndFixe.Size = new Size(177, 19);
            chkWeekEndFixe.TabIndex = 10;
            chkWeekEndFixe.Text = "Affectation fixe au week-end";

            chkActif.Anchor = AnchorStyles.Left;
            chkActif.AutoSize = true;
            chkActif.Location = new Point(201, 376);
            chkActif.Name = "chkActif";
            chkActif.Size = new Size(104, 19);
            chkActif.TabIndex = 11;
            chkActif.Text = "Personnel actif";

            tlpSaisie.SetColumnSpan(flpBoutons, 2);
            flpBoutons.Controls.Add(btnValider);
            flpBoutons.Controls.Add(btnAnnuler);
            flpBoutons.Dock = DockStyle.Fill;
            flpBoutons.FlowDirection = FlowDirection.RightToLeft;
            flpBoutons.Location = new Point(21, 409);
            flpBoutons.Name = "flpBoutons";
            flpBoutons.Padding = new Padding(0, 12, 0, 0);
            flpBoutons.Size = new Size(514, 86);
            flpBoutons.TabIndex = 12;

            btnValider.AutoSize = true;
            btnValider.Location = new Point(436, 15);
            btnValider.Name = "btnValider";
            btnValider.Size = new Size(75, 25);
            btnValider.TabIndex = 0;
            btnValider.Text = "Valider";
            btnValider.UseVisualStyleBackColor = true;
            btnValider.Click += btnValider_Click;

            btnAnnuler.AutoSize = true;
            btnAnnuler.DialogResult = DialogResult.Cancel;
            btnAnnuler.Location = new Point(355, 15);
            btnAnnuler.Name = "btnAnnuler";
            btnAnnuler.Size = new Size(75, 25);
            btnAnnuler.TabIndex = 1;
            btnAnnuler.Text = "Annuler";
            btnAnnuler.UseVisualStyleBackColor = true;

            pnlMain.Controls.Add(tlpSaisie);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(2, 2);
            pnlMain.Margin = new Padding(0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(556, 516);
            pnlMain.TabIndex = 1;

            AcceptButton = btnValider;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnAnnuler;
            ClientSize = new Size(560, 520);
            Controls.Add(pnlMain);
            Font = new Font("Segoe UI", 9F);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PersonnelForm";
            Padding = new Padding(2);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Ajouter un membre du personnel";

            tlpSaisie.ResumeLayout(false);
            tlpSaisie.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudDureeHebdomadaire).EndInit();
            flpBoutons.ResumeLayout(false);
            flpBoutons.PerformLayout();
            pnlMain.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
