/*
 * Authenticates a company's RFC and password through a CS reporter and keeps the resulting
 * consultation so getIsOk can report whether authentication succeeded. sendAsync has to finish
 * before getIsOk means anything; until then, or when authentication returned null, getIsOk yields
 * false.
 */
using System;
using System.Threading.Tasks;
using SolsaRen;
using SolsaRen.src;
using SolsaRen.src.Impl;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;

// IMPLEMENTACIONES
namespace Negocio.src.Servicio.WS_CS.Consulta
{
    public class WSCSAutenticarService : IWSCSAutenticarService
    {
        private ICloseableCSReporter _csreporterImpp;
        private IConsulta _consulta;

        public async Task sendAsync(string rfcEmpresa, string passwordEmpresa, Configuracion Configuracion = null, Common.Enum.TipoDescargaWS tipoDescargaWS = Common.Enum.TipoDescargaWS.WS_Gateway_CS)
        {

            if (rfcEmpresa == null)
            {
                throw new ArgumentNullException("El RFC de la empresa es requerida");
            }

            if (passwordEmpresa == null)
            {
                throw new ArgumentNullException("La contraseña de la empresa es requerida");
            }

            Credenciales credenciales = new Credenciales(rfcEmpresa, passwordEmpresa);
            SolsaRen.src.Proxy proxy = Mappers.ConsultaParametrosCSMapToParametros.getProxy(Configuracion?.Proxy);
            // A new reporter is created on every call and replaces any earlier one held by this
            // instance.
            this._csreporterImpp = new CSReporterImpl();
            
            // Basic licensing, or the external WS flag holding exactly the string "true", ends the
            // call with an exception before any authentication request is made.
            if (Configuracion.Extras.TipoLicenciamiento == Common.src.Enum.TipoLicenciamiento.BASIC || Configuracion.WSExternal.IsWSExternal == "true")
            {
              throw new Exception("La función no está disponible o no se puede acceder al Servicio en este momento");
            }
            // The returned consultation overwrites the one from any earlier call, so getIsOk
            // reflects only the latest call.
            this._consulta = await this._csreporterImpp.autenticacionAsync(credenciales, proxy, tipoDescargaWS);
            

        }

        public bool getIsOk()
        {

            bool isOk = false;

            if (this._consulta != null)
            {
                isOk = this._consulta.getIsAutenticado();
            }

            return isOk;
        }

    }
}
