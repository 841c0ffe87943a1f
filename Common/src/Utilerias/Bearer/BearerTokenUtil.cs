/*
 * Builds "Bearer " + id + ":" + key, e.g. id abc and key 123 give "Bearer abc:123".
 */
namespace Common.src.Utilerias.Bearer
{
    public class BearerTokenUtil
    {
        public static string createTokenISOBearer(string id, string key)
        {
            var token = "";
            token = "Bearer " + id + ":" + key;
            return token;
        }
    }
}
