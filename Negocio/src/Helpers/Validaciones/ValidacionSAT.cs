/*
 * Gathers the checks run on one comprobante into a single verdict. Callers run `validarImportes`
 * (or `validar`), and optionally `validarEstatus` or `validarEstatusAsync`, which query the SAT
 * status through `ValidarStatusSAT`. They then read `getValidacionComprobante` and `getStatus`.
 * Failed checks set `conObservacion` and append text to `mensaje`, which the verdict method turns
 * into either a VALIDO or an OBSERVACIÓN result.
 */
using Common.src.Enum;
using ConsultaEstatusCFDI;
using ConsultaEstatusCFDI.src;
using Negocio.src.Impl.CFDI;
using Negocio.src.Validaciones;
using System;
using CFDI.src;
using Common.src.Model.Configuraciones;
using Negocio.src.Models;
using System.Threading.Tasks;

namespace Negocio.src.Helpers.Validaciones
{
    /*
     * Esta utilidad realiza unicamente las validaciones para comprobar el comprobante
     * Se conectar al sistema del SAT para validar en estatus
     * Además compara el campo total con la suma total de tus compoenentes
     */

    public class ValidacionSAT
    {
        #region Propiedades
        private static readonly string MENSAJE_CORRECTO = "Cálculo de importes correcto";
        private readonly ParametrosValidaciones _validacionesAPICFDI;
        private readonly Comprobante comprobanteCFDI;
        /// <summary>
        /// Starts as null and grows with `+=`. C# concatenation treats the initial null as empty,
        /// so the first appended message is not prefixed with anything.
        /// </summary>
        private string mensaje;
        /// <summary>
        /// True once an observation was recorded; getValidacionComprobante treats false as valid.
        /// </summary>
        private bool conObservacion;
        private CFDIValidacionesImportes CFDIValidacionesImportes;
        #endregion

        private readonly string _pathXML;
        private Configuracion _configuracion;

        /// <summary>
        /// Accumulates across calls: each status check appends `getStatus()` to it without clearing
        /// it first.
        /// </summary>
        private string status = "";

        public ValidacionSAT(Comprobante comprobante, string pathXML = null, Configuracion configuracion = null)
        {
            comprobanteCFDI = comprobante;
            _configuracion = configuracion;
            _pathXML = pathXML;
            // Created once. `getValidacionComprobante` fills in and returns this same instance on
            // every call.
            _validacionesAPICFDI = new ParametrosValidaciones();
        }

        public global::ConsultaEstatusCFDI.MetaStatus getMetadataEstatus()
        {
            // Builds a new `ValidarStatusSAT` each time, independent of any earlier
            // `validarEstatus` run and of the `IsEstatus` setting.
            var validarStatus = new ValidarStatusSAT(comprobanteCFDI, _configuracion);
            var metadataStatusRes = validarStatus.obtenerMetadataEstatus();
            return metadataStatusRes;
        }

        public void validar()
        {
            // At present runs only the importes check; status checks must be called separately.
            validarImportes(); // agrupadas por conceptos
        }

        public void validarImportes()
        {
            // A new checker replaces any earlier one, but messages already appended to `mensaje`
            // remain.
            CFDIValidacionesImportes = new CFDIValidacionesImportes(comprobanteCFDI);
            CFDIValidacionesImportes.validar();
            // The importes message is appended only when that check fails.
            if (!CFDIValidacionesImportes.isValido)
            {
                conObservacion = true;
                mensaje += CFDIValidacionesImportes.getMensaje;
            }
        }

        public void validarRFCListaNegra()
        {
            var validarRFCListaNegra = new ValidarRFCListaNegra();
            validarRFCListaNegra.validar();
            if (validarRFCListaNegra.IsValido)
            {
                conObservacion = true;
                mensaje += CFDIValidacionesImportes.getMensaje;
            }
        }

        public void validarEstatus() 
        {
            if(_configuracion != null)
            {
                // The comparison is an exact, case-sensitive match on the string "true"; "True"
                // does not enable the check.
                if (_configuracion?.Settings?.SAT?.IsEstatus == "true")
                {
                    var validarStatus = new ValidarStatusSAT(comprobanteCFDI, _configuracion);
                    validarStatus.validar();
                    status += validarStatus.getStatus();
                }
            }
        }

        public async Task validarEstatusAsync()
        {
            if (_configuracion != null)
            {
                // Unlike the synchronous version, this one also runs when only
                // `IsRevalidarEstatus` is "true".
                if (_configuracion?.Settings?.SAT?.IsEstatus == "true" ||
                    _configuracion?.Settings?.SAT?.IsRevalidarEstatus == "true")
                {
                    var validarStatus = new ValidarStatusSAT(comprobanteCFDI, _configuracion);
                    await validarStatus.validarAsync();
                    // Running both the synchronous and the asynchronous check appends two statuses
                    // to `status`.
                    status += validarStatus.getStatus();
                }
            }
        }

        public ParametrosValidaciones getValidacionComprobante()
        {
            // `conObservacion` defaults to false, so calling this before any check reports VALIDO.
            if (!conObservacion)
            {
                // Any text in `mensaje` is replaced with the fixed success message.
                mensaje = MENSAJE_CORRECTO;
                _validacionesAPICFDI.TipoValidez = "VALIDO";
                _validacionesAPICFDI.Descripcion = mensaje;
                _validacionesAPICFDI.IndexImagen = "1";
            }
            else
            {
                // The description carries all the observation messages appended so far,
                // concatenated without separators.
                _validacionesAPICFDI.TipoValidez = "OBSERVACIÓN";
                _validacionesAPICFDI.Descripcion = mensaje;
                _validacionesAPICFDI.IndexImagen = "2";
            }

            return _validacionesAPICFDI;
        }

        public string getStatus()
        {
            return status;
        }
    }
}
