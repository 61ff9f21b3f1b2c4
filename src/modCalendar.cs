using System.Data.SqlClient;

namespace DallaRa
{
}
