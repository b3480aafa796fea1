namespace GestionPlanningPersonnel.Tests;

public sealed class ConfigurationTests : EssaiFenetre
{
    /// <summary>
    /// Types in a row of the slots' grid: what the cell's edit leaves in the row's Jour, Service,
    /// Debut or Fin. The edit in progress is left first, so that Valider's EndEdit does not write
    /// the editing box's older text back (Mono's grid keeps it).
    /// </summary>
    private static void Ecrire(Form formulaire, int ligne, string propriete, object valeur)
    {
        Reflexion.Champ<DataGridView>(formulaire, "dgvHoraires").CancelEdit();
        var horaire = Reflexion.Champ<System.Collections.IList>(formulaire, "_horaires")[ligne]!;
        horaire.GetType().GetProperty(propriete)!.SetValue(horaire, valeur);
    }

    [Fact]
    public void Les_horaires_des_services_s_ajoutent_se_modifient_et_se_suppriment()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            Reflexion.Champ<DateTimePicker>(fenetre, "dtpMois").Value = new DateTime(2026, 2, 1);
            pilote.Puis(f => Fenetres.SaisirPersonnel(f, "Dupont"));
            Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
            var jeanne = Fenetres.Personnels(fenetre)[0];
            // Sunday's opening (first rows of both grids) will be deleted.
            Fenetres.Affecter(fenetre, "dgvPlanning", 0, jeanne.Id);
            Fenetres.Affecter(fenetre, "dgvRotation", 18, jeanne.Id);
            Assert.Equal("Ouverture", Fenetres.LignesRotation(fenetre)[18].Service);

            pilote.Puis(f =>
            {
                var grille = Reflexion.Champ<DataGridView>(f, "dgvHoraires");
                Assert.Equal(20, grille.Rows.Count);
                pilote.Puis(DialogResult.OK).Puis(DialogResult.OK).Puis(DialogResult.OK).Puis(DialogResult.Yes);

                // Monday's opening moves to 06:00; a new slot is added, first with errors.
                Ecrire(f, 0, "Debut", "06:00");
                Reflexion.Champ<Button>(f, "btnAjouter").PerformClick();
                var nouvelle = grille.Rows.Count - 1;
                Ecrire(f, nouvelle, "Service", " ");
                Reflexion.Champ<Button>(f, "btnValider").PerformClick();
                Ecrire(f, nouvelle, "Service", "Nuit");
                Ecrire(f, nouvelle, "Debut", "25:00");
                Reflexion.Champ<Button>(f, "btnValider").PerformClick();
                Ecrire(f, nouvelle, "Debut", "22:00");
                Ecrire(f, nouvelle, "Fin", "21:00");
                Reflexion.Champ<Button>(f, "btnValider").PerformClick();
                Ecrire(f, nouvelle, "Jour", DayOfWeek.Tuesday);
                Ecrire(f, nouvelle, "Debut", "21:00");
                Ecrire(f, nouvelle, "Fin", "23:00");

                // Sunday's opening is row 18 of the grid sorted from Monday.
                grille.CurrentCell = grille.Rows[18].Cells[1];
                grille.CancelEdit();
                Reflexion.Champ<Button>(f, "btnSupprimer").PerformClick();
                grille.CancelEdit();
                Reflexion.Champ<Button>(f, "btnValider").PerformClick();
            });
            Fenetres.Menu(fenetre, "horairesDesServicesToolStripMenuItem");
            pilote.Verifier();
            Assert.Equal(new[]
            {
                "Le nom du service est obligatoire.",
                "L'heure de début doit être saisie sous la forme HH:mm.",
                "L'heure de fin doit être postérieure à l'heure de début."
            }, pilote.Messages.Take(3));

            var planning = Fenetres.LignesPlanning(fenetre);
            var rotation = Fenetres.LignesRotation(fenetre);
            Assert.Equal(20, rotation.Count);
            Assert.Equal(new TimeOnly(6, 0), rotation[0].Debut);
            Assert.Contains(rotation, l => l.Service == "Nuit" && l.JourSemaine == DayOfWeek.Tuesday && l.Duree == 2m);
            Assert.DoesNotContain(rotation, l => l.JourSemaine == DayOfWeek.Sunday && l.Service == "Ouverture");
            Assert.Equal("10h --> Fermeture", planning[0].Service);
            Assert.Equal(4 * 4 + 4 * 1, planning.Count(l => l.Date.DayOfWeek is DayOfWeek.Tuesday or DayOfWeek.Sunday));
            Assert.All(planning, l => Assert.Null(l.PersonnelId));
            Assert.All(rotation, l => Assert.Null(l.PersonnelId));
        });
    }
}
