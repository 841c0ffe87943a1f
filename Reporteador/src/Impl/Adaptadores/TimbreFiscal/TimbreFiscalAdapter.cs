/*
 * Keeps the stamp records of one search so the report mappers can get the stamp of each CFDI by
 * uuid. loadAll fills the set from the service using the procedencia string and search parameters
 * given to the constructor. extraerQuick searches that set and returns null while it is not
 * loaded, while extraerSlow skips the set and asks the service for each uuid. Dispose clears the
 * set, and since the class implements IDisposable it fits a using block.
 */
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Negocio.Servicio;
using Common.src.Model;
using Common.src.Model.Parametros;

namespace Reporteador.src.Impl.Adaptadores.TimbreFiscal
{
    /// <summary>
    /// Stamp (TimbreFiscalDigital) of each CFDI for the report mappers, loaded once for the search
    /// and then looked up by uuid, like the other adapters of Impl/Adaptadores.
    /// </summary>
    public class TimbreFiscalAdapter : IDisposable
    {
        private readonly ITimbreFiscalService _timbreFiscalService;
        private string _tipoProcedencia;
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;
        /// <summary>
        /// Null before loadAll and after Dispose; only extraerQuick reads it.
        /// </summary>
        private IEnumerable<TimbreFiscalModel> _timbres = null;

        public TimbreFiscalAdapter(IDbConnection connection, Configuracion configuracion,
            Common.src.Enum.TipoProcedencia tipoProcedencia,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            ITimbreFiscalService timbreFiscalService = null)
        {
            _tipoProcedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;
            // Uses the injected service when one is given, else a TimbreFiscalService on the
            // connection and configuration.
            _timbreFiscalService = timbreFiscalService ?? new TimbreFiscalService(connection, configuracion);
        }

        public void loadAll()
        {
            _timbres = _timbreFiscalService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
        }

        public TimbreFiscalModel extraerQuick(string uuid)
        {
            TimbreFiscalModel r = null;
            if (_timbres != null)
            {
                r = _timbreFiscalService.getListWhereFirstOrDefault(_timbres, uuid, _tipoProcedencia);
            }
            return r;
        }

        /// <summary>
        /// Asks the service directly, without the preloaded set.
        /// </summary>
        public TimbreFiscalModel extraerSlow(string uuid)
        {
            // Works whether or not loadAll ran, since it never touches _timbres.
            return _timbreFiscalService.getListByUUIDAndProcedenciaCFDI(uuid, _tipoProcedencia);
        }

        public void Dispose()
        {
            _timbres = null;
        }
    }
}
