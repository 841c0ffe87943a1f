/*
 * Runs local checks on a parsed Comprobante and builds a verdict from them. validar always checks
 * amounts. It checks the digital seal when Settings.Local.IsValidateSello is exactly "true", and
 * queries SAT status when IsValidateStatus or IsRevalidarEstatus is "true". validarAsync looks
 * only at IsValidateStatus. Amount or seal failures set isValido to false and append their
 * messages, while status results only build the status text. getObservaciones turns that state
 * into a ParametrosValidaciones, so it belongs after validation.
 */
using System;
using System.Threading.Tasks;
using CFDI.src;
using Negocio.src.Helpers.Validaciones;
using Negocio.src.Impl.CFDI;
using Negocio.src.Models;
using Negocio.src.Validaciones;

namespace Negocio.src.Helpers.ValidacionesUtilerias
{
    public class ValidacionLocal
    {
        private static String MENSAJE_CORRECTO = "Cálculo de importes correcto";

        private readonly ParametrosValidaciones _validacionesAPICFDI;

        private readonly Comprobante comprobanteCFDI;

        /// <summary>
        /// Starts true and can only be switched to false; nothing resets it, so failures from
        /// earlier calls persist on the same instance.
        /// </summary>
        private bool isValido = true;

        private readonly string pathXML;
        /// <summary>
        /// Starts null; += on a null string acts like an empty start, and later messages are joined
        /// with no separator.
        /// </summary>
        private string mensaje;
        private CFDIValidacionesImportes CFDIValidacionesImportes;
        private ValidacionSelloDigitalUtil ValidacionSelloDigitalUtil;
        private Common.src.Model.Configuraciones.Configuracion configuracion;
        private string status;

        public ValidacionLocal(Comprobante comprobanteCFDI, string pathXML, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            this.comprobanteCFDI = comprobanteCFDI;
            this.pathXML = pathXML;
            this.configuracion = configuracion;
            _validacionesAPICFDI = new ParametrosValidaciones();
        }

        public void validar()
        {
            validarImportes();
            // Setting flags are compared as exact, case-sensitive text, so "True" does not enable
            // the check.
            if (configuracion?.Settings?.Local?.IsValidateSello == "true")
            {
                validarSello();
            }

            if (configuracion?.Settings?.Local?.IsValidateStatus == "true" || configuracion?.Settings?.Local?.IsRevalidarEstatus == "true")
            {
                validarStatus();
            }
        }

        public async Task validarAsync()
        {
            validarImportes();
            if (configuracion?.Settings?.Local?.IsValidateSello == "true")
            {
                validarSello();
            }

            if (configuracion?.Settings?.Local?.IsValidateStatus == "true")
            {
                await validarStatusAsync();
            }
        }

        public void validarImportes()
        {
            CFDIValidacionesImportes = new CFDIValidacionesImportes(comprobanteCFDI);
            CFDIValidacionesImportes.validar();
            if (!CFDIValidacionesImportes.isValido)
            {
                isValido = false;
                mensaje += CFDIValidacionesImportes.getMensaje;
            }
        }

        public void validarSello()
        {
            // Reads configuracion.Storage.PathXLST without null checks. From validar this point is
            // reached only when configuracion is non-null, but a direct call with a null
            // configuration throws.
            ValidacionSelloDigitalUtil = new ValidacionSelloDigitalUtil(comprobanteCFDI, configuracion.Storage.PathXLST, pathXML);
            ValidacionSelloDigitalUtil.validar();
            if (!ValidacionSelloDigitalUtil.IsValido)
            {
                isValido = false;
                mensaje += ValidacionSelloDigitalUtil.Mensaje;
            }
        }

        public void validarStatus() {
            ValidarStatusSAT validarStatus = new ValidarStatusSAT(comprobanteCFDI, configuracion, null);
            validarStatus.validar();
            // Appends rather than assigns, so running a status check twice on one instance
            // concatenates both results.
            status += validarStatus.getStatus();
        }

        public async Task validarStatusAsync()
        {
            ValidarStatusSAT validarStatus = new ValidarStatusSAT(comprobanteCFDI, configuracion, null);
            await validarStatus.validarAsync();
            status += validarStatus.getStatus();
        }

        public void validarRFCListaNegra()
        {
            ValidarRFCListaNegra vRFCLN = new ValidarRFCListaNegra();
            vRFCLN.validar();
            if (vRFCLN.IsValido)
            {
                isValido = false;
                mensaje += CFDIValidacionesImportes.getMensaje;
            }
        }

        /// <summary>
        /// Returns the same object on every call. A valid result replaces mensaje with
        /// MENSAJE_CORRECTO and uses image index "1"; otherwise the accumulated messages go out as
        /// "OBSERVACIÓN" with index "2".
        /// </summary>
        public ParametrosValidaciones getObservaciones()
        {
            if (isValido)
            {
                mensaje = MENSAJE_CORRECTO;
                _validacionesAPICFDI.TipoValidez = "VALIDO";
                _validacionesAPICFDI.Descripcion = mensaje;
                _validacionesAPICFDI.IndexImagen = "1";
            }
            else
            {
                _validacionesAPICFDI.TipoValidez = "OBSERVACIÓN";
                _validacionesAPICFDI.Descripcion = mensaje;
                _validacionesAPICFDI.IndexImagen = "2";
            }
            return _validacionesAPICFDI;
        }

        public string getStatus() {
            // Returns "SIN_ESTATUS" when no status check ran or the service returned empty text.
            return !string.IsNullOrEmpty(status) ? status :"SIN_ESTATUS";
        }

        /// <summary>
        /// Performs its own fresh query and does not reuse anything stored by validar or
        /// validarStatus.
        /// </summary>
        public ConsultaEstatusCFDI.MetaStatus getMetadataEstatus() {
            ValidarStatusSAT validarStatus = new ValidarStatusSAT(comprobanteCFDI, configuracion,null);
            ConsultaEstatusCFDI.MetaStatus metaStatus = validarStatus.obtenerMetadataEstatus();
            return metaStatus;
        }
    }
}
