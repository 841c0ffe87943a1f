/*
 * Maps metadata held by a builder into a Metadata entity with MetadataExtension.Maping and hands
 * it to LoadMetadata over the constructor's connection. load and loadAsync read from the SAT
 * builder and call the synchronous Load. loadLocalAsync reads from the optional local builder and
 * awaits LoadAsync. Unlike the other loaders, missing inputs raise NullReferenceException instead
 * of being logged.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Entidades.Metadatos;
using Common.src.Enum;
using Negocio.src.Builder;
using Negocio.src.Impl.CFDI.MetadataAdapter;
using Negocio.src.Mappers;

namespace Negocio.src.Impl.Manager.LoadManager
{
  public class LoadMetadataData : ILoadManager
  {
    private ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;
    private ParametrosManagerCSReporterLocalBuilder _parametrosLocalCSReporter;
    private IDbConnection _connection;

    public LoadMetadataData(IDbConnection connection, ParametrosManagerCSReporterSATBuilder parametrosCSReporter,
      ParametrosManagerCSReporterLocalBuilder parametrosLocalCSReporter = null)
    {
      _parametrosCSReporter = parametrosCSReporter;
      _parametrosLocalCSReporter = parametrosLocalCSReporter;
      _connection = connection;
    }

    public void load()
    {
      Metadata metadatos = null;

      // Both the metadata and the builder's own connection must be non-null. The load itself still
      // uses the connection passed to the constructor.
      if (_parametrosCSReporter.getCFDIMetaWSSat() == null)
      {
        throw new NullReferenceException();
      }

      if (_parametrosCSReporter.getConnection() == null)
      {
        throw new NullReferenceException();
      }

      metadatos = MetadataExtension.Maping(_parametrosCSReporter.getCFDIMetaWSSat());
      var load = new LoadMetadata(_connection, _parametrosCSReporter.Configuracion);
      load.Load(metadatos);
    }

    /// <summary>
    /// This method has no await, so it runs to completion synchronously, and any exception is
    /// stored in the returned task rather than thrown at the call.
    /// </summary>
    public async Task loadAsync()
    {
      if (_parametrosCSReporter.getCFDIMetaWSSat() == null)
      {
        throw new NullReferenceException();
      }

      if (_parametrosCSReporter.getConnection() == null)
      {
        throw new NullReferenceException();
      }

      var metadatos = MetadataExtension.Maping(_parametrosCSReporter.getCFDIMetaWSSat());
      var load = new LoadMetadata(_connection, _parametrosCSReporter.Configuracion);
      load.Load(metadatos);
    }

    /// <summary>
    /// Needs the local builder passed to the constructor. If it was left null, the first check
    /// itself throws NullReferenceException inside the returned task.
    /// </summary>
    public async Task loadLocalAsync()
    {
      if (_parametrosLocalCSReporter.getMetadata() == null)
      {
        throw new NullReferenceException();
      }

      if (_parametrosLocalCSReporter.getConnection() == null)
      {
        throw new NullReferenceException();
      }

      var metadatos = MetadataExtension.Maping(_parametrosLocalCSReporter.getMetadata());
      var load = new LoadMetadata(_connection, _parametrosLocalCSReporter.configuracion);
      await load.LoadAsync(metadatos);
    }
  }
}
