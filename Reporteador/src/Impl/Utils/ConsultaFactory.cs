/*
 * Fetches the CIEC download consultations through the SAT web-service consultation service and
 * exposes them as consultasCIEC on a ProcedenciaModel. getAllAsync runs the query on the thread
 * pool and keeps the result in a field until Dispose drops it.
 */
using Negocio.src.Contratos.Certificados;
using Negocio.src.Servicio.Certificados;
using Common.src.Model;
using Common.src.Model.Certificados;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.src.Repositorios.Pagos;
using Aspose.Cells;
using Common.src.Enum;
using Common.src.Model.Pago;


using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;

namespace Reporteador.src.Impl.Utils
{
  public class ConsultaFactory : IProcedenciaFactory
  {

    private ParametrosBusquedaSQL _ParametrosBusquedaSQL;
    private IConsultasWSSATService _consultaService;
    private IEnumerable<ConsultaWSSATModel> _listaConsulta;
    private readonly IDbConnection _connection;
    private Configuracion _configuracion;

    /// <summary>
    /// The connection and configuration are kept only to build a ConsultasWSSATService when none is
    /// injected.
    /// </summary>
    public ConsultaFactory(ParametrosBusquedaSQL parametrosBusquedaSQL, IDbConnection connection, Configuracion configuracion, IConsultasWSSATService consultaService = null)
    {
      _connection = connection;
      _configuracion = configuracion;
      _ParametrosBusquedaSQL = parametrosBusquedaSQL;
      _consultaService = consultaService ?? new ConsultasWSSATService(_connection, _configuracion);
    }

    /// <summary>
    /// This Dispose only drops the reference to the cached list and does not force a garbage
    /// collection.
    /// </summary>
    public void Dispose()
    {
      if (_listaConsulta != null)
      {
        _listaConsulta.ToList().Clear();
        _listaConsulta = null;
      }
    }

    public ProcedenciaModel getAll()
    {
      throw new Exception();
    }

    public async Task<ProcedenciaModel> getAllAsync()
    {
      ProcedenciaModel procedencia = new ProcedenciaModel();

      // Task.Run and ConfigureAwait(false) let ProcedenciaFactory block on .Result without
      // waiting on its own synchronization context.
      _listaConsulta = await Task.Run(async () => await _consultaService.findAllCIECAsync(_ParametrosBusquedaSQL)).ConfigureAwait(false);
      // The service result is passed through unchecked, so a null result gives a null
      // consultasCIEC.
      procedencia.consultasCIEC = _listaConsulta;
      return procedencia;
    }
  }
}
