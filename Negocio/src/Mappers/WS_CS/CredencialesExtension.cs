/*
 * Wraps the application's credentials into the web service's SolsaRen.Credenciales, taking the RFC
 * from the user and the password as stored. With no try/catch, a null user or null credentials
 * throws straight to the caller.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Negocio.src.Models;
using Negocio.src.Models.Auth;

namespace Negocio.src.Mappers.WS_CS
{
    public static class CredencialesExtension
    {
        /// <summary>
        /// Mapeamos nuestras credenciales a credenciales del ws
        /// </summary>
        public static SolsaRen.Credenciales mapping(this Negocio.src.Models.Auth.Credenciales credencialesSATAuth)
        {
            SolsaRen.Credenciales retorno = null;

            retorno = new SolsaRen.Credenciales(credencialesSATAuth.Usuario.RFC_, credencialesSATAuth.Password);

            return retorno;
        }
    }
}
