/*
 * Login result; UserAgent joins errors and error into its 400 message, and LoginImpl reads token
 * and error.
 */
namespace GarvoTra.Model
{
    public class LoginObject
    {
        public string token { get; set; }
        public string error { get; set; }
        public string errors { get; set; }
    }
}
