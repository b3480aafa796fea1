/*
 * Drives the main window's file menu through the dialog driver and checks what ends up in the
 * planning database files. The first test goes through Nouveau, Enregistrer, Enregistrer sous,
 * Ouvrir and Quitter after unsaved changes. Before each menu click it queues the answers in the
 * order the dialogs will appear, then reads the window title and the bound lists to see what was
 * kept. The second test builds a file with the service's writer and adds a Personnel table by
 * hand. It then checks that opening takes the staff from that table, and that saving drops the
 * table but keeps the assignments.
 */
using GestionPlanningPersonnel.Core.Models;
using GestionPlanningPersonnel.Core.Services;
using GestionPlanningPersonnel.UI;
using Microsoft.Data.Sqlite;

namespace GestionPlanningPersonnel.Tests;

public sealed class FichiersTests : EssaiFenetre
{
    /// <summary>
    /// Text of the save question, counted among the message boxes the driver read.
    /// </summary>
    private const string Question = "Le planning a été modifié. Voulez-vous l'enregistrer ?";

    private static bool TableExiste(string fichier, string table)
    {
        using var connexion = new SqliteConnection($"Data Source={fichier}");
        connexion.Open();
        using var commande = connexion.CreateCommand();
        commande.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = $table;";
        commande.Parameters.AddWithValue("$table", table);
        // The query counts the sqlite_master rows of type table with that name, so 1 means the
        // table exists and 0 means it does not.
        return Convert.ToInt32(commande.ExecuteScalar()) == 1;
    }

    [Fact]
    public void Nouveau_ouvrir_enregistrer_et_quitter_demandent_d_enregistrer_les_modifications()
    {
        var fichier = Path.Combine(Dossier, "fevrier.planning.db");
        var autre = Path.Combine(Dossier, "nouveau.planning.db");
        AvecFenetre((fenetre, pilote) =>
        {
            // February 2026 opens on a Sunday, so planning row 2 is Monday 2 February's first
            // service, coming after the two Sunday rows.
            Reflexion.Champ<DateTimePicker>(fenetre, "dtpMois").Value = new DateTime(2026, 2, 1);
            pilote.Puis(f => Fenetres.SaisirPersonnel(f, "Dupont"));
            Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
            var jeanne = Fenetres.Personnels(fenetre)[0];
            var planning = Fenetres.LignesPlanning(fenetre);
            Fenetres.Affecter(fenetre, "dgvPlanning", 2, jeanne.Id);
            pilote.Puis(f =>
            {
                Reflexion.Champ<TextBox>(f, "txtDebut").Text = "08:00";
                Reflexion.Champ<Button>(f, "btnValider").PerformClick();
            });
            // Double-clicking column 2 of the first rotation row opens the schedule dialog
            // answered just above, which gives that slot an 08:00 start; reopening the file later
            // is expected to bring it back.
            Reflexion.Appeler(Reflexion.Champ<DataGridView>(fenetre, "dgvRotation"), "OnCellDoubleClick", new DataGridViewCellEventArgs(2, 0));
            // The trailing asterisk in the title marks unsaved changes.
            Assert.EndsWith("Nouveau planning *", fenetre.Text);

            // The first save asks where; the next one writes to the same file.
            pilote.Puis(f => Pilote.Fichier(f, fichier));
            Fenetres.Menu(fenetre, "enregistrerToolStripMenuItem");
            Assert.Equal("Gestion du planning du personnel - fevrier.planning.db", fenetre.Text);
            Fenetres.Affecter(fenetre, "dgvPlanning", 5, jeanne.Id);
            // No answer is queued for this save, so any dialog it opened would be reported by
            // Verifier.
            Fenetres.Menu(fenetre, "enregistrerToolStripMenuItem");
            pilote.Verifier();

            // Nouveau after a change: Cancel keeps everything, No starts afresh with the staff kept.
            Fenetres.Affecter(fenetre, "dgvPlanning", 8, jeanne.Id);
            // Answers go to dialogs in the order they appear: Cancel answers the first Nouveau's
            // question, No answers the second's.
            pilote.Puis(DialogResult.Cancel).Puis(DialogResult.No);
            Fenetres.Menu(fenetre, "nouveauToolStripMenuItem");
            Assert.Equal(jeanne.Id, planning[8].PersonnelId);
            Fenetres.Menu(fenetre, "nouveauToolStripMenuItem");
            Assert.All(planning, l => Assert.Null(l.PersonnelId));
            Assert.All(Fenetres.LignesRotation(fenetre), l => Assert.False(l.HoraireExceptionnel));
            Assert.Equal("Gestion du planning du personnel - Nouveau planning", fenetre.Text);
            Assert.Single(Fenetres.Personnels(fenetre));

            // The new planning saves on its own, without what belonged to the previous one.
            pilote.Puis(f => Pilote.Fichier(f, autre));
            Fenetres.Menu(fenetre, "enregistrerSousToolStripMenuItem");
            pilote.Verifier();

            Fenetres.Affecter(fenetre, "dgvPlanning", 11, jeanne.Id);
            // No declines saving the change on row 11, then the open dialog picks the first file.
            pilote.Puis(DialogResult.No).Puis(f => Pilote.Fichier(f, fichier));
            Fenetres.Menu(fenetre, "ouvrirToolStripMenuItem");
            pilote.Verifier();
            // Only rows 2 and 5 were written to that file; rows 8 and 11 were discarded by No
            // answers, so they come back empty.
            Assert.Equal(new[] { 2, 5 }, Enumerable.Range(0, planning.Count).Where(i => planning[i].PersonnelId == jeanne.Id));
            Assert.Equal(new TimeOnly(8, 0), Fenetres.LignesRotation(fenetre)[0].Debut);
            // Three questions: the two Nouveau clicks and Ouvrir, while the saves themselves asked
            // nothing.
            Assert.Equal(3, pilote.Messages.Count(m => m == Question));

            // Closing, by Quitter or otherwise, asks too: Cancel keeps the window open.
            Fenetres.Affecter(fenetre, "dgvPlanning", 11, jeanne.Id);
            pilote.Puis(DialogResult.Cancel).Puis(DialogResult.No);
            // Cancel on Quitter's question leaves the window shown; Close then asks again, and No
            // lets it close.
            Fenetres.Menu(fenetre, "quitterToolStripMenuItem");
            Assert.True(fenetre.Visible);
            fenetre.Close();
            pilote.Verifier();
            Assert.False(fenetre.Visible);
        });
    }

    [Fact]
    public void Un_ancien_fichier_donne_son_personnel_puis_est_migre_a_l_enregistrement()
    {
        // An older planning file: the current tables plus the Personnel table the staff used to
        // live in.
        var fichier = Path.Combine(Dossier, "ancien.planning.db");
        var configuration = ConfigurationPlanning.CreerConfigurationSyrera();
        var ouverture = configuration.Creneaux[0];
        var id = Guid.NewGuid();
        // The file holds one assignment, 2 February on the first slot, naming an id that only the
        // hand-made Personnel table describes.
        PlanningDatabaseService.Enregistrer(fichier, configuration,
            new Dictionary<(DateOnly, Guid), Guid?> { [(new DateOnly(2026, 2, 2), ouverture.Id)] = id },
            new Dictionary<(DateOnly, Guid), ExceptionHoraire>(),
            new Dictionary<(int, Guid), ExceptionHoraire>(),
            new Dictionary<(int, Guid), Guid?>());
        using (var connexion = new SqliteConnection($"Data Source={fichier}"))
        {
            connexion.Open();
            using var commande = connexion.CreateCommand();
            commande.CommandText = """
                CREATE TABLE Personnel (
                  Id TEXT NOT NULL PRIMARY KEY, Nom TEXT NOT NULL, Prenom TEXT NOT NULL,
                  TypeContrat INTEGER NOT NULL, DureeHebdomadaire TEXT NOT NULL, ModePlanning INTEGER NOT NULL,
                  AffectationWeekEndFixe INTEGER NOT NULL, Actif INTEGER NOT NULL);
                INSERT INTO Personnel VALUES ($id, 'ANCIEN', 'Louis', 2, '24.5', 1, 1, 1);
                """;
            commande.Parameters.AddWithValue("$id", id.ToString("D"));
            commande.ExecuteNonQuery();
        }
        // Closes the pooled connections so none keeps the file open while the window reads and
        // rewrites it.
        SqliteConnection.ClearAllPools();

        AvecFenetre((fenetre, pilote) =>
        {
            Reflexion.Champ<DateTimePicker>(fenetre, "dtpMois").Value = new DateTime(2026, 2, 1);
            pilote.Puis(f => Pilote.Fichier(f, fichier));
            Fenetres.Menu(fenetre, "ouvrirToolStripMenuItem");
            var louis = Assert.Single(Fenetres.Personnels(fenetre));
            Assert.Equal(("ANCIEN", 24.5m, ModePlanning.Fixe), (louis.Nom, louis.DureeHebdomadaire, louis.ModePlanning));
            // Row 2 is 2 February's first slot, the one the file assigned.
            Assert.Equal(id, Fenetres.LignesPlanning(fenetre)[2].PersonnelId);
            Assert.True(TableExiste(fichier, "Personnel"));

            Fenetres.Menu(fenetre, "enregistrerToolStripMenuItem");
            pilote.Verifier();
            // Pools are cleared again before the raw check reads the file the save rewrote.
            SqliteConnection.ClearAllPools();
            Assert.False(TableExiste(fichier, "Personnel"));
            Assert.Equal(id, PlanningDatabaseService.Charger(fichier).Affectations[(new DateOnly(2026, 2, 2), ouverture.Id)]);
        });

        // A fresh window in the same test folder still lists the person, so the staff were moved
        // into the staff database before the table was dropped.
        AvecFenetre((fenetre, _) => Assert.Equal("ANCIEN", Assert.Single(Fenetres.Personnels(fenetre)).Nom));
    }
}
