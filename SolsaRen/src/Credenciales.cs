using System;

namespace SolsaRen
{
    /// <summary>
    /// RFC and password of the contract (CS) or of the taxpayer at the SAT (CIEC).
    /// </summary>
    public class Credenciales
    {
        private String usuario;
        private String password;

        public Credenciales(String usuario, String password)
        {
            this.usuario = usuario;
            this.password = password;
        }

        public String getUsuario()
        {
            return usuario;
        }

        public String getPassword()
        {
            return password;
        }
    }
}
