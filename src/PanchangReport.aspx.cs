using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DallaRa
{
    /// <summary>
    /// Class PanchangReport
    /// </summary>
    public partial class PanchangReport : PanchangReportPart1
    {
    }
}
