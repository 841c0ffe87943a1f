/*
 * Opens a PDF for an XML file, either from separate arguments or from one ParametrosPDF object.
 * Only the separate-argument form has an async version.
 */
using Common.src.Model.Catalogos;
using Common.src.Model.PDF;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalleVex.src.Utilerias
{
    public interface IProcessPDF
    {
        /// <summary>
        /// listLogos, fechaCancelacion, motivo and uuidSustuticion may be omitted and default to
        /// null.
        /// </summary>
        void open(string pathXML, string uuid, string status, bool isRetencion, List<LogoModel> listLogos = null, string fechaCancelacion = null, string motivo = null, string uuidSustuticion = null);

        void open(ParametrosPDF parametros);
        Task openAsync(string pathXML, string uuid, string status, bool isRetencion, List<LogoModel> listLogos = null, string fechaCancelacion = null, string motivo = null, string uuidSustuticion = null);
    }
}
