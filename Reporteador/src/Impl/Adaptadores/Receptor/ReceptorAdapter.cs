/*
 * Looks up the recipient record of an invoice UUID, either from a cached list or straight through
 * the recipient service. The constructor stores the source type and search parameters but loads
 * nothing. One of the three load methods fills the cache, and the quick lookups search it,
 * returning null while it is empty. extraerSlow asks the service directly and never touches the
 * cache.
 */
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Retencion;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Servicio.Retencion;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Receptor
{
    /// <summary>
    /// Holds the invoice recipients. Each instance keeps its own list, so the load method it
    /// called last decides which rows it searches.
    /// </summary>
    public class ReceptorAdapter : IDisposable
    {

        private readonly IReceptorService _receptorService;
        private IEnumerable<Common.src.Model.ReceptorModel> _receptores = null;

        private string _tipoProcedencia;

        /// <summary>
        /// Used only by loadAll; the other load methods and the lookups ignore it.
        /// </summary>
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;

        public ReceptorAdapter(IDbConnection connection, Configuracion configuracion, TipoProcedencia tipoProcedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, IReceptorService receptorService = null)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);

            _parametrosBusquedaSQL = parametrosBusquedaSQL;
            _receptorService = receptorService ?? new Negocio.Servicio.ReceptorService(connection, configuracion);
        }

        public void loadAll()
        {
            // Loads by source type combined with the stored search parameters.
            _receptores = _receptorService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }

        /// <summary>
        /// Loads by source type only.
        /// </summary>
        public void loadAllProcedencia()
        {
            _receptores = _receptorService.getAllProcedenciaCFDI(_tipoProcedencia);
        }

        public void loadAllSinProcedencia()
        {
            // Loads with no source filter.
            _receptores = _receptorService.getAll();
        }

        public Common.src.Model.ReceptorModel  extraerQuick(string uuid)
        {
            Common.src.Model.ReceptorModel  receptor = null;

            try
            {
                // Without a prior load the cache is null, so the method returns null without
                // calling the service.
                if (_receptores != null)
                {
                    receptor = _receptorService.getListWhereFirstOrDefault(_receptores, uuid, _tipoProcedencia);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return receptor;
        }

        public Common.src.Model.ReceptorModel extraerQuickSinProcedencia(string uuid)
        {
            Common.src.Model.ReceptorModel receptor = null;

            try
            {
                if (_receptores != null)
                {
                    // Calls the service's SinProcedencia search, which still receives the source
                    // type string.
                    receptor = _receptorService.getListWhereFirstOrDefaultSinProcedencia(_receptores, uuid, _tipoProcedencia);

                }
            }
            catch (Exception)
            {
                throw;
            }

            return receptor;
        }

        public Common.src.Model.ReceptorModel extraerSlow(string uuid)
        {
            Common.src.Model.ReceptorModel receptor = null;

            try
            {
                // Skips the cache entirely, so it works before any load and after Dispose, at the
                // cost of one service call per UUID.
                receptor = _receptorService.getListWhereFirstOrDefault(uuid, _tipoProcedencia);
            }
            catch (Exception)
            {
                throw;
            }

            return receptor;
        }

        /// <summary>
        /// Clearing the list makes this instance's cached lookups return null until a reload.
        /// </summary>
        public void Dispose()
        {
            if (_receptores != null)
            {
                _receptores.ToList().Clear();
                _receptores = null;
            }
        }
    }
}
