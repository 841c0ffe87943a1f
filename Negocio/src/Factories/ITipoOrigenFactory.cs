/*
 * Selects an IManager based on the given ParametrosManagerCSReporter settings.
 */
using Negocio.src.Builder;
using Negocio.src.Impl;

namespace Negocio.src.Factories
{
    public interface ITipoOrigenFactory
    {
        IManager select(ParametrosManagerCSReporter parametrosManagerCSReporter);
    }
}
