/*
 * Keeps staff and their absences in a SQLite file under the user's local application data folder.
 * Each public method opens its own connection through OuvrirConnexion, which creates the folder,
 * the file and both tables when they are missing, so any method may be called first. Loading reads
 * rows in a fixed sort order and turns them back into model objects. Saving deletes every row of a
 * table and reinserts the given list in one transaction. Guids, decimals and dates are stored as
 * invariant-culture text, enums and booleans as integers, and each Load/Save pair must use the
 * same formats and column order.
 */
using System.Globalization;
using GestionPlanningPersonnel.Core.Models;
using Microsoft.Data.Sqlite;

namespace GestionPlanningPersonnel.Core.Services;

/// <summary>
/// Base SQLite permanente du personnel et de ses absences, indépendante des fichiers de planning.
/// </summary>
public sealed class PersonnelDatabaseService
{
    /// <summary>
    /// Fixed for the Windows user, so every instance of the service reads and writes the same file.
    /// </summary>
    private readonly string _cheminFichier = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
        "GestionPlanningPersonnel",
        "personnel.db");

    public List<Personnel> Charger()
    {
        using var connexion = OuvrirConnexion();
        using var commande = connexion.CreateCommand();
        // The reader below reads columns by position 0 to 9, so this select list and those indexes
        // must change together.
        commande.CommandText = """
            SELECT Id, Nom, Prenom, TypeContrat, DureeHebdomadaire,
                   ModePlanning, AffectationWeekEndFixe, Actif,
                   NumeroTelephone, AdresseEmail
            FROM Personnel
            ORDER BY Nom, Prenom;
            """;

        var personnels = new List<Personnel>();
        using var reader = commande.ExecuteReader();
        while (reader.Read())
        {
            // A malformed Id, or a duration that is not an invariant decimal, throws here and the
            // exception reaches the caller. Booleans come back as true for any non-zero integer.
            personnels.Add(new Personnel
            {
                Id = Guid.Parse(reader.GetString(0)),
                Nom = reader.GetString(1),
                Prenom = reader.GetString(2),
                TypeContrat = (TypeContrat)reader.GetInt32(3),
                DureeHebdomadaire = decimal.Parse(reader.GetString(4), CultureInfo.InvariantCulture),
                ModePlanning = (ModePlanning)reader.GetInt32(5),
                AffectationWeekEndFixe = reader.GetInt32(6) != 0,
                Actif = reader.GetInt32(7) != 0,
                NumeroTelephone = reader.GetString(8),
                AdresseEmail = reader.GetString(9)
            });
        }

        return personnels;
    }

    /// <summary>
    /// Replaces the whole staff list. Absences live in their own table without a foreign key, so
    /// they are kept; those of a removed person are dropped by the caller when loading.
    /// </summary>
    public void Enregistrer(IEnumerable<Personnel> personnels)
    {
        // The DELETE and all INSERTs share one transaction. If any insert throws, for example on
        // two people with the same Id hitting the primary key, Commit is never reached and
        // disposing the transaction rolls back the delete too, so the previous list survives.
        using var connexion = OuvrirConnexion();
        using var transaction = connexion.BeginTransaction();
        PlanningDatabaseService.ExecuterCommande(connexion, transaction, "DELETE FROM Personnel;");

        foreach (var personnel in personnels)
        {
            using var commande = connexion.CreateCommand();
            // Microsoft.Data.Sqlite refuses to run a command on a connection with a pending
            // transaction unless the command is enlisted in it.
            commande.Transaction = transaction;
            commande.CommandText = """
                INSERT INTO Personnel (
                  Id, Nom, Prenom, TypeContrat, DureeHebdomadaire, ModePlanning,
                  AffectationWeekEndFixe, Actif, NumeroTelephone, AdresseEmail)
                VALUES (
                  $id, $nom, $prenom, $typeContrat, $dureeHebdomadaire, $modePlanning,
                  $weekEndFixe, $actif, $telephone, $email);
                """;
            // Format "D" writes the hyphenated 32-digit form that Guid.Parse in Charger reads
            // back.
            commande.Parameters.AddWithValue("$id", personnel.Id.ToString("D"));
            commande.Parameters.AddWithValue("$nom", personnel.Nom);
            commande.Parameters.AddWithValue("$prenom", personnel.Prenom);
            commande.Parameters.AddWithValue("$typeContrat", (int)personnel.TypeContrat);
            // Invariant culture writes 35.5 as "35.5" rather than "35,5", so decimal.Parse in
            // Charger reads it back whatever the Windows culture.
            commande.Parameters.AddWithValue("$dureeHebdomadaire", personnel.DureeHebdomadaire.ToString(CultureInfo.InvariantCulture));
            commande.Parameters.AddWithValue("$modePlanning", (int)personnel.ModePlanning);
            // Written as 1 or 0 and read back as non-zero, since SQLite has no boolean type.
            commande.Parameters.AddWithValue("$weekEndFixe", personnel.AffectationWeekEndFixe ? 1 : 0);
            commande.Parameters.AddWithValue("$actif", personnel.Actif ? 1 : 0);
            commande.Parameters.AddWithValue("$telephone", personnel.NumeroTelephone);
            commande.Parameters.AddWithValue("$email", personnel.AdresseEmail);
            commande.ExecuteNonQuery();
        }

        // Only now do the deletion and the new rows become visible together; an empty list commits
        // an empty table.
        transaction.Commit();
    }

    public List<AbsencePersonnel> ChargerAbsences()
    {
        using var connexion = OuvrirConnexion();
        using var commande = connexion.CreateCommand();
        // The dates are zero-padded yyyy-MM-dd text, so sorting the text gives chronological order
        // by start, then end.
        commande.CommandText = """
            SELECT Id, PersonnelId, Type, DateDebut, DateFin, Commentaire
            FROM AbsencePersonnel
            ORDER BY DateDebut, DateFin;
            """;

        var absences = new List<AbsencePersonnel>();
        using var reader = commande.ExecuteReader();
        while (reader.Read())
        {
            // Absences of every person are returned, including people no longer in the Personnel
            // table, since nothing links the two tables.
            absences.Add(new AbsencePersonnel
            {
                Id = Guid.Parse(reader.GetString(0)),
                PersonnelId = Guid.Parse(reader.GetString(1)),
                Type = (TypeAbsence)reader.GetInt32(2),
                DateDebut = DateOnly.ParseExact(reader.GetString(3), "yyyy-MM-dd", CultureInfo.InvariantCulture),
                DateFin = DateOnly.ParseExact(reader.GetString(4), "yyyy-MM-dd", CultureInfo.InvariantCulture),
                Commentaire = reader.GetString(5)
            });
        }

        return absences;
    }

    public void EnregistrerAbsences(IEnumerable<AbsencePersonnel> absences)
    {
        // Same replace-all pattern as Enregistrer: a failing insert leaves the previous absences
        // in place.
        using var connexion = OuvrirConnexion();
        using var transaction = connexion.BeginTransaction();
        PlanningDatabaseService.ExecuterCommande(connexion, transaction, "DELETE FROM AbsencePersonnel;");

        foreach (var absence in absences)
        {
            using var commande = connexion.CreateCommand();
            commande.Transaction = transaction;
            commande.CommandText = """
                INSERT INTO AbsencePersonnel (Id, PersonnelId, Type, DateDebut, DateFin, Commentaire)
                VALUES ($id, $personnelId, $type, $dateDebut, $dateFin, $commentaire);
                """;
            commande.Parameters.AddWithValue("$id", absence.Id.ToString("D"));
            commande.Parameters.AddWithValue("$personnelId", absence.PersonnelId.ToString("D"));
            commande.Parameters.AddWithValue("$type", (int)absence.Type);
            // Zero padding keeps text order equal to date order, which the ORDER BY in
            // ChargerAbsences relies on.
            commande.Parameters.AddWithValue("$dateDebut", absence.DateDebut.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            commande.Parameters.AddWithValue("$dateFin", absence.DateFin.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            commande.Parameters.AddWithValue("$commentaire", absence.Commentaire);
            commande.ExecuteNonQuery();
        }

        transaction.Commit();
    }

    /// <summary>
    /// The folder and the tables are created on first use.
    /// </summary>
    private SqliteConnection OuvrirConnexion()
    {
        // Does nothing when the folder already exists; the path always has a parent folder, hence
        // the null-forgiving operator.
        Directory.CreateDirectory(Path.GetDirectoryName(_cheminFichier)!);
        // ReadWriteCreate creates the database file on first use instead of failing when it is
        // missing.
        var connexion = new SqliteConnection(new SqliteConnectionStringBuilder
        {
            DataSource = _cheminFichier,
            Mode = SqliteOpenMode.ReadWriteCreate
        }.ToString());
        connexion.Open();

        using var commande = connexion.CreateCommand();
        // Runs on every connection and is a no-op once the tables exist. IF NOT EXISTS leaves an
        // existing table unchanged, so a column added here would not reach a file that was already
        // created.
        commande.CommandText = """
            CREATE TABLE IF NOT EXISTS Personnel (
              Id TEXT NOT NULL PRIMARY KEY,
              Nom TEXT NOT NULL,
              Prenom TEXT NOT NULL,
              TypeContrat INTEGER NOT NULL,
              DureeHebdomadaire TEXT NOT NULL,
              ModePlanning INTEGER NOT NULL,
              AffectationWeekEndFixe INTEGER NOT NULL,
              Actif INTEGER NOT NULL,
              NumeroTelephone TEXT NOT NULL,
              AdresseEmail TEXT NOT NULL
            );

            CREATE TABLE IF NOT EXISTS AbsencePersonnel (
              Id TEXT NOT NULL PRIMARY KEY,
              PersonnelId TEXT NOT NULL,
              Type INTEGER NOT NULL,
              DateDebut TEXT NOT NULL,
              DateFin TEXT NOT NULL,
              Commentaire TEXT NOT NULL
            );
            """;
        commande.ExecuteNonQuery();
        // The caller owns the open connection and disposes it through its using declaration.
        return connexion;
    }
}
