/*
 * Holds the user name and password that UserAgent joins as user:password and Base64-encodes for
 * Basic authentication.
 */
using System;

namespace APIValidarRFCRegimenCodigoPostal.src.Models
{
    public class Credenciales
    {
        private String usuario;
        private String password;

        public Credenciales(String usuario, String password)
        {
            this.usuario = usuario;
            this.password = setPassword(password);
        }

        /// <summary>
        /// Assigns the field and returns the same value, which the constructor then stores again.
        /// </summary>
        public String setPassword(String password)
        {
            return this.password = password;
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
