/*
 * Stores the local-taxes node of a CFDI as a parent record, then stores its transferred and
 * withheld taxes as child records. The parent gets a fresh GUID, and that GUID is handed to both
 * child loaders as their parent id, which links the rows. The parent is added before any child,
 * and transferred taxes are loaded before withheld ones.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using CFDI.src;
using Negocio.src.Contratos.Impuesto_locales2;
using Negocio.src.Mappers.CFDIApi.Impuestos_Locales;
using Negocio.src.Servicio.Impuestos_locales;
using Negocio.src.Contratos;

namespace Negocio.src.Impl.CFDI.ImpuestosLocalesAdapter
{
    public class LoadImpuestoLocales
    {
        private IDbConnection _conection;
        /// <summary>
        /// Kept so the child loaders created in load and loadAsync use the same configuration as
        /// this instance.
        /// </summary>
        private readonly Configuracion configuracion;

        private IImpuestoLocalService _impuestoLocalService;

        /// <summary>
        /// Only the parent-record service can be injected. The child loaders are created inside
        /// each call on the same connection, so an injected service here does not reach them.
        /// </summary>
        public LoadImpuestoLocales(IDbConnection connection, 
            Configuracion configuracion, IImpuestoLocalService impuestoLocalService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _impuestoLocalService = impuestoLocalService ?? new ImpuestoLocalService(connection, configuracion);
        }

        /// <summary>
        /// A null node stores nothing. idGuidComprobante links the parent record to its voucher,
        /// and the GUID created below links the children to the parent.
        /// </summary>
        public void load(ImporteImpuesto ImporteLocal, TipoProcedencia TipoProcedencia, string UUID, 
            string idGuidComprobante)
        {
            if(ImporteLocal!=null)
            {
                // A new id is created on every call, so loading the same node twice creates two
                // separate parents.
                var idGuidLocal = Guid.NewGuid().ToString();
                var local = ImpuestoLocalExtension.MapingCFDIToModel(ImporteLocal,TipoProcedencia, UUID,idGuidLocal ,idGuidComprobante );
                _impuestoLocalService.add(local);

                // Null and empty lists are skipped here, although the child loaders also guard
                // against both.
                if (ImporteLocal.getTrasladados() != null)
                {
                    if (ImporteLocal.getTrasladados().Count() > 0)
                    {
                        var loadTrasladado = new LoadImpuestosLocalTrasladado(_conection, configuracion);
                        loadTrasladado.load(ImporteLocal.getTrasladados(), TipoProcedencia, UUID, idGuidLocal);
                    }
                }

                if (ImporteLocal.getRetenidos() != null)
                {
                    if (ImporteLocal.getRetenidos().Count() > 0)
                    {
                        var loadRetenidos = new LoadImpuestoLocalRetenidos(_conection, configuracion);
                        loadRetenidos.load(ImporteLocal.getRetenidos(), TipoProcedencia, UUID, idGuidLocal);
                    }
                }
            }
        }

        /// <summary>
        /// Same order as load, with each step awaited, so the parent insert finishes before any
        /// child insert starts.
        /// </summary>
        public async Task loadAsync(ImporteImpuesto ImporteLocal, TipoProcedencia TipoProcedencia, string UUID,
            string idGuidComprobante)
        {
            if (ImporteLocal != null)
            {
                var idGuidLocal = Guid.NewGuid().ToString();
                var local = ImpuestoLocalExtension.MapingCFDIToModel(ImporteLocal, TipoProcedencia, UUID, idGuidLocal, idGuidComprobante);
                await _impuestoLocalService.addAsync(local);

                if (ImporteLocal.getTrasladados() != null)
                {
                    if (ImporteLocal.getTrasladados().Count() > 0)
                    {
                        var loadTrasladado = new LoadImpuestosLocalTrasladado(_conection, configuracion);
                        await loadTrasladado.loadAsync(ImporteLocal.getTrasladados(), TipoProcedencia, UUID, idGuidLocal);
                    }
                }

                if (ImporteLocal.getRetenidos() != null)
                {
                    if (ImporteLocal.getRetenidos().Count() > 0)
                    {
                        var loadRetenidos = new LoadImpuestoLocalRetenidos(_conection, configuracion);
                        await loadRetenidos.loadAsync(ImporteLocal.getRetenidos(), TipoProcedencia, UUID, idGuidLocal);
                    }
                }
            }
        }
    }
}
