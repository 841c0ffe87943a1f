/*
 * Entry point for one validation: a call turns the validation parameters into a status result.
 */
using APIValidarRFCSAT.src.Models_;

namespace APIValidarRFCSAT.src.Impl
{
    public interface IEstatusRFCImpl
    {
        IValidarRFCEstatus consultar(ParametrosValidar ParametrosValidar);
    }
}
