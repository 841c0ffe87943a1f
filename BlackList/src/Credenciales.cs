using System;

namespace BlackList
{
    /// <summary>
    /// Contract credentials (RFC and password) that go into the basic-auth header of the query.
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
