/*
 * Loads every deduction header and detail row for one origin once, when the adapter is built, then
 * answers per-payroll queries by passing both cached sets to the detail service and merging what
 * it returns. The origin enum is turned into a string by ParseTipoProcedencia, and that string is
 * reused for the load and for every filter call. Services may be injected; when one is null, an
 * instance built on the given connection and configuration is used instead.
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
    public class DeduccionAdapter : IDisposable
    {

        private readonly IDeduccionesService _deduccionesService;
        private readonly IDeduccionService _deduccionService;
        private IEnumerable<DeduccionModel> _deduccion;
        private IEnumerable<DeduccionesModel> _deducciones;
        private string _tipoProcedencia;

        public DeduccionAdapter(
            IDbConnection connection,
            TipoProcedencia tipoProcedencia,
            Configuracion configuracion,
            IDeduccionesService deduccionesService = null,
            IDeduccionService deduccionService = null
            )
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _deduccionesService = deduccionesService != null ? deduccionesService : new DeduccionesService(connection, configuracion);
            _deduccionService = deduccionService != null ? deduccionService : new DeduccionService(connection, configuracion);

            // The cast assumes the deducciones service also implements IGetListWhereProcedencia.
            // If not, an InvalidCastException is thrown here.
            _deducciones = ((IGetListWhereProcedencia<DeduccionesModel>)_deduccionesService).getAllProcedenciaCFDI(_tipoProcedencia);
            _deduccion = _deduccionService.getAllProcedenciaCFDI(_tipoProcedencia);

        }

        /// <summary>
        /// Returns the detail rows the service matches for idNomina and uuid within the cached
        /// sets, collapsed to one row per group with the exempt and taxed amounts summed.
        /// </summary>
        public List<DeduccionModel> extraer(string idNomina, string uuid, TipoclaveNomina tipoclaveNomina)
        {
            List<DeduccionModel> response = null;
            try
            {
                response = _deduccionService.getListWhereUUIDAndIdGuidAndTipoProcedencia(_deducciones, _deduccion, idNomina, uuid, _tipoProcedencia).ToList();
                if (response != null)
                {
                    // CLAVE_INTERNA groups by Clave and keeps the first row's type and concept;
                    // for example, rows with Clave 001 and exempt/taxed amounts of 10/5 and 3/2
                    // become one row with 13/7. Only the five listed properties are set on each
                    // merged model; any others keep their defaults.
                    if (tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                    {
                        response = response.GroupBy(l => l.Clave)
                           .Select(s => new DeduccionModel
                           {
                               TipoDeduccion = s.First().TipoDeduccion,
                               Concepto = s.First().Concepto,
                               Clave = s.First().Clave,
                               ImporteExento = s.Sum(c => c.ImporteExento),
                               ImporteGravado = s.Sum(c => c.ImporteGravado),
                           }).ToList();
                    }
                    else
                    {
                        // Every other key type groups by TipoDeduccion and joins all the concepts
                        // in the group, so concepts A and B give "A + B"; Clave is taken from the
                        // first row.
                        response = response.GroupBy(l => l.TipoDeduccion)
                            .Select(s => new DeduccionModel
                            {
                                TipoDeduccion = s.First().TipoDeduccion,
                                Concepto = string.Join(" + ",s.Select(ss=>ss.Concepto)),
                                Clave = s.First().Clave,
                                ImporteExento = s.Sum(c => c.ImporteExento),
                                ImporteGravado = s.Sum(c => c.ImporteGravado)
                            }).ToList();
                    }

                }

            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }

        public void Dispose()
        {
            if (_deduccion != null && _deducciones != null)
            {
                _deduccion.ToList().Clear();
                _deducciones.ToList().Clear();
                _deduccion = null;
                _deducciones = null;
            }

        }
    }
}
