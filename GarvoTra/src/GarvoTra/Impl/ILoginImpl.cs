/*
 * Exposes only a token string, with no method taking credentials.
 */
namespace GarvoTra.Impl
{
    public interface ILoginImpl
    {
        string getToken();
    }
}
