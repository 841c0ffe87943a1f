/*
 * Turns one ParametrosBusquedaWSSAT search request into the Parametros object used for SAT
 * web-service calls. newParametros first builds the certificate from the PFX file and the
 * decrypted password, then the requesting RFC. It then copies the dates, types and filters and
 * sets the emitter and receiver RFCs according to Tipo. A proxy is added only when the
 * configuration enables it. Every RFC it produces comes from the request's single RFC field.
 */
using System;
using Negocio.src.Certificados.EFirma;
using WSDescargaMasivaSAT.src;
using Common.src.Utilerias.Security;
using Common.src;
using System.IO;
using Common.src.Enum;

namespace Negocio.src.Impl.WS_SAT.Utils
{
    public class ParametrosSATWSFactory
    {

        /// <summary>
        /// Read by every method and never replaced after construction.
        /// </summary>
        private readonly ParametrosBusquedaWSSAT _parametrosWSSat;

        public ParametrosSATWSFactory(ParametrosBusquedaWSSAT parametros)
        {
             _parametrosWSSat = parametros;
        }

        /// <summary>
        /// Crea la instancia de los parametros que se usaran para consultar al WS del SAT
        /// </summary>
        /// <returns>Objeto Parametros</returns>
        public Parametros newParametros()
        {
            Parametros parametrosWSSAT = new Parametros();
            try
            {

                // The certificate is built first, so a missing PFX path or password fails before
                // any RFC is checked. A null RFC then fails in getRFCSolicitante, before
                // getRFCBusqueda is reached.
                parametrosWSSAT.certificado = getCertificado();
                parametrosWSSAT.RFCSolicitane = getRFCSolicitante(); 
                parametrosWSSAT.FechaInicial = _parametrosWSSat.FechaInicio;
                parametrosWSSAT.FechaFinal = _parametrosWSSat.FechaFinal;
                // Tipo "1" sets only RFCEmisor and Tipo "2" sets only RFCReceptor, both to the
                // request RFC; any other value leaves both null at this point.
                parametrosWSSAT.RFCEmisor = (_parametrosWSSat.Tipo == "1") ? getRFCBusqueda():null;
                parametrosWSSAT.RFCReceptor = (_parametrosWSSat.Tipo == "2") ? getRFCBusqueda() : null;
                parametrosWSSAT.RFCReceptores = _parametrosWSSat.RFCReceptores;
                parametrosWSSAT.TipoSolicitud = TipoSolicitudWSSAT.ParseStringToTipoSolicitud(_parametrosWSSat.TipoSolicitud);
                parametrosWSSAT.TipoComprobante = _parametrosWSSat?.TipoComprobante;
                parametrosWSSAT.RfcACuentaTerceros = _parametrosWSSat?.RfcACuentaTerceros;
                parametrosWSSAT.UUID = _parametrosWSSat?.UUID;
                parametrosWSSAT.Complemento = _parametrosWSSat?.Complemento;
                parametrosWSSAT.Tipo = _parametrosWSSat?.Tipo;
                parametrosWSSAT.EstadoComprobante = _parametrosWSSat?.EstadoComprobante;

                // RFCEmisor ends up set in every case. With Tipo "2", both emitter and receiver
                // hold the request RFC. With any value other than "1" or "2", the receiver stays
                // null and the emitter still gets the request RFC.
                if (parametrosWSSAT.RFCEmisor == null)
                {
                    parametrosWSSAT.RFCEmisor = getRFCBusqueda();
                }

                if(_parametrosWSSat.Configuracion != null)
                {
                    // Only the exact lowercase string "true" enables the proxy. Convert.ToInt32
                    // turns a null Port into 0 and throws FormatException on non-numeric text.
                    if(_parametrosWSSat.Configuracion.Proxy.IsProxy == "true")
                    {
                        Proxy proxy = new Proxy() {
                            Host = _parametrosWSSat.Configuracion.Proxy.Host,
                            Port = Convert.ToInt32(_parametrosWSSat.Configuracion.Proxy.Port),
                            IsProxy = true
                        };

                        parametrosWSSAT.Proxy = proxy;
                    }                                      
                }               

            }
            catch (Exception) { throw; }
            return parametrosWSSAT;
        }

        /// <summary>
        /// Devuelve el objeto Certificado del WS del SAT
        /// </summary>
        /// <returns>Un objeto Certificado del WS del SAT</returns>
        private Certificado getCertificado()
        {

            // Both null checks run before any file access. File.ReadAllBytes then throws if the
            // path does not exist, and the stored password is decrypted with
            // EncryptAESHelp.DecryptKey before it reaches Certificado.
            if (_parametrosWSSat.FirmaModel.PathPxfFull == null)
            {
                throw new ArgumentNullException("PathPfx no debe ser nula");
            }

            if (_parametrosWSSat.FirmaModel.Password == null)
            {
                throw new ArgumentNullException("La contraseña no debe ser nual");
            }

            Certificado certificado = new Certificado(File.ReadAllBytes(_parametrosWSSat.FirmaModel.PathPxfFull), EncryptAESHelp.DecryptKey(_parametrosWSSat.FirmaModel.Password), false);
            return certificado;
        }

        /// <summary>
        /// Devuelve el objeto RFC
        /// </summary>
        /// <returns>Un objeto RFC del WS de SAT</returns>
        public RFC getRFCSolicitante()
        {
            if (_parametrosWSSat.RFC == null)
            {
                throw new ArgumentNullException("El RFC de Solicitud no debe ser nula");
            }

            RFC rfcSolicitante = new RFC(_parametrosWSSat.RFC);
            return rfcSolicitante;
        }

        /// <summary>
        /// Devuelve el objeto RFC
        /// </summary>
        /// <returns>Un objeto RFC del WS de SAT</returns>
        public RFC getRFCBusqueda()
        {
            // Reads the same field as getRFCSolicitante but without its null check.
            RFC rfcSolicitante = new RFC(_parametrosWSSat.RFC);
            return rfcSolicitante;
        }

    }
}
