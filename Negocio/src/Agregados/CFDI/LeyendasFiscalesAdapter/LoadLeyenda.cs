/*
 * Stores a list of leyenda entries as separate records, each linked to a parent leyendas-fiscales
 * id and to the document UUID. For every entry a new GUID is created, the CFDI object is mapped to
 * a model with that GUID and the shared ids, and the model is passed to the leyenda service, one
 * entry at a time in list order. Errors are logged and not passed on. Entries stored before a
 * failure remain, the rest are skipped, and the caller sees no exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using CFDI.src.Complementos.LeyendasFiscales;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using Negocio.src.Servicio.CFDI.Comprobante;

namespace Negocio.src.Agregados.CFDI.LeyendasFiscalesAdapter
{
    public class LoadLeyenda
    {

        IDbConnection _conection;
        private readonly Configuracion configuracion;
        /// <summary>
        /// Chosen once in the constructor and reused for every entry of every call.
        /// </summary>
        private ILeyendaService _leyendaService;

        public LoadLeyenda(IDbConnection connection, Configuracion configuracion, ILeyendaService leyendaService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;

            // Without an injected service, a LeyendaService is built on the same connection and
            // configuration.
            _leyendaService = leyendaService != null ? leyendaService : new LeyendaService(_conection, configuracion);
        }

        internal void load(List<Leyenda> leyendaCFDI, string idGuidLeyendasFiscales, string UUID, TipoProcedencia TipoProcedencia)
        {
            try
            {
                foreach (var x in leyendaCFDI)
                {
                    // Each entry gets its own id, while all entries of one call share
                    // idGuidLeyendasFiscales, which ties them to their parent.
                    Guid guid = Guid.NewGuid();

                    var leyenda = LeyendaExtension.MapingCFDIToModel(x, guid.ToString(), idGuidLeyendasFiscales, UUID, TipoProcedencia);
                    // A service injected through the constructor is the one used for storing.
                    _leyendaService = _leyendaService ?? new LeyendaService(_conection, configuracion);
                    _leyendaService.add(leyenda);

                }
            }
            catch (Exception ex)
            {
                // A null list fails at the foreach and also ends here, so nothing is rethrown in
                // that case either.
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
        }
        internal async Task loadAsync(List<Leyenda> leyendaCFDI, string idGuidLeyendasFiscales, string UUID, TipoProcedencia TipoProcedencia)
        {
            try
            {
                foreach (var leyenda in leyendaCFDI)
                {
                    Guid guid = Guid.NewGuid();

                    var leyenda_ = LeyendaExtension.MapingCFDIToModel(leyenda, guid.ToString(), idGuidLeyendasFiscales, UUID, TipoProcedencia);
                    _leyendaService = _leyendaService ?? new LeyendaService(_conection, configuracion);
                    await _leyendaService.addAsync(leyenda_);

                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
