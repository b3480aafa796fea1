namespace GestionPlanningPersonnel.Core.Models;

/// <summary>
/// One absence of one employee, from DateDebut to DateFin, both days included.
/// </summary>
public sealed class AbsencePersonnel
{
    public Guid Id { get; init; } = Guid.NewGuid();
    public Guid PersonnelId { get; set; }
    public TypeAbsence Type { get; set; }
    public DateOnly DateDebut { get; set; }
    public DateOnly DateFin { get; set; }
    public string Commentaire { get; set; } = string.Empty;

    public string LibelleType => Type switch
    {
        TypeAbsence.Conge => "Congé",
        TypeAbsence.Maladie => "Maladie",
        TypeAbsence.Formation => "Formation",
        TypeAbsence.Indisponibilite => "Indisponibilité",
        _ => "Autre"
    };

    public bool Contient(DateOnly date) => date >= DateDebut && date <= DateFin;

    /// <summary>
    /// Keeps the same Id, so an edited copy still replaces the same absence.
    /// </summary>
    public AbsencePersonnel Copier()
        => new()
        {
            Id = Id,
            PersonnelId = PersonnelId,
            Type = Type,
            DateDebut = DateDebut,
            DateFin = DateFin,
            Commentaire = Commentaire
        };
}
