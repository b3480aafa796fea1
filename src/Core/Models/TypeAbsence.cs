/*
 * Lists five absence categories, with Conge as the default value 0.
 */
namespace GestionPlanningPersonnel.Core.Models;

public enum TypeAbsence
{
    Conge,
    Maladie,
    Formation,
    Indisponibilite,
    Autre
}
