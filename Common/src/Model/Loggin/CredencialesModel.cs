/*
 * Holds a login user and password; the licensing type is CSUATH unless the caller sets another.
 */
using Common.src.Enum;

namespace Common.src.Model.Loggin
{
    public class CredencialesModel
    {
        public string Usuario { get; set; }
        public string Password { get; set; }
        public TipoLicenciamiento TipoLicenciamiento { get; set; } = TipoLicenciamiento.CSUATH;
    }
}
