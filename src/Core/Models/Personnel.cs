/*
 * Declares the planning-mode and contract-type enums, along with a mutable staff record.
 */
namespace GestionPlanningPersonnel.Core.Models;

public enum ModePlanning
{
    Rotatif,
    Fixe,
    Variable
}

public enum TypeContrat
{
    Extra,
    CDD,
    CDI,
    Stagiaire
}

public sealed class Personnel
{
    public Guid Id { get; init; } = Guid.NewGuid();
    public string Nom { get; set; } = string.Empty;
    public string Prenom { get; set; } = string.Empty;
    public TypeContrat TypeContrat { get; set; }
    public decimal DureeHebdomadaire { get; set; }
    public ModePlanning ModePlanning { get; set; }
    public bool AffectationWeekEndFixe { get; set; }
    /// <summary>
    /// New staff start active, unlike the other flags, which default to false.
    /// </summary>
    public bool Actif { get; set; } = true;
    public string NumeroTelephone { get; set; } = string.Empty;
    public string AdresseEmail { get; set; } = string.Empty;
    /// <summary>
    /// Trim removes the joining space when Prenom or Nom is empty: Prenom "" and Nom "B" give " B",
    /// which becomes "B". When both are empty the result is "".
    /// </summary>
    public string NomComplet => $"{Prenom} {Nom}".Trim();
    public override string ToString() => NomComplet;

    /// <summary>
    /// Copier copies every field, Id included, so the copy identifies the same person and can be
    /// edited without changing the original.
    /// </summary>
    public Personnel Copier()
        => new()
        {
            Id = Id,
            Nom = Nom,
            Prenom = Prenom,
            TypeContrat = TypeContrat,
            DureeHebdomadaire = DureeHebdomadaire,
            ModePlanning = ModePlanning,
            AffectationWeekEndFixe = AffectationWeekEndFixe,
            Actif = Actif,
            NumeroTelephone = NumeroTelephone,
            AdresseEmail = AdresseEmail
        };
}
