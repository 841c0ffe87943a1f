namespace APIBouzonTributariaSAT.src.Models
{
    /// <summary>
    /// Contract credentials (RFC and password) of the account that pays for the documents.
    /// </summary>
    public class CredencialesAuthModel
    {
        public string Usuario { get; set; }
        public string Password { get; set; }

        public CredencialesAuthModel(string usuario, string password)
        {
            Usuario = usuario;
            Password = password;
        }
    }

    /// <summary>
    /// SAT credentials (RFC and CIEC) of the company whose document is requested.
    /// </summary>
    public class CredencialesSATModel
    {
        public string usuario { get; set; }
        public string password { get; set; }

        public CredencialesSATModel(string usuario, string password)
        {
            this.usuario = usuario;
            this.password = password;
        }
    }
}
