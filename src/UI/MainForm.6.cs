using System.Windows.Forms;
using GestionPlanningPersonnel.Core.Models;
using GestionPlanningPersonnel.Core.Profiles;
using GestionPlanningPersonnel.Core.Services;

namespace GestionPlanningPersonnel.UI;

public partial class MainForm : Form
{
}
