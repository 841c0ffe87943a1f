/*
 * Loads all MetadatosModel records through a metadata service when the adapter is constructed, and
 * resolves one record per UUID from that set. No source type is involved here, so lookups filter
 * by UUID only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Dynamic;
using Common.src.Model.Configuraciones;
using Negocio.src.Servicio.Metadata_;
using Negocio.src.Contratos.Metadata_;

namespace Reporteador.src.Impl.Adaptadores.Metadatos
{
    public class MetadatosAdapter : IDisposable
  {
    private readonly IMetadataService _metadataService;
    private IEnumerable<Common.src.Model.Metadata.MetadatosModel> comprobantes;

    public MetadatosAdapter(IDbConnection connection, Configuracion configuracion, IMetadataService metadataService = null)
    {

      _metadataService = metadataService ?? new MetadataService(connection, configuracion);
      // The full set is fetched once here, and every extraer call reuses it.
      comprobantes = _metadataService.getAll();
    }

    public Common.src.Model.Metadata.MetadatosModel extraer(string uuid)
    {
            Common.src.Model.Metadata.MetadatosModel r = null;
      try
      {
        r = _metadataService.getListWhereFirstOrDefault(comprobantes, uuid);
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
            if (comprobantes != null)
            {
                comprobantes.ToList().Clear();
                // After this, extraer passes a null set to the service.
                comprobantes = null;
            }
        }
  }
}
