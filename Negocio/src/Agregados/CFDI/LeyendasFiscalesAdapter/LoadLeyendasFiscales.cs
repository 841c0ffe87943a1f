/*
 * Stores a leyendas-fiscales complement as one parent record followed by its individual leyenda
 * entries. When the complement is present, it receives a new GUID, is mapped with the document
 * UUID, origin and comprobante id, and is saved through a LeyendasFiscalesService built for that
 * call. LoadLeyenda then stores each child entry under the parent's GUID. The parent is saved
 * before its children, which carry its GUID as their link. Failures are logged and never reach the
 * caller, and a null complement stores nothing.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using AccesoDatos.src.Contratos;
using AccesoDatos.src.Repositorios;
using CFDI.src.Complementos.LeyendasFiscales;
using Negocio.src.Contratos;
using Negocio.src.Mapping.CFDIApi;
using Negocio.src.Servicio.CFDI.Comprobante;

namespace Negocio.src.Agregados.CFDI.LeyendasFiscalesAdapter
{
    public class LoadLeyendasFiscales
    {

        IDbConnection _conection;
        private readonly Configuracion configuracion;
        private ILeyendasFiscalesService _leyendasFiscalesService;
        private ILeyendasFiscalesRepository _leyendasFiscalesRepository;

        /// <summary>
        /// The optional argument is typed as a repository and kept in its own field; the saving
        /// done in load and loadAsync goes through a LeyendasFiscalesService created on each call.
        /// </summary>
        public LoadLeyendasFiscales(IDbConnection connection, Configuracion configuracion, ILeyendasFiscalesRepository leyendasFiscalesService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _leyendasFiscalesRepository = leyendasFiscalesService != null ? leyendasFiscalesService : new LeyendasFiscalesRepository(_conection, configuracion);
        }

        public void load(LeyendasFiscales leyendasFiscalesCFDI, string UUID, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            try
            {
                string idGuidLeyendasFiscales = "";
                if (leyendasFiscalesCFDI != null)
                {
                    idGuidLeyendasFiscales = Guid.NewGuid().ToString();
                    var leyendasFiscales = LeyendasFiscalesExtencion.MapingCFDIToModel(leyendasFiscalesCFDI, idGuidLeyendasFiscales, UUID, TipoProcedencia, idGuidComprobante);
                    // A new service on the shared connection is built on each call, replacing
                    // whatever the field held before.
                    _leyendasFiscalesService = new LeyendasFiscalesService(_conection, configuracion);
                    _leyendasFiscalesService.add(leyendasFiscales);

                    // LoadLeyenda logs and swallows its own errors, so a failing child entry never
                    // reaches the catch below; only mapping or saving the parent does.
                    LoadLeyenda loadLeyenda = new LoadLeyenda(_conection, configuracion);
                    loadLeyenda.load(leyendasFiscalesCFDI?.getLeyendas(), idGuidLeyendasFiscales, UUID, TipoProcedencia);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar leyendas fiscales en LoadLeyendasFiscales | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(LeyendasFiscales leyendasFiscalesCFDI, string UUID, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            try
            {
                string idGuidLeyendasFiscales = "";
                if (leyendasFiscalesCFDI != null)
                {
                    Guid guid = Guid.NewGuid();
                    idGuidLeyendasFiscales = guid.ToString();
                    var leyendasFiscales = LeyendasFiscalesExtencion.MapingCFDIToModel(leyendasFiscalesCFDI, idGuidLeyendasFiscales, UUID, TipoProcedencia, idGuidComprobante);
                    _leyendasFiscalesService = new LeyendasFiscalesService(_conection, configuracion);
                    await _leyendasFiscalesService.addAsync(leyendasFiscales);

                    LoadLeyenda loadLeyenda = new LoadLeyenda(_conection, configuracion);
                    // Awaited only after the parent's addAsync has completed, keeping the same
                    // parent-then-children order as load.
                    await loadLeyenda.loadAsync(leyendasFiscalesCFDI?.getLeyendas(), idGuidLeyendasFiscales, UUID, TipoProcedencia);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar leyendas fiscales en LoadLeyendasFiscales | " + ex.Message, TipoLog.LOG_INFO);
            }

        }
    }
}
