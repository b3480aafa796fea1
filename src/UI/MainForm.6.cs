using System.Windows.Forms;
using GestionPlanningPersonnel.Core.Algorithms;
using GestionPlanningPersonnel.Core.Algorithms.PlanningEquitable;
using GestionPlanningPersonnel.Core.Models;
using GestionPlanningPersonnel.Core.Profiles;
using GestionPlanningPersonnel.Core.Services;
using GestionPlanningPersonnel.Vault;

namespace GestionPlanningPersonnel.UI;

public partial class MainForm : Form
{
}
