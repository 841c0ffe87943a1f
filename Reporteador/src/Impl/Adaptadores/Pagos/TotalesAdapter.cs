/*
 * Returns the single totals row of one payment id and UUID for a given source type. All totals of
 * that source type are loaded once in the constructor. Each extraer call asks the totals service
 * to filter the cached list and keeps only the first match, and Dispose drops the cache.
 */
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Servicio.CFDI.PagoService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Pagos
{
    public class TotalesAdapter : IDisposable
    {
        private readonly ITotalesService _totalesService;
        private readonly Configuracion configuracion;
        private IEnumerable<TotalesModel> _totales;
        private string _tipoProcedencia;
        /// <summary>
        /// Constructor para inicializar los parametros del adapatador
        /// </summary>
        public TotalesAdapter(IDbConnection connection, Configuracion configuracion, TipoProcedencia tipoProcedencia,
                                  ITotalesService totalesService = null)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);

            _totalesService = totalesService ?? new TotalesService(connection, configuracion);
            // One read at construction; every extraer call afterwards filters this same list.
            _totales = _totalesService.getAllProcedenciaCFDI(_tipoProcedencia);
            this.configuracion = configuracion;
        }

        public TotalesModel extraer(string idPagos, string uuid)
        {
            TotalesModel pagos = null;
            try
            {
                // Keeps the first matching row, and no match gives null. A null list from the
                // service would make FirstOrDefault throw ArgumentNullException, which the catch
                // passes on.
                pagos = _totalesService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(_totales, uuid, idPagos, _tipoProcedencia).FirstOrDefault();
            }
            catch (Exception)
            {
                throw;
            }

            return pagos;
        }
        public void Dispose()
        {
            if (_totales != null)
            {
                _totales.ToList().Clear();
                _totales = null;
            }
        }


    }
}
