/*
 * Loads every ImpuestosTrasladadosModel record through a service and answers per-UUID lookups
 * filtered by UUID and source type. The loaded set is held in a static field, so all instances
 * share it. Each new adapter reloads it for the others, and Dispose on any instance empties it for
 * all of them until the next lookup reloads it.
 */
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Negocio.Servicio;
using Common.src.Entidades;
using Negocio.src.Mappers.Listados;
using Common.src.Model;

namespace Reporteador.src.Impl.Adaptadores.Impuestos.Traslados
{
  public class ImpuestosTrasladadosAdapter : IDisposable
  {
    private readonly IImpuestoTrasladadoService? _impuestoTrasladadoService;
    private readonly Configuracion configuracion;
    private static IEnumerable<ImpuestosTrasladadosModel>? _impuestosTrasladados;
    private string _tipoProcedencia;
        public ImpuestosTrasladadosAdapter(IDbConnection connection, Common.src.Enum.TipoProcedencia tipoProcedencia, Configuracion configuracion, IImpuestoTrasladadoService impuestoTrasladadoService = null)
        {
            _tipoProcedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _impuestoTrasladadoService = impuestoTrasladadoService ?? new ImpuestoTrasladadoService(connection, configuracion);
            _impuestosTrasladados = _impuestoTrasladadoService.getAll();
            this.configuracion = configuracion;
        }
    public IEnumerable<ImpuestosTrasladadosModel>? extraer(string uuid)
    {
            IEnumerable<ImpuestosTrasladadosModel>? r = null;
      try
      {
                // Reloads the shared set when it is null, for example after another instance's
                // Dispose, and stores it back for later calls.
                var impuestos = _impuestosTrasladados ?? (_impuestosTrasladados = _impuestoTrasladadoService.getAll());
                // Filtering by UUID and the numeric-string source type is left to the service.
                r = _impuestoTrasladadoService.getListWhereUUIDAndTipoProcedencia(impuestos, uuid, _tipoProcedencia);
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {

      }

      return r;
    }
    public void Dispose()
    {
      if (_impuestosTrasladados != null)
      {
                _impuestosTrasladados.ToList().Clear();
                _impuestosTrasladados = null;
      }
    }
  }
}
