/*
 * Tests that an absence frees the planning services it overlaps, both in the month shown and in
 * another month, and that the absence is still there after a later staff save. Each form or
 * message box is answered by the next step queued on the pilote: a lambda fills a form, and a
 * DialogResult answers a message. pilote.Messages keeps the texts shown, in order. Saisir is the
 * only way a form gets filled here.
 */
using GestionPlanningPersonnel.Core.Models;

namespace GestionPlanningPersonnel.Tests;

public sealed class AbsencesTests : EssaiFenetre
{
    /// <summary>
    /// Sets the five fields by control name and submits with btnValider. Every entry carries the
    /// comment "Certificat reçu", which the reopened window checks at the end of the first test.
    /// </summary>
    private static void Saisir(Form formulaire, Personnel personnel, TypeAbsence type, DateTime debut, DateTime fin)
    {
        Reflexion.Champ<ComboBox>(formulaire, "cboPersonnel").SelectedItem = personnel;
        Reflexion.Champ<ComboBox>(formulaire, "cboTypeAbsence").SelectedItem = type;
        Reflexion.Champ<DateTimePicker>(formulaire, "dtpDateDebut").Value = debut;
        Reflexion.Champ<DateTimePicker>(formulaire, "dtpDateFin").Value = fin;
        Reflexion.Champ<TextBox>(formulaire, "txtCommentaire").Text = "Certificat reçu";
        Reflexion.Champ<Button>(formulaire, "btnValider").PerformClick();
    }

    [Fact]
    public void Les_absences_s_ajoutent_se_modifient_se_suppriment_et_liberent_les_services()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            Reflexion.Champ<DateTimePicker>(fenetre, "dtpMois").Value = new DateTime(2026, 2, 1);
            pilote.Puis(f => Fenetres.SaisirPersonnel(f, "Dupont"));
            Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
            var jeanne = Fenetres.Personnels(fenetre)[0];
            // Services on 3 February (rows 5 and 6) and on 9 February (row 22).
            foreach (var ligne in new[] { 5, 6, 22 })
                Fenetres.Affecter(fenetre, "dgvPlanning", ligne, jeanne.Id);

            // This handler runs in the absence management window that btnAjouterAbsence opens. It
            // queues the steps for the inner forms before pressing any of its buttons.
            pilote.Puis(gestion =>
            {
                var grille = Reflexion.Champ<DataGridView>(gestion, "dgvAbsences");
                // The answers come in the order the windows open: the refused end date's message
                // opens inside the first absence form.
                pilote.Puis(f =>
                    {
                        // An end date of 4 February before a start of 5 February is refused, and
                        // the queued OK answers that message. The same form stays open, so the
                        // second call fills it again with the valid range of 2 to 4 February.
                        Saisir(f, jeanne, TypeAbsence.Conge, new DateTime(2026, 2, 5), new DateTime(2026, 2, 4));
                        Saisir(f, jeanne, TypeAbsence.Conge, new DateTime(2026, 2, 2), new DateTime(2026, 2, 4));
                    })
                    .Puis(DialogResult.OK)
                    .Puis(f => Saisir(f, jeanne, TypeAbsence.Formation, new DateTime(2026, 2, 20), new DateTime(2026, 2, 20)))
                    .Puis(f => Saisir(f, jeanne, TypeAbsence.Maladie, new DateTime(2026, 2, 2), new DateTime(2026, 2, 4)))
                    .Puis(DialogResult.Yes);
                Reflexion.Champ<Button>(gestion, "btnAjouter").PerformClick();
                Reflexion.Champ<Button>(gestion, "btnAjouter").PerformClick();
                Assert.Equal(2, grille.Rows.Count);

                // Row 0 holds the leave, and the queued Maladie entry changes its type column. Row
                // 1, the training day, is then deleted once the confirmation is answered Yes.
                grille.CurrentCell = grille.Rows[0].Cells[0];
                Reflexion.Champ<Button>(gestion, "btnModifier").PerformClick();
                Assert.Equal("Maladie", grille.Rows[0].Cells[1].Value);
                grille.CurrentCell = grille.Rows[1].Cells[0];
                Reflexion.Champ<Button>(gestion, "btnSupprimer").PerformClick();
                Assert.Equal(1, grille.Rows.Count);
                Reflexion.Champ<Button>(gestion, "btnValider").PerformClick();
            });
            Fenetres.Cliquer(fenetre, "btnAjouterAbsence");
            pilote.Verifier();
            Assert.Equal("La date de fin doit être postérieure ou égale à la date de début.", pilote.Messages[0]);
            Assert.StartsWith("Supprimer l'absence de Jeanne DUPONT ?\n\nFormation du 20/02/2026", pilote.Messages[1]);

            // The absence that is kept covers 2 to 4 February, so the two services of the 3rd lose
            // their staff. The service of the 9th stays assigned.
            var planning = Fenetres.LignesPlanning(fenetre);
            Assert.Null(planning[5].PersonnelId);
            Assert.Null(planning[6].PersonnelId);
            Assert.Equal(jeanne.Id, planning[22].PersonnelId);

            // Saving the staff afterwards keeps the absences.
            pilote.Puis(f => Fenetres.SaisirPersonnel(f, "Martin"));
            Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
            pilote.Verifier();
        });

        // A second window, opened after the first is finished, must list only the sick leave as
        // last modified: its type, both dates as DateOnly, and the comment set by Saisir.
        AvecFenetre((fenetre, _) =>
        {
            var absence = Assert.Single(Reflexion.Champ<System.ComponentModel.BindingList<AbsencePersonnel>>(fenetre, "_absences"));
            Assert.Equal((TypeAbsence.Maladie, new DateOnly(2026, 2, 2), new DateOnly(2026, 2, 4), "Certificat reçu"),
                (absence.Type, absence.DateDebut, absence.DateFin, absence.Commentaire));
        });
    }

    [Fact]
    public void Une_absence_ajoutee_libere_aussi_les_services_des_autres_mois()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            var mois = Reflexion.Champ<DateTimePicker>(fenetre, "dtpMois");
            mois.Value = new DateTime(2026, 2, 1);
            pilote.Puis(f => Fenetres.SaisirPersonnel(f, "Dupont"));
            Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
            var jeanne = Fenetres.Personnels(fenetre)[0];
            Fenetres.Affecter(fenetre, "dgvPlanning", 5, jeanne.Id);
            // Row 5 is assigned while February is shown, then the view moves to March, so the
            // absence must free a service that is not displayed.
            mois.Value = new DateTime(2026, 3, 1);

            // The absence is entered while March is shown; no control reaches AjouterAbsence today.
            pilote.Puis(f => Saisir(f, jeanne, TypeAbsence.Conge, new DateTime(2026, 2, 2), new DateTime(2026, 2, 4)))
                .Puis(DialogResult.OK);
            // The method is called through reflection. Its form takes the queued leave, and the OK
            // answers the message reporting the freed assignment.
            Reflexion.Appeler(fenetre, "AjouterAbsence");
            pilote.Verifier();
            Assert.StartsWith("Jeanne DUPONT était affecté", pilote.Messages[0]);

            mois.Value = new DateTime(2026, 2, 1);
            Assert.Null(Fenetres.LignesPlanning(fenetre)[5].PersonnelId);
        });
    }
}
