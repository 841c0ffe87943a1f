/*
 * Caches every overtime row for one origin when the adapter is built, and filters that cache per
 * payroll through the overtime service. The origin enum is converted once to the string that both
 * the load and the filter receive. An injected service replaces the one built from the connection
 * and configuration.
 */
using Common.src.Model.Configuraciones;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Enum;
using Common.src.Model.Nomina._1_1;
using AccesoDatos.Contratos.Nomina.Nomina11;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Servicio.NominaService.Nomina11;

namespace Reporteador.src.Impl.Adaptadores.Nomina._11
{
    public class HorasExtrasAdapter : IDisposable
    {
        private readonly IHorasExtraService _horasExtraService;
        private IEnumerable<HorasExtraModel> _horasExtras;
        private string _tipoProcedencia;

        public HorasExtrasAdapter(
            IDbConnection connection,
            TipoProcedencia tipoProcedencia,
            Configuracion configuracion,
            IHorasExtraService horasExtraModel = null
            )
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _horasExtraService = horasExtraModel != null ? horasExtraModel : new HorasExtraService(connection, configuracion);

            _horasExtras = _horasExtraService.getAllProcedenciaCFDI(_tipoProcedencia);
        }

        public List<HorasExtraModel> extraer(string idNomina, string uuid)
        {
            List<HorasExtraModel> response = null;
            try
            {
                // This service takes uuid before idNomina, the reverse of the order used by the
                // deduction and perception services, so keep the argument order when editing.
                response = _horasExtraService.getListWhereUUIDAndIdGuidAndTipoProcedencia(_horasExtras, uuid, idNomina, _tipoProcedencia).ToList();
            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }


       
        public void Dispose()
        {
            // Dispose drops only the cache; the service reference is kept.
            if (_horasExtras != null)
            {
                _horasExtras.ToList().Clear();
                _horasExtras = null;
            }

        }
    }
}
