using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Common.src.Model;
using Negocio.src.Servicio.CFDI.Comprobante;

namespace Reporteador.src.Impl.Adaptadores.Leyendas
{
    public class LeyendasFiscalesAdapter : IDisposable
    {
        private readonly ILeyendasFiscalesService? _leyendasFiscalesService;
        private readonly ILeyendaService? _leyendaService;
        private readonly Configuracion configuracion;

        /// <summary>
        /// The fiscal-legends set belongs to each instance; the legends set is static, so
        /// constructing a new adapter reloads it for all existing ones.
        /// </summary>
        private IEnumerable<LeyendasFiscalesModel>? _leyendasFiscales;
        private static IEnumerable<LeyendaModel>? _leyendas;
        private string _tipoProcedencia;
        public LeyendasFiscalesAdapter(IDbConnection connection, Configuracion configuracion, Common.src.Enum.TipoProcedencia tipoProcedencia, ILeyendasFiscalesService leyendasFiscalesService = null, ILeyendaService leyendaService = null)
        {
            _tipoProcedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _leyendasFiscalesService = leyendasFiscalesService ?? new LeyendasFiscalesService(connection, configuracion);
            _leyendaService = leyendaService ?? new LeyendaService(connection, configuracion);
            _leyendasFiscales = _leyendasFiscalesService.getAll();
            _leyendas = _leyendaService.getAll();
            // Loading order matters only in that both sets must be filled before extraer runs.
            this.configuracion = configuracion;
        }
        public LeyendasFiscalesModel extraer(string uuid)
        {
            LeyendasFiscalesModel? r = null;
            IEnumerable<LeyendaModel>? l = null;
            try
            {
                if (_leyendasFiscales != null)
                {
                    // Legends are looked up only when a fiscal-legends header matches the UUID and
                    // source; a missing header returns null with no legends attached.
                    r = _leyendasFiscalesService.getListWhereFirstOrDefault(_leyendasFiscales, uuid, _tipoProcedencia);
                    if (r != null)
                    {
                        string? idGuiUuid = r.IdGuidLeyendasFiscales;
                        // Legends are matched by UUID, source and the header's
                        // IdGuidLeyendasFiscales, linking each legend to its own header.
                        l = _leyendaService.getListWhereUUIDAndIdLeyendasFiscalesAndTipoProcedencia(_leyendas, uuid, idGuiUuid, _tipoProcedencia);
                        r._leyendas = l;
                    }
                    if (l != null)
                    {
                        l = null;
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
        /// <summary>
        /// Only this instance's fiscal-legends set is released here; the static legends set stays
        /// loaded for other instances.
        /// </summary>
        public void Dispose()
        {
            if (_leyendasFiscales != null)
            {
                _leyendasFiscales.ToList().Clear();
                _leyendasFiscales = null;
                // Forces a full collection after releasing the set, which pauses the whole
                // process and runs on every Dispose.
                GC.WaitForPendingFinalizers();
                GC.Collect(2);
            }
        }

    }
}
