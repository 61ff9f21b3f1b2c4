using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;


        namespace DallaRa
        {
            /// <summary>
            /// Class GlobalFunction
            /// </summary>
            partial class GlobalFunction
            {
            }
        }
