/*
 * Plain data holder: one Querry string plus Para and Values arrays, with no behavior.
 */
namespace DallaRa
{
    public class OnlineTransation
    {
        public string Querry;
        public string[] Para;
        public object[] Values;
    }
}
