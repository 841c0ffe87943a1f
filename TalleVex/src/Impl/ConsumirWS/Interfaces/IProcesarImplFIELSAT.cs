/*
 * Extends the processing contract with a pass over CFDIMeta metadata records rather than XML file
 * paths. It offers blocking and Task forms that share one parameter list.
 */
using Common.src.Model.Catalogos;
using Negocio.src.Certificados.EFirma;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using SolsaRen;

namespace TalleVex.src.Impl.ConsumirWS.Interfaces
{
    public interface IProcesarImplFIELSAT : IProcesarImpl
    {
        /// <summary>
        /// Only the connection, the records and the mass-import flag are required. The UUID,
        /// metadata flag, SAT search parameters and logos default to null or false.
        /// </summary>
        void procesarMetadata(IDbConnection connection, IEnumerable<CFDIMeta> listaMetadata, bool isImportacionMasiva
                                  , string UUIDConsulta = null, bool isMetadata = false
                                  , ParametrosBusquedaWSSAT consultaParametrosSAT = null
                                  , IEnumerable<LogoModel> logoModels = null);

        Task procesarMetadataAsync(IDbConnection connection, IEnumerable<CFDIMeta> listaMetadata, bool isImportacionMasiva
                                                   , string UUIDConsulta = null, bool isMetadata = false
                                                   , ParametrosBusquedaWSSAT consultaParametrosSAT = null
                                                   , IEnumerable<LogoModel> logoModels = null);
    }
}
