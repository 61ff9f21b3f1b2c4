using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


        namespace DallaRa
        {
            /// <summary>
            /// Class GlobalFunction
            /// </summary>
            partial class GlobalFunction
            {
            }
        }
