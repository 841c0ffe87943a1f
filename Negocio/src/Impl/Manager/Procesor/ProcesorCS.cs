/*
 * Declares an internal class whose only member is an empty parameterless constructor.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Builder;
using Negocio.src.Impl.CFDI;

namespace Negocio.src.Impl.Manager.Procesor
{
    class ProcesorCS
    {
        public ProcesorCS()
        {
        }
    }
}
