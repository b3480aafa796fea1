/*
 * Checks rotation weeks: how many rows they hold, which week each planning date falls in, the
 * contract-hours limit on assignments and on schedule changes, and applying the weeks to the
 * month. The rotation list has 20 rows per week, laid out by day like the planning rows. Applying
 * needs a confirmation, and it fills the month's services from the week each date falls in.
 */
using GestionPlanningPersonnel.Core.Models;

namespace GestionPlanningPersonnel.Tests;

public sealed class RotationTests : EssaiFenetre
{
    [Fact]
    public void Les_semaines_types_respectent_le_contrat_et_s_appliquent_au_mois()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            Reflexion.Champ<DateTimePicker>(fenetre, "dtpMois").Value = new DateTime(2026, 2, 1);
            pilote.Puis(f => Fenetres.SaisirPersonnel(f, "Dupont"))
                .Puis(f => Fenetres.SaisirPersonnel(f, "Extra", contrat: TypeContrat.Extra, heures: 0));
            Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
            Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
            var jeanne = Fenetres.Personnels(fenetre).Single(p => p.Nom == "DUPONT");
            var extra = Fenetres.Personnels(fenetre).Single(p => p.Nom == "EXTRA");
            var rotation = Fenetres.LignesRotation(fenetre);
            var planning = Fenetres.LignesPlanning(fenetre);

            Reflexion.Champ<NumericUpDown>(fenetre, "nudNombreSemainesRotation").Value = 2;
            // Two weeks of 20 rows each: six days of three slots and a Sunday of two.
            Assert.Equal(40, rotation.Count);

            // A Wednesday is moved back to its Monday; 1 February, the Sunday before, falls in week 2.
            var reference = Reflexion.Champ<DateTimePicker>(fenetre, "dtpReferenceRotation");
            reference.Value = new DateTime(2026, 2, 4);
            Assert.Equal(new DateTime(2026, 2, 2), reference.Value);
            // Row 0 is Sunday 1 February, before week 1's Monday, so it counts in week 2.
            Assert.Equal(2, planning[0].SemaineRotation);
            Assert.Equal(1, planning[2].SemaineRotation);

            // Week 1, Monday to Friday openings: 5 x 7 h fill the 35 h contract; Saturday is refused.
            foreach (var ligne in new[] { 0, 3, 6, 9, 12 })
                Fenetres.Affecter(fenetre, "dgvRotation", ligne, jeanne.Id);
            pilote.Puis(DialogResult.OK);
            // Row 15, Saturday's opening, would bring Dupont to 42 h and is refused; the Extra's
            // slot at row 1 goes through, leaving one message in all.
            Fenetres.Affecter(fenetre, "dgvRotation", 15, jeanne.Id);
            Fenetres.Affecter(fenetre, "dgvRotation", 1, extra.Id);
            pilote.Verifier();
            Assert.Contains("Total demandé : 42 h\nDépassement : 7 h", pilote.Messages.Single());
            Assert.Null(rotation[15].PersonnelId);
            Assert.Equal(extra.Id, rotation[1].PersonnelId);

            // Longer hours on Monday would make 36 h and are refused; shorter ones are kept.
            var grille = Reflexion.Champ<DataGridView>(fenetre, "dgvRotation");
            void ChangerHoraire(string debut, string fin) => pilote.Puis(f =>
            {
                Reflexion.Champ<TextBox>(f, "txtDebut").Text = debut;
                Reflexion.Champ<TextBox>(f, "txtFin").Text = fin;
                Reflexion.Champ<Button>(f, "btnValider").PerformClick();
            });
            // 07:00 to 15:30 counts 8 h after the break, taking Monday from 7 h to 8 h and the
            // week to 36 h; 08:00 to 14:30 counts 6 h and is kept.
            ChangerHoraire("07:00", "15:30");
            pilote.Puis(DialogResult.OK);
            Reflexion.Appeler(grille, "OnCellDoubleClick", new DataGridViewCellEventArgs(2, 0));
            ChangerHoraire("08:00", "14:30");
            Reflexion.Appeler(grille, "OnCellDoubleClick", new DataGridViewCellEventArgs(2, 0));
            pilote.Verifier();
            Assert.StartsWith("Modification impossible.", pilote.Messages.Last());
            Assert.True(rotation[0].HoraireExceptionnel);
            Assert.Equal(6m, rotation[0].Duree);

            // No on the first confirmation leaves every service empty; Yes on the second applies
            // the weeks.
            pilote.Puis(DialogResult.No).Puis(DialogResult.Yes);
            Fenetres.Cliquer(fenetre, "btnAppliquerRotation");
            Assert.All(planning, l => Assert.Null(l.PersonnelId));
            Fenetres.Cliquer(fenetre, "btnAppliquerRotation");
            pilote.Verifier();
            Assert.StartsWith("Appliquer la rotation aux services de février 2026 ?", pilote.Messages.Last());
            // Row 2, Monday 2 February's opening, takes Dupont with the shortened Monday hours;
            // row 3 takes the Extra's slot.
            Assert.Equal((jeanne.Id, new TimeOnly(8, 0), 6m), (planning[2].PersonnelId, planning[2].Debut, planning[2].Duree));
            Assert.Equal(extra.Id, planning[3].PersonnelId);
            // Monday 9 February is in week 2, which has nobody; weeks 1 are 2 and 16 February.
            Assert.Null(planning[22].PersonnelId);
            // The two week-1 runs give five services each.
            Assert.Equal(10, planning.Count(l => l.PersonnelId == jeanne.Id));

            // Back to one week: week 2 and its entries go.
            Reflexion.Champ<NumericUpDown>(fenetre, "nudNombreSemainesRotation").Value = 1;
            // Only week 1's 20 rows remain.
            Assert.Equal(20, rotation.Count);
            Assert.All(planning, l => Assert.Equal(1, l.SemaineRotation));
        });
    }
}
