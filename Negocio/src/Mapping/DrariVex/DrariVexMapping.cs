/*
 * Copies the user name and password from the application's CredencialesModel into the Credenciales
 * object of the DrariVex library.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Loggin;
using System;

namespace Negocio.src.Mapping.DrariVex
{
    public static class DrariVexMapping
    {
        /// <summary>
        /// A null model throws inside the try, so an empty Credenciales with unset UserName and
        /// Password is returned and the error is only logged.
        /// </summary>
        public static  global::DrariVex.Credenciales MappingAPiDrariVexToModel(CredencialesModel model)
        {
            global::DrariVex.Credenciales entity = new global::DrariVex.Credenciales();

            try
            {

                entity.UserName = model.Usuario;

                entity.Password = model.Password;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear APiDrariVexToModel | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entity;
        }
    }
}
