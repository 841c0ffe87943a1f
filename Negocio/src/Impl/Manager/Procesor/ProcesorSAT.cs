/*
 * Declares an internal class, visible only within its assembly, whose only member is a
 * parameterless constructor that does nothing.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using System.Data.SQLite;
using System.Net.Http;
using Negocio.src.Builder;
using Negocio.src.Impl.CFDI;
using Negocio.src.Impl.WS_SAT;
using WSDescargaMasivaSAT.src;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;

namespace Negocio.src.Impl.Manager.Procesor
{
    class ProcesorSAT
    {
        public ProcesorSAT()
        {
         
        }

    }
}
