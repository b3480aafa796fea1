/*
 * Checks the planning tab: moving between months, the hours summary in the status bar, refusing an
 * absent person, and a one-off schedule on a single service. Rows of the bound planning list line
 * up with grid rows. Each day is a run of consecutive rows, three on weekdays and two on Sundays
 * in the months used here. The hours of a slot are counted after the break is taken off, as the
 * asserted durations show.
 */
using GestionPlanningPersonnel.Core.Models;
using GestionPlanningPersonnel.UI;

namespace GestionPlanningPersonnel.Tests;

public sealed class PlanningTests : EssaiFenetre
{
    private static string Synthese(MainForm fenetre)
        => Reflexion.Champ<ToolStripStatusLabel>(fenetre, "lblSynthesePlanning").Text;

    /// <summary>
    /// The form stores names in upper case, so the new person is found by the upper-cased name.
    /// </summary>
    private static Personnel AjouterPersonnel(MainForm fenetre, Pilote pilote, string nom)
    {
        pilote.Puis(f => Fenetres.SaisirPersonnel(f, nom));
        Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
        return Fenetres.Personnels(fenetre).Single(p => p.Nom == nom.ToUpperInvariant());
    }

    [Fact]
    public void Le_mois_se_parcourt_compte_les_heures_et_refuse_un_salarie_absent()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            Reflexion.Champ<DateTimePicker>(fenetre, "dtpMois").Value = new DateTime(2026, 3, 10);
            // Starting from 10 March, Précédent lands on February.
            Fenetres.Cliquer(fenetre, "btnMoisPrecedent");

            // February 2026: 24 days of three slots (7 + 11.5 + 8.5 h counted, the 6 h or longer
            // ones less their break) and four Sundays of two (6.5 + 5 h).
            Assert.Equal("février 2026", Reflexion.Champ<Label>(fenetre, "lblMois").Text);
            // Worked totals: 80 rows = 24 x 3 + 4 x 2, and 694 h = 24 x 27 + 4 x 11.5 = 648 + 46.
            Assert.Equal(80, Fenetres.LignesPlanning(fenetre).Count);
            Assert.Equal("Dimanche", Fenetres.LignesPlanning(fenetre)[0].Jour);
            Assert.Equal(7m, Fenetres.LignesPlanning(fenetre)[2].Duree);
            Assert.Equal("694 h à couvrir - 80 service(s) non affecté(s)", Synthese(fenetre));

            var jeanne = AjouterPersonnel(fenetre, pilote, "Dupont");
            // Row 2 is Monday 2 February's opening; assigning it lowers the unassigned count by
            // one, while the hours to cover stay the same.
            Fenetres.Affecter(fenetre, "dgvPlanning", 2, jeanne.Id);
            Assert.Equal("694 h à couvrir - 79 service(s) non affecté(s)", Synthese(fenetre));

            // Absent on 3 February: the assignment is refused and the row stays free.
            Reflexion.Champ<System.ComponentModel.BindingList<AbsencePersonnel>>(fenetre, "_absences").Add(new AbsencePersonnel
            {
                PersonnelId = jeanne.Id,
                Type = TypeAbsence.Maladie,
                DateDebut = new DateOnly(2026, 2, 3),
                DateFin = new DateOnly(2026, 2, 3)
            });
            pilote.Puis(DialogResult.OK);
            // Row 5 is 3 February's first service; its refusal message is answered OK and the cell
            // stays empty.
            Fenetres.Affecter(fenetre, "dgvPlanning", 5, jeanne.Id);
            pilote.Verifier();
            Assert.Contains("Jeanne DUPONT est absent le 03/02/2026.\n\nType : Maladie", pilote.Messages.Last());
            Assert.Null(Fenetres.LignesPlanning(fenetre)[5].PersonnelId);
            Assert.Equal("694 h à couvrir - 79 service(s) non affecté(s)", Synthese(fenetre));

            Fenetres.Cliquer(fenetre, "btnMoisSuivant");
            Assert.Equal("mars 2026", Reflexion.Champ<Label>(fenetre, "lblMois").Text);
            // March 2026 has 26 days of three services and five Sundays of two: 78 + 10 = 88 rows.
            Assert.Equal(88, Fenetres.LignesPlanning(fenetre).Count);
        });
    }

    [Fact]
    public void Un_horaire_ponctuel_change_une_seule_date_et_l_horaire_standard_le_retire()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            var grille = Reflexion.Champ<DataGridView>(fenetre, "dgvPlanning");
            var lignes = Fenetres.LignesPlanning(fenetre);
            var ouverture = lignes[0];
            // Column 3 holds the service name, as the formatted value checked below shows.
            void DoubleCliquer() => Reflexion.Appeler(grille, "OnCellDoubleClick", new DataGridViewCellEventArgs(3, 0));
            void Saisir(Form f, string debut, string fin, bool standard = false)
            {
                Reflexion.Champ<TextBox>(f, "txtDebut").Text = debut;
                Reflexion.Champ<TextBox>(f, "txtFin").Text = fin;
                Reflexion.Champ<CheckBox>(f, "chkHoraireStandard").Checked = standard;
                Reflexion.Champ<Button>(f, "btnValider").PerformClick();
            }

            // One dialog takes three entries: the first two are each refused with a message box
            // answered OK, and the third is kept.
            pilote.Puis(f =>
            {
                pilote.Puis(DialogResult.OK).Puis(DialogResult.OK);
                Saisir(f, "25:00", "12:00");
                Saisir(f, "12:00", "08:00");
                Saisir(f, "08:00", "14:00");
            });
            DoubleCliquer();
            pilote.Verifier();
            Assert.Equal(new[]
            {
                "L'heure de début doit être saisie sous la forme HH:mm.",
                "L'heure de fin doit être postérieure à l'heure de début."
            }, pilote.Messages);
            Assert.True(lignes[0].HoraireExceptionnel);
            // 08:00 to 14:00 is 6 h, counted as 5.5 h once the break is taken off.
            Assert.Equal((new TimeOnly(8, 0), new TimeOnly(14, 0), 5.5m), (lignes[0].Debut, lignes[0].Fin, lignes[0].Duree));
            Assert.Equal("* " + ouverture.Service, grille.Rows[0].Cells[3].FormattedValue);
            // The same slot on another date keeps its standard start.
            Assert.Equal(ouverture.Debut, lignes.First(l => l.Date != ouverture.Date && l.CreneauId == ouverture.CreneauId).Debut);

            // Empty times with the standard box checked bring back the slot's own hours.
            pilote.Puis(f => Saisir(f, "", "", standard: true));
            DoubleCliquer();
            pilote.Verifier();
            Assert.False(lignes[0].HoraireExceptionnel);
            Assert.Equal((ouverture.Debut, ouverture.Fin), (lignes[0].Debut, lignes[0].Fin));
        });
    }
}
