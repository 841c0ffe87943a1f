using Newtonsoft.Json;
using System.Collections.Generic;
using System.Text;

namespace BelvaRo.src.Impl.Utils.Helpers
{
    /// <summary>
    /// Esta clase viene siendo como un helpers(Ayudante) que lo que va hacer es 
    /// codificar el JSON de Usuario a Base64
    /// </summary>
    public class Base64String
    {
        public static string convertJsonToBase64(Usuario usuario)
        {
            string base64 = "";
            // Wrapping the user in a one-element list makes the payload a JSON array, [{...}], not
            // a bare object.
            List<Usuario> lista1 = new List<Usuario>();
            lista1.Add(usuario);

            string jsonRequest = JsonConvert.SerializeObject(lista1);

            // UTF-8 keeps accented characters intact before Base64.
            byte[] bytesJSON = System.Text.Encoding.UTF8.GetBytes(jsonRequest);

            base64 = System.Convert.ToBase64String(bytesJSON);

            return base64;
        }
    }
}
