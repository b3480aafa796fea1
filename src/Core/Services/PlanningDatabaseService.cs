/*
 * Saves a planning configuration, its dated assignments, its rotation-week assignments and both
 * kinds of time overrides to a SQLite file, and reads them back. Enregistrer opens a connection
 * and rebuilds an older layout that still holds a Personnel table. It then makes sure the schema
 * exists and replaces every table's content inside one transaction: rows are deleted, slots are
 * inserted first so the CreneauId references resolve, then come the parameters, assignments and
 * overrides. Charger opens the same file, makes sure the schema exists and fills a new
 * DonneesPlanning table by table. Dates are written as yyyy-MM-dd, times as HH:mm:ss and GUIDs in
 * "D" form, and each reader parses exactly those formats, so the write and read sides must change
 * together.
 */
using System.Globalization;
using GestionPlanningPersonnel.Core.Models;
using Microsoft.Data.Sqlite;

namespace GestionPlanningPersonnel.Core.Services;

/// <summary>
/// Chargement et sauvegarde SQLite des tables du planning.
/// </summary>
public sealed class PlanningDatabaseService
{
    /// <summary>
    /// Sauvegarde une configuration sous forme relationnelle. Les clés
    /// composites évitent toute affectation dupliquée pour un même service ou
    /// une même semaine de rotation.
    /// </summary>
    public static void Enregistrer(
        string cheminFichier,
        ConfigurationPlanning configuration,
        IReadOnlyDictionary<(DateOnly Date, Guid CreneauId), Guid?> affectations,
        IReadOnlyDictionary<(DateOnly Date, Guid CreneauId), ExceptionHoraire> exceptionsHoraires,
        IReadOnlyDictionary<(int SemaineRotation, Guid CreneauId), ExceptionHoraire> exceptionsHorairesRotation,
        IReadOnlyDictionary<(int SemaineRotation, Guid CreneauId), Guid?> rotation)
    {
        // For a bare file name such as "planning.db" the directory part is empty, so no directory
        // is created and the path is resolved against the current directory.
        var repertoire = Path.GetDirectoryName(cheminFichier);
        if (!String.IsNullOrWhiteSpace(repertoire))
        {
            Directory.CreateDirectory(repertoire);
        }

        // The connection is owned here and disposed when the method returns. Foreign keys are
        // enforced on it, and the insertion order below depends on that.
        using var connexion = OuvrirConnexion(cheminFichier);

        // Si le fichier provient d'une version où le personnel était stocké
        // dans le planning, la table Personnel est retirée. La copie est faite
        // dans une transaction : en cas d'erreur, le fichier précédent reste
        // intact.
        MigrerSchemaPersonnelSepare(connexion);
        // Runs after the rebuild, so on a migrated file it creates only the tables still missing.
        // On a file already in the current layout, existing tables and rows stay as they are.
        CreerSchema(connexion);

        // Every delete and insert below uses this transaction. If any step throws, Commit is never
        // reached and disposing the transaction rolls everything back, so the file keeps its
        // previous content instead of a half-written plan.
        using var transaction = connexion.BeginTransaction();

        // Deleting CreneauType alone would cascade to the four referencing tables, but
        // Configuration has no reference and must be cleared on its own. Emptying all six makes
        // the save a full replacement, so entries removed in memory also disappear from the file.
        ExecuterCommande(connexion, transaction, "DELETE FROM Affectation;");
        ExecuterCommande(connexion, transaction, "DELETE FROM AffectationRotation;");
        ExecuterCommande(connexion, transaction, "DELETE FROM ExceptionHoraireRotation;");
        ExecuterCommande(connexion, transaction, "DELETE FROM ExceptionHoraire;");
        ExecuterCommande(connexion, transaction, "DELETE FROM Configuration;");
        ExecuterCommande(connexion, transaction, "DELETE FROM CreneauType;");

        // Slots must exist before any assignment or override, because those rows reference
        // CreneauType(Id) and foreign keys are on. A key whose CreneauId is not among
        // configuration.Creneaux makes its insert fail and aborts the whole save. Two slots that
        // share an Id break the primary key in the same way.
        foreach (var creneau in configuration.Creneaux)
        {
            InsererCreneau(connexion, transaction, creneau);
        }

        // Parameters are stored as invariant-culture text in the key/value Configuration table,
        // and ChargerParametres parses them back with the same culture and format.
        InsererParametre(
            connexion,
            transaction,
            "NombreSemainesRotation",
            configuration.NombreSemainesRotation.ToString(CultureInfo.InvariantCulture));
        InsererParametre(
            connexion,
            transaction,
            "DateReferenceRotation",
            configuration.DateReferenceRotation.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));

        // Dictionary keys are unique, so the (DateService, CreneauId) primary key cannot be hit
        // twice by this loop.
        foreach (var affectation in affectations)
        {
            // A null value marks an unassigned slot. No row is written, so after reloading that
            // key is absent from the dictionary rather than mapped to null.
            if (!affectation.Value.HasValue)
            {
                continue;
            }

            InsererAffectation(
                connexion,
                transaction,
                affectation.Key.Date,
                affectation.Key.CreneauId,
                affectation.Value.Value);
        }

        // Overrides have no nullable value, so each entry becomes exactly one row.
        foreach (var exception in exceptionsHoraires)
        {
            InsererExceptionHoraire(
                connexion,
                transaction,
                exception.Key.Date,
                exception.Key.CreneauId,
                exception.Value);
        }

        // Follows the same rule as the dated assignments: a null rotation entry writes nothing.
        // Week numbers are written as given and are not compared with NombreSemainesRotation.
        foreach (var paire in rotation)
        {
            if (!paire.Value.HasValue)
            {
                continue;
            }

            InsererAffectationRotation(
                connexion,
                transaction,
                paire.Key.SemaineRotation,
                paire.Key.CreneauId,
                paire.Value.Value);
        }

        foreach (var exception in exceptionsHorairesRotation)
        {
            InsererExceptionHoraireRotation(
                connexion,
                transaction,
                exception.Key.SemaineRotation,
                exception.Key.CreneauId,
                exception.Value);
        }

        // Only this call makes the deletions and inserts permanent.
        transaction.Commit();
    }

    /// <summary>
    /// Looks the name up in sqlite_master restricted to type 'table', so an index or view with that
    /// name does not count. EXISTS yields 1 or 0, which ExecuteScalar returns as a 64-bit integer;
    /// converting it and comparing with zero gives the boolean.
    /// </summary>
    private static bool TableExiste(SqliteConnection connexion, string nomTable)
    {
        using var commande = connexion.CreateCommand();
        commande.CommandText = """
            SELECT EXISTS (
              SELECT 1
              FROM sqlite_master
              WHERE type = 'table'
                AND name = $nomTable
            );
            """;
        commande.Parameters.AddWithValue("$nomTable", nomTable);

        return Convert.ToInt32(commande.ExecuteScalar(), CultureInfo.InvariantCulture) != 0;
    }

    /// <summary>
    /// Rebuilds the two assignment tables without any Personnel reference, then drops Personnel.
    /// The early return makes this a no-op on new files and on every file already in the current
    /// layout.
    /// </summary>
    private static void MigrerSchemaPersonnelSepare(SqliteConnection connexion)
    {
        // Les tables Affectation et AffectationRotation sont recréées sans
        // référence à Personnel, puis la table Personnel est retirée.
        if (!TableExiste(connexion, "Personnel"))
        {
            return;
        }

        // SQLite ignores a change to foreign_keys made inside an open transaction, so enforcement
        // is switched off here, before BeginTransaction. The drops and renames below then run
        // without foreign-key enforcement.
        using (var pragmaOff = connexion.CreateCommand())
        {
            pragmaOff.CommandText = "PRAGMA foreign_keys = OFF;";
            pragmaOff.ExecuteNonQuery();
        }

        // The finally block turns enforcement back on even when a step fails, because Enregistrer
        // goes on to use this same connection and expects foreign keys to be active.
        try
        {
            // This transaction is committed and disposed before Enregistrer opens its own, so the
            // two transactions follow each other and are not nested.
            using var transaction = connexion.BeginTransaction();

            // A leftover Affectation_Migration table is dropped first so that a rerun starts
            // clean. The new table keeps PersonnelId as plain text, keeps only the cascading
            // CreneauType reference, and receives every row unchanged.
            ExecuterCommande(connexion, transaction,
                """
                DROP TABLE IF EXISTS Affectation_Migration;

                CREATE TABLE Affectation_Migration (
                  DateService TEXT NOT NULL,
                  CreneauId TEXT NOT NULL,
                  PersonnelId TEXT NOT NULL,
                  PRIMARY KEY (DateService, CreneauId),
                  FOREIGN KEY (CreneauId)
                    REFERENCES CreneauType(Id)
                    ON DELETE CASCADE
                );

                INSERT INTO Affectation_Migration (
                  DateService,
                  CreneauId,
                  PersonnelId)
                SELECT
                  DateService,
                  CreneauId,
                  PersonnelId
                FROM Affectation;
                """);

            // Same rebuild for the rotation assignments, keyed by week number and slot.
            ExecuterCommande(connexion, transaction,
                """
                DROP TABLE IF EXISTS AffectationRotation_Migration;

                CREATE TABLE AffectationRotation_Migration (
                  SemaineRotation INTEGER NOT NULL,
                  CreneauId TEXT NOT NULL,
                  PersonnelId TEXT NOT NULL,
                  PRIMARY KEY (SemaineRotation, CreneauId),
                  FOREIGN KEY (CreneauId)
                    REFERENCES CreneauType(Id)
                    ON DELETE CASCADE
                );

                INSERT INTO AffectationRotation_Migration (
                  SemaineRotation,
                  CreneauId,
                  PersonnelId)
                SELECT
                  SemaineRotation,
                  CreneauId,
                  PersonnelId
                FROM AffectationRotation;
                """);

            // The old tables are dropped only after both copies exist. The copies then take the
            // original names, so CreerSchema finds them afterwards and leaves them untouched.
            ExecuterCommande(connexion, transaction,
                """
                DROP TABLE Affectation;
                DROP TABLE AffectationRotation;
                DROP TABLE Personnel;

                ALTER TABLE Affectation_Migration
                  RENAME TO Affectation;

                ALTER TABLE AffectationRotation_Migration
                  RENAME TO AffectationRotation;
                """);

            // If any statement above throws, this line is skipped and disposing the transaction
            // discards both the copies and the drops.
            transaction.Commit();
        }
        finally
        {
            using var pragmaOn = connexion.CreateCommand();
            pragmaOn.CommandText = "PRAGMA foreign_keys = ON;";
            pragmaOn.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Loading never migrates. An old file's Personnel table is still read into Personnels, and
    /// only the next Enregistrer on that file drops the table. For example, opening a legacy file
    /// fills Personnels, and saving it back removes them from the file.
    /// </summary>
    public static DonneesPlanning Charger(string cheminFichier)
    {
        // ReadWriteCreate turns a missing file into a new empty one. With CreerSchema this means
        // the load returns an empty DonneesPlanning instead of failing.
        using var connexion = OuvrirConnexion(cheminFichier);
        CreerSchema(connexion);

        // Each loader adds into this new instance's collections. Configuration parameters that are
        // absent or rejected keep the values the instance starts with.
        var donnees = new DonneesPlanning();
        ChargerPersonnels(connexion, donnees.Personnels);
        ChargerCreneaux(connexion, donnees.Configuration.Creneaux);
        ChargerParametres(connexion, donnees.Configuration);
        ChargerAffectations(connexion, donnees.Affectations);
        ChargerExceptionsHoraires(connexion, donnees.ExceptionsHoraires);
        ChargerExceptionsHorairesRotation(connexion, donnees.ExceptionsHorairesRotation);
        ChargerRotation(connexion, donnees.Rotation);
        return donnees;
    }

    /// <summary>
    /// The caller owns the returned open connection and must dispose it. ForeignKeys = true makes
    /// the provider enable enforcement as the connection opens, so references and ON DELETE CASCADE
    /// apply to every command.
    /// </summary>
    private static SqliteConnection OuvrirConnexion(string cheminFichier)
    {
        var connexionString = new SqliteConnectionStringBuilder
        {
            DataSource = cheminFichier,
            Mode = SqliteOpenMode.ReadWriteCreate,
            ForeignKeys = true
        }.ToString();

        var connexion = new SqliteConnection(connexionString);
        connexion.Open();
        return connexion;
    }

    /// <summary>
    /// Every statement uses IF NOT EXISTS, so calling this on each open is harmless: existing
    /// tables keep their rows, and an existing table with other columns is not altered. Each
    /// dependent table references CreneauType(Id) with ON DELETE CASCADE, so removing a slot
    /// removes its assignments and overrides; Configuration stands alone.
    /// </summary>
    private static void CreerSchema(SqliteConnection connexion)
    {
        using var commande = connexion.CreateCommand();
        commande.CommandText = """
            CREATE TABLE IF NOT EXISTS CreneauType (
              Id TEXT NOT NULL PRIMARY KEY,
              Jour INTEGER NOT NULL,
              Libelle TEXT NOT NULL,
              Debut TEXT NOT NULL,
              Fin TEXT NOT NULL,
              Ordre INTEGER NOT NULL
            );

            CREATE TABLE IF NOT EXISTS Affectation (
              DateService TEXT NOT NULL,
              CreneauId TEXT NOT NULL,
              PersonnelId TEXT NOT NULL,
              PRIMARY KEY (DateService, CreneauId),
              FOREIGN KEY (CreneauId)
                REFERENCES CreneauType(Id)
                ON DELETE CASCADE
            );

            CREATE TABLE IF NOT EXISTS ExceptionHoraire (
              DateService TEXT NOT NULL,
              CreneauId TEXT NOT NULL,
              Debut TEXT NOT NULL,
              Fin TEXT NOT NULL,
              PRIMARY KEY (DateService, CreneauId),
              FOREIGN KEY (CreneauId)
                REFERENCES CreneauType(Id)
                ON DELETE CASCADE
            );

            CREATE TABLE IF NOT EXISTS ExceptionHoraireRotation (
              SemaineRotation INTEGER NOT NULL,
              CreneauId TEXT NOT NULL,
              Debut TEXT NOT NULL,
              Fin TEXT NOT NULL,
              PRIMARY KEY (SemaineRotation, CreneauId),
              FOREIGN KEY (CreneauId)
                REFERENCES CreneauType(Id)
                ON DELETE CASCADE
            );

            CREATE TABLE IF NOT EXISTS Configuration (
              Cle TEXT NOT NULL PRIMARY KEY,
              Valeur TEXT NOT NULL
            );

            CREATE TABLE IF NOT EXISTS AffectationRotation (
              SemaineRotation INTEGER NOT NULL,
              CreneauId TEXT NOT NULL,
              PersonnelId TEXT NOT NULL,
              PRIMARY KEY (SemaineRotation, CreneauId),
              FOREIGN KEY (CreneauId)
                REFERENCES CreneauType(Id)
                ON DELETE CASCADE
            );
            """;
        commande.ExecuteNonQuery();
    }

    /// <summary>
    /// Runs SQL that may hold several statements, as the migration scripts do, inside the given
    /// transaction. Microsoft.Data.Sqlite rejects a command on a connection with an open
    /// transaction unless the command is bound to it, which is why Transaction is set here and in
    /// every insert method.
    /// </summary>
    internal static void ExecuterCommande(
        SqliteConnection connexion,
        SqliteTransaction transaction,
        string sql)
    {
        using var commande = connexion.CreateCommand();
        commande.Transaction = transaction;
        commande.CommandText = sql;
        commande.ExecuteNonQuery();
    }

    private static void InsererCreneau(
        SqliteConnection connexion,
        SqliteTransaction transaction,
        CreneauType creneau)
    {
        using var commande = connexion.CreateCommand();
        commande.Transaction = transaction;
        commande.CommandText = """
            INSERT INTO CreneauType (Id, Jour, Libelle, Debut, Fin, Ordre)
            VALUES ($id, $jour, $libelle, $debut, $fin, $ordre);
            """;
        // "D" gives the 36-character hyphenated form that Guid.Parse reads back. Jour is stored as
        // the DayOfWeek number, from Sunday 0 to Saturday 6.
        commande.Parameters.AddWithValue("$id", creneau.Id.ToString("D"));
        commande.Parameters.AddWithValue("$jour", (int)creneau.Jour);
        commande.Parameters.AddWithValue("$libelle", creneau.Libelle);
        // Le format HH:mm:ss permet un parsing non ambigu à la lecture et tri
        // lexicographique correct.
        commande.Parameters.AddWithValue("$debut", creneau.Debut.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
        // HH:mm:ss drops fractions of a second. For example, 08:30:15.500 is written as 08:30:15,
        // so a reloaded time can differ from the saved one below the second.
        commande.Parameters.AddWithValue("$fin", creneau.Fin.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
        commande.Parameters.AddWithValue("$ordre", creneau.Ordre);
        commande.ExecuteNonQuery();
    }

    /// <summary>
    /// Writes one row per assigned dated slot. The primary key (DateService, CreneauId) rejects a
    /// second row for the same date and slot.
    /// </summary>
    private static void InsererAffectation(
        SqliteConnection connexion,
        SqliteTransaction transaction,
        DateOnly date,
        Guid creneauId,
        Guid personnelId)
    {
        using var commande = connexion.CreateCommand();
        commande.Transaction = transaction;
        commande.CommandText = """
            INSERT INTO Affectation (DateService, CreneauId, PersonnelId)
            VALUES ($dateService, $creneauId, $personnelId);
            """;
        // yyyy-MM-dd keeps dates sortable as text and is the exact format that ChargerAffectations
        // and ChargerExceptionsHoraires parse.
        commande.Parameters.AddWithValue("$dateService", date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        commande.Parameters.AddWithValue("$creneauId", creneauId.ToString("D"));
        commande.Parameters.AddWithValue("$personnelId", personnelId.ToString("D"));
        commande.ExecuteNonQuery();
    }

    /// <summary>
    /// Stores a replacement start and end for one slot on one date. Both times use the same
    /// HH:mm:ss format as the slots, so fractions of a second are dropped here too.
    /// </summary>
    private static void InsererExceptionHoraire(
        SqliteConnection connexion,
        SqliteTransaction transaction,
        DateOnly date,
        Guid creneauId,
        ExceptionHoraire exception)
    {
        using var commande = connexion.CreateCommand();
        commande.Transaction = transaction;
        commande.CommandText = """
            INSERT INTO ExceptionHoraire (
              DateService,
              CreneauId,
              Debut,
              Fin)
            VALUES (
              $dateService,
              $creneauId,
              $debut,
              $fin);
            """;
        commande.Parameters.AddWithValue("$dateService", date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        commande.Parameters.AddWithValue("$creneauId", creneauId.ToString("D"));
        commande.Parameters.AddWithValue("$debut", exception.Debut.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
        commande.Parameters.AddWithValue("$fin", exception.Fin.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
        commande.ExecuteNonQuery();
    }

    /// <summary>
    /// Works like InsererExceptionHoraire but is keyed by rotation week instead of date; the week
    /// is stored as an INTEGER.
    /// </summary>
    private static void InsererExceptionHoraireRotation(
        SqliteConnection connexion,
        SqliteTransaction transaction,
        int semaine,
        Guid creneauId,
        ExceptionHoraire exception)
    {
        using var commande = connexion.CreateCommand();
        commande.Transaction = transaction;
        commande.CommandText = """
            INSERT INTO ExceptionHoraireRotation (
              SemaineRotation,
              CreneauId,
              Debut,
              Fin)
            VALUES (
              $semaine,
              $creneauId,
              $debut,
              $fin);
            """;
        commande.Parameters.AddWithValue("$semaine", semaine);
        commande.Parameters.AddWithValue("$creneauId", creneauId.ToString("D"));
        commande.Parameters.AddWithValue("$debut", exception.Debut.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
        commande.Parameters.AddWithValue("$fin", exception.Fin.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
        commande.ExecuteNonQuery();
    }

    /// <summary>
    /// Cle is the primary key of Configuration, so each parameter can be inserted only once per
    /// save. That works because Enregistrer empties the table first.
    /// </summary>
    private static void InsererParametre(
        SqliteConnection connexion,
        SqliteTransaction transaction,
        string cle,
        string valeur)
    {
        using var commande = connexion.CreateCommand();
        commande.Transaction = transaction;
        commande.CommandText = """
            INSERT INTO Configuration (Cle, Valeur)
            VALUES ($cle, $valeur);
            """;
        commande.Parameters.AddWithValue("$cle", cle);
        commande.Parameters.AddWithValue("$valeur", valeur);
        commande.ExecuteNonQuery();
    }

    /// <summary>
    /// Stores one person per rotation week and slot; the (SemaineRotation, CreneauId) key enforces
    /// that.
    /// </summary>
    private static void InsererAffectationRotation(
        SqliteConnection connexion,
        SqliteTransaction transaction,
        int semaine,
        Guid creneauId,
        Guid personnelId)
    {
        using var commande = connexion.CreateCommand();
        commande.Transaction = transaction;
        commande.CommandText = """
            INSERT INTO AffectationRotation (SemaineRotation, CreneauId, PersonnelId)
            VALUES ($semaine, $creneauId, $personnelId);
            """;
        commande.Parameters.AddWithValue("$semaine", semaine);
        commande.Parameters.AddWithValue("$creneauId", creneauId.ToString("D"));
        commande.Parameters.AddWithValue("$personnelId", personnelId.ToString("D"));
        commande.ExecuteNonQuery();
    }

    private static void ChargerPersonnels(SqliteConnection connexion, ICollection<Personnel> personnels)
    {
        // Les fichiers récents ne contiennent plus de table Personnel : on ne
        // lit alors pas une table inexistante.
        if (!TableExiste(connexion, "Personnel"))
        {
            return;
        }

        // Rows come back sorted by last name, then first name.
        using var commande = connexion.CreateCommand();
        commande.CommandText = """
            SELECT Id, Nom, Prenom, TypeContrat, DureeHebdomadaire,
                   ModePlanning, AffectationWeekEndFixe, Actif
            FROM Personnel
            ORDER BY Nom, Prenom;
            """;

        using var reader = commande.ExecuteReader();
        while (reader.Read())
        {
            // DureeHebdomadaire is parsed from text with the invariant culture, so "35.5" reads as
            // 35.5 on any machine. The enum columns are cast directly from their integers, and
            // both flags treat any nonzero value as true.
            personnels.Add(new Personnel
            {
                Id = Guid.Parse(reader.GetString(0)),
                Nom = reader.GetString(1),
                Prenom = reader.GetString(2),
                TypeContrat = (TypeContrat)reader.GetInt32(3),
                DureeHebdomadaire = decimal.Parse(reader.GetString(4), CultureInfo.InvariantCulture),
                ModePlanning = (ModePlanning)reader.GetInt32(5),
                AffectationWeekEndFixe = reader.GetInt32(6) != 0,
                Actif = reader.GetInt32(7) != 0
            });
        }
    }

    /// <summary>
    /// Rows come back sorted by day number, then Ordre. Sunday's slots (0) come before Monday's
    /// (1), and within a day Ordre sets the sequence, whatever order they were inserted in.
    /// </summary>
    private static void ChargerCreneaux(SqliteConnection connexion, ICollection<CreneauType> creneaux)
    {
        using var commande = connexion.CreateCommand();
        commande.CommandText = """
            SELECT Id, Jour, Libelle, Debut, Fin, Ordre
            FROM CreneauType
            ORDER BY Jour, Ordre;
            """;

        using var reader = commande.ExecuteReader();
        while (reader.Read())
        {
            creneaux.Add(new CreneauType
            {
                Id = Guid.Parse(reader.GetString(0)),
                Jour = (DayOfWeek)reader.GetInt32(1),
                Libelle = reader.GetString(2),
                Debut = TimeOnly.ParseExact(reader.GetString(3), "HH:mm:ss", CultureInfo.InvariantCulture),
                Fin = TimeOnly.ParseExact(reader.GetString(4), "HH:mm:ss", CultureInfo.InvariantCulture),
                Ordre = reader.GetInt32(5)
            });
        }
    }

    private static void ChargerAffectations(
        SqliteConnection connexion,
        IDictionary<(DateOnly Date, Guid CreneauId), Guid?> affectations)
    {
        using var commande = connexion.CreateCommand();
        commande.CommandText = """
            SELECT DateService, CreneauId, PersonnelId
            FROM Affectation;
            """;

        using var reader = commande.ExecuteReader();
        while (reader.Read())
        {
            // ParseExact throws FormatException on any text not in the written format, which stops
            // the whole load.
            var date = DateOnly.ParseExact(reader.GetString(0), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var creneauId = Guid.Parse(reader.GetString(1));
            var personnelId = Guid.Parse(reader.GetString(2));
            // The primary key allows one row per key, so this indexer never overwrites a value
            // read earlier in the loop. Every loaded value is non-null because PersonnelId is NOT
            // NULL.
            affectations[(date, creneauId)] = personnelId;
        }
    }

    private static void ChargerExceptionsHoraires(
        SqliteConnection connexion,
        IDictionary<(DateOnly Date, Guid CreneauId), ExceptionHoraire> exceptions)
    {
        using var commande = connexion.CreateCommand();
        commande.CommandText = """
            SELECT DateService, CreneauId, Debut, Fin
            FROM ExceptionHoraire;
            """;

        using var reader = commande.ExecuteReader();
        while (reader.Read())
        {
            var date = DateOnly.ParseExact(reader.GetString(0), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var creneauId = Guid.Parse(reader.GetString(1));
            var exception = new ExceptionHoraire
            {
                Debut = TimeOnly.ParseExact(reader.GetString(2), "HH:mm:ss", CultureInfo.InvariantCulture),
                Fin = TimeOnly.ParseExact(reader.GetString(3), "HH:mm:ss", CultureInfo.InvariantCulture)
            };
            exceptions[(date, creneauId)] = exception;
        }
    }

    /// <summary>
    /// Unknown keys are ignored. A rotation count that does not parse or falls outside 1 to 4, and
    /// a date not in yyyy-MM-dd, are skipped without error, so the configuration keeps its prior
    /// value. For example, a stored "6" leaves NombreSemainesRotation unchanged, while "3" sets it
    /// to 3.
    /// </summary>
    private static void ChargerParametres(
        SqliteConnection connexion,
        ConfigurationPlanning configuration)
    {
        using var commande = connexion.CreateCommand();
        commande.CommandText = "SELECT Cle, Valeur FROM Configuration;";

        using var reader = commande.ExecuteReader();
        while (reader.Read())
        {
            var cle = reader.GetString(0);
            var valeur = reader.GetString(1);
            if (cle == "NombreSemainesRotation" &&
                Int32.TryParse(valeur, CultureInfo.InvariantCulture, out var nombre) &&
                nombre is >= 1 and <= 4)
            {
                configuration.NombreSemainesRotation = nombre;
            }
            else if (cle == "DateReferenceRotation" &&
                DateOnly.TryParseExact(valeur, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                configuration.DateReferenceRotation = date;
            }
        }
    }

    /// <summary>
    /// The key's element names differ from the Semaine side of Enregistrer (Semaine versus
    /// SemaineRotation), but tuple element names are not part of the type, so the same dictionaries
    /// fit both methods.
    /// </summary>
    private static void ChargerExceptionsHorairesRotation(
        SqliteConnection connexion,
        IDictionary<(int Semaine, Guid CreneauId), ExceptionHoraire> exceptions)
    {
        using var commande = connexion.CreateCommand();
        commande.CommandText = """
            SELECT SemaineRotation, CreneauId, Debut, Fin
            FROM ExceptionHoraireRotation;
            """;

        using var reader = commande.ExecuteReader();
        while (reader.Read())
        {
            // The week is read as stored, with no comparison against NombreSemainesRotation, so
            // overrides for weeks beyond the current count are loaded as well.
            var semaine = reader.GetInt32(0);
            var creneauId = Guid.Parse(reader.GetString(1));
            exceptions[(semaine, creneauId)] = new ExceptionHoraire
            {
                Debut = TimeOnly.ParseExact(reader.GetString(2), "HH:mm:ss", CultureInfo.InvariantCulture),
                Fin = TimeOnly.ParseExact(reader.GetString(3), "HH:mm:ss", CultureInfo.InvariantCulture)
            };
        }
    }

    /// <summary>
    /// Each row becomes a non-null entry. A week and slot that were unassigned at save time have no
    /// row and therefore no key.
    /// </summary>
    private static void ChargerRotation(
        SqliteConnection connexion,
        IDictionary<(int Semaine, Guid CreneauId), Guid?> rotation)
    {
        using var commande = connexion.CreateCommand();
        commande.CommandText = """
            SELECT SemaineRotation, CreneauId, PersonnelId
            FROM AffectationRotation;
            """;

        using var reader = commande.ExecuteReader();
        while (reader.Read())
        {
            var semaine = reader.GetInt32(0);
            var creneauId = Guid.Parse(reader.GetString(1));
            var personnelId = Guid.Parse(reader.GetString(2));
            rotation[(semaine, creneauId)] = personnelId;
        }
    }
}
