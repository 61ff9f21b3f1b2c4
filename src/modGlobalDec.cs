using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Management;

namespace DallaRa
{
}
