/*
 * Disposable generator contract with a standard and a custom generation method, each returning
 * bool.
 */
using Reporteador.src.Parametros;
using System;

namespace Reporteador.src.Impl
{
    public interface IGeneraradorReporteImpl : IDisposable
    {
        bool generar();

        bool generarPersonalizado();
    }
}
