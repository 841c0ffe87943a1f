/*
 * Processes a list of XML file paths over a database connection, in blocking and Task forms, and
 * exposes a ResumenDescargaTotal summary.
 */
using Common.src.Model;
using Common.src.Model.Catalogos;
using Negocio.src.Models.Builders;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace TalleVex.src.Impl
{
    public interface IProcesarImpl
    {
        void procesar(IDbConnection connection, List<string> listPathXML, bool isImportacionMasiva, string UUIDConsulta = null, bool isMetadata = false, IEnumerable<LogoModel> logoModels = null, ConsultaParametrosCS consultaParametrosCS = null);
        /// <summary>
        /// Callers that pass the third flag by name must use isExportacionMasiva here but
        /// isImportacionMasiva in procesar; by position the two are the same.
        /// </summary>
        Task procesarAsync(IDbConnection connection, List<string> listPathXML, bool isExportacionMasiva, string UUIDConsulta = null, bool isMetadata = false, IEnumerable<LogoModel> logoModels = null, ConsultaParametrosCS consultaParametrosCS = null);
        ResumenDescargaTotal getResumenDesgarTotal();
    }
}
