/*
 * Loads every IncapacidadModel record through a service when constructed, and returns as a list
 * the records of one payroll id, UUID and source type.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Servicio.NominaService.Nomina11;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Model.Nomina._1_1;

namespace Reporteador.src.Impl.Adaptadores.Nomina._11
{
    public class IncapacidadesAdapter : IDisposable
    {
        private Negocio.src.Contratos.Nomina.Nomina11.IIncapacidadesService? _incapacidadService;
        private IEnumerable<IncapacidadModel>? _incapacidades;
        private string _tipoProcedencia;
        public IncapacidadesAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion,
            IIncapacidadesService incapacidadModel = null)
        {
            // Stored in numeric-string form, the value the service compares against on each
            // lookup.
            _tipoProcedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _incapacidadService = incapacidadModel ?? new IncapacidadesService(connection, configuracion);
            // Loaded without any source filter; the source type is applied per lookup instead.
            _incapacidades = _incapacidadService.getAll();
        }
        public List<IncapacidadModel>? extraer(string idNomina, string uuid)
        {
            List<IncapacidadModel>? r = null;
            try
            {
                // The argument order differs from extraer's parameters, because the service
                // receives uuid before idNomina. ToList gives the caller a new list built from the
                // filtered result.
                r = _incapacidadService.getListWhereUUIDAndIdGuidAndTipoProcedencia(_incapacidades, uuid, idNomina, _tipoProcedencia)
                    .ToList();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

            }
            return r;
        }

        public void Dispose()
        {
            if (_incapacidades != null)
            {
                _incapacidades.ToList().Clear();
                // After this, later extraer calls hand a null set to the service.
                _incapacidades = null;
            }
        }
    }
}
