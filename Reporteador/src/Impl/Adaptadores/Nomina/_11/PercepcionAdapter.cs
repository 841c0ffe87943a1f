/*
 * Builds the perception lines of one payroll in a UUID, merged into one line per group. The
 * constructor loads the Percepciones and Percepcion sets for the source type. Each extraer call
 * passes both sets to the service, which filters them by payroll id, UUID and source type. The
 * result is then grouped by Clave or by TipoPercepcion, and ImporteGravado and ImporteExento are
 * summed per group.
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

namespace Reporteador.src.Impl.Adaptadores.Nomina._11
{
    public class PercepcionAdapter : IDisposable
    {
        private IEnumerable<Common.src.Model.Nomina._1_1.PercepcionModel>? _percepcion;
        private IEnumerable<Common.src.Model.Nomina._1_1.PercepcionesModel>? _percepciones;
        private readonly Negocio.src.Contratos.Nomina.Nomina11.IPercepcionesService? _percepcionesService;
        private readonly IPercepcionService? _percepcionService;
        private string _tipoProcedencia;
        public PercepcionAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion,
            IPercepcionesService percepcionesService = null, IPercepcionService percepcionService = null)
        {
            _tipoProcedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _percepcionesService = percepcionesService ?? new PercepcionesService(connection, configuracion);
            _percepcionService = percepcionService ?? new PercepcionService(connection, configuracion);
            // Both sets are filtered by source type at load time, and extraer reuses them on every
            // call.
            _percepciones = _percepcionesService.getAllProcedenciaCFDI(_tipoProcedencia);
            _percepcion = _percepcionService.getAllProcedenciaCFDI(_tipoProcedencia);
        }

        public List<Common.src.Model.Nomina._1_1.PercepcionModel>? extraer(string idNomina, string uuid, Common.src.Enum.TipoclaveNomina tipoclaveNomina)
        {
            List<Common.src.Model.Nomina._1_1.PercepcionModel>? r = null;
            try
            {
                r = _percepcionService.getListWhereUUIDAndIdGuidAndTipoProcedencia(
                     _percepciones,
                     _percepcion,
                     idNomina,
                     uuid,
                     _tipoProcedencia).ToList();
                if (r != null)
                {
                    if (tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                    {
                        // In internal-key mode there is one line per Clave, keeping the first
                        // row's type and concept. Example: Clave A with rows of gravado 100,
                        // exento 0 and gravado 50, exento 20 gives one line with 150 and 20. In
                        // both branches, fields other than the five set here keep their default
                        // values.
                        r = r.GroupBy(l => l.Clave)
                     .Select(s => new Common.src.Model.Nomina._1_1.PercepcionModel
                     {
                         TipoPercepcion = s.First().TipoPercepcion,
                         Concepto = s.First().Concepto,
                         Clave = s.First().Clave,
                         ImporteGravado = s.Sum(c => c.ImporteGravado),
                         ImporteExento = s.Sum(c => c.ImporteExento),
                     }).ToList();
                    }
                    else
                    {
                        // Otherwise there is one line per TipoPercepcion, with concepts joined in
                        // row order; for example, Sueldo and Bono become "Sueldo + Bono". Clave
                        // comes from the first row. Groups keep the order in which their first row
                        // appears.
                        r = r.GroupBy(l => l.TipoPercepcion)
                     .Select(s => new Common.src.Model.Nomina._1_1.PercepcionModel
                     {
                         TipoPercepcion = s.First().TipoPercepcion,
                         Concepto = string.Join(" + ", s.Select(ss=>ss.Concepto)),
                         Clave = s.First().Clave,
                         ImporteGravado = s.Sum(c => c.ImporteGravado),
                         ImporteExento = s.Sum(c => c.ImporteExento),
                     }).ToList();
                    }

                }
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
            // Both sets are released only when both are non-null; if either is already null,
            // neither is touched.
            if (_percepcion != null && _percepciones != null)
            {
                _percepcion.ToList().Clear();
                _percepciones.ToList().Clear();


                _percepcion = null;
                _percepciones = null;
            }
        }
    }
}
