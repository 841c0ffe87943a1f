/*
 * Wraps a LoginObject and hands out its token, turning a non-empty error into an exception.
 */
using GarvoTra.Model;
using System;

namespace GarvoTra.Impl
{
    public class LoginImpl: ILoginImpl
    {
        private readonly LoginObject _loginObject;

        public LoginImpl(LoginObject loginObject)
        {
            _loginObject = loginObject;
        }
        /// <summary>
        /// A null or empty error returns the token. Otherwise every usuario becomes Usuario and
        /// every password becomes contraseña (case-sensitive), and a fixed hint is appended, e.g.
        /// "usuario o password incorrectos" becomes "Usuario o contraseña incorrectos, por favor
        /// verifícalos. ...".
        /// </summary>
        public string getToken()
        {
            if (_loginObject.error != null)
            {
                if (_loginObject.error != "")
                {
                    string error = _loginObject.error.Replace("usuario", "Usuario");
                    string error2 = error.Replace("password", "contraseña");
                    throw new Exception(error2 + ", por favor verifícalos. \"Si eres un usuario nuevo asegúrate de activar tu cuenta a través de tu correo electrónico.\"");
                }
            }
            return _loginObject?.token;
        }
    }
}
