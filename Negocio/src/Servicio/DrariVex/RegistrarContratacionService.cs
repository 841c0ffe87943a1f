/*
 * Copies a subscription-registration model into a GarvoTra.RegistroContrataciones object and
 * submits it through the authentication implementation. The result is kept in the instance, so
 * getMensaje reports on the most recent Registrar call made on the same object.
 */
using Common.src.Model.DrariVex;
using Common.src.Utilerias.Security;
using DrariVex.Impl;
using Negocio.src.Contratos.DrariVex;
using System;

namespace Negocio.src.Servicio.DrariVex
{
    public class RegistrarContratacionService:IRegistrarContratacionService
    {
        private IAuthenticationImp  _authenticationImp;
        /// <summary>
        /// Starts false and is overwritten by each Registrar call; it is the only state getMensaje
        /// reads.
        /// </summary>
        bool _isOK = false;
        /// <summary>
        /// With no implementation passed, a default AuthenticationImp is created.
        /// </summary>
        public RegistrarContratacionService(IAuthenticationImp authenticationImp = null)
        {
            _authenticationImp = authenticationImp ?? new AuthenticationImp();
        }
        public bool Registrar(RegistroContratacionesModel registroContratacionesModel)
        {
            if(registroContratacionesModel == null) { throw new Exception("Los datos para el registro son requeridos"); }
            // Some names differ between the two types: RAZONSOCIAL becomes RazonSocial,
            // TelefonoOficina becomes TelefonoUno, and NumeroCelular becomes TelefonoDos.
            GarvoTra.RegistroContrataciones registroContratacion = new GarvoTra.RegistroContrataciones{
                RFC= registroContratacionesModel.RFC,
                RazonSocial= registroContratacionesModel.RAZONSOCIAL,
                Email= registroContratacionesModel.Email,
                TelefonoUno= registroContratacionesModel.TelefonoOficina,
                TelefonoDos= registroContratacionesModel.NumeroCelular,
                NombreContacto= registroContratacionesModel.Contacto,
                OrigenBusqueda= registroContratacionesModel.ORIGENBUSQUEDA,
                Password= registroContratacionesModel.Password,
                CodigoPostal= registroContratacionesModel.CodigoPostal,
                RegimenFiscal= registroContratacionesModel.RegimenFiscal,
                UsoCFDI= registroContratacionesModel.UsoCFDI,
            };
            _isOK =  _authenticationImp.registroContrataciones(registroContratacion);
            return _isOK;
        }
        /// <summary>
        /// Returns an empty string before any registration and after a failed one. After a
        /// successful registration it returns the success text on two lines.
        /// </summary>
        public string getMensaje()
        {
            string mensaje = "";
            if(_isOK==true)
            {
                mensaje = "Registro exitoso" + Environment.NewLine + "Se le ha enviado un correo de confirmación de suscripción a la cuenta de correo proporcionada";
            }
            return mensaje;
        }

 
    }
}
