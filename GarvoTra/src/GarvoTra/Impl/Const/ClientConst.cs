/*
 * Exposes one fixed string through ClienteISO; callers cannot change it, since the field is
 * private and readonly.
 */
namespace GarvoTra.Impl.Const
{
  public class ClientConst
    {
        private static readonly string CLIENTE = "00000000-0000-0000-0000-000000000000";
        public static string ClienteISO()
        {
            return CLIENTE;
        }
    }
}
