/*
 * Stores an already-built Metadata object for a CFDI through a MetadataService, with no mapping
 * step, unlike the other loaders. A null object is skipped, and any error is logged rather than
 * thrown.
 */
using Common.Loggin;
using Common.src.Entidades.Metadatos;
using Common.src.Model.Configuraciones;
using Negocio.src.Servicio.Metadata_;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.MetadataAdapter
{
    public class LoadMetadata
    {
        private IDbConnection _conection;

        private MetadataService _metadataService;

        public LoadMetadata(System.Data.IDbConnection connection, Configuracion configuracion, MetadataService metadaService = null)
        {
            _conection = connection;

            // The service is the concrete MetadataService, not an interface; one is created on the
            // connection and configuration when none is given.
            _metadataService = metadaService ?? new MetadataService(_conection, configuracion);
        }

        public void Load(Metadata cfdiMeta)
        {
            try
            {
                if (cfdiMeta != null)
                {
                    _metadataService.add(cfdiMeta);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Eror en cargar los Metadatos | " + ex.Message);
            }
        }

        public async Task LoadAsync(Metadata cfdiMeta)
        {
            try
            {
                if (cfdiMeta != null)
                {
                    // The synchronous add is called here, so all the work finishes before this
                    // method returns and the returned Task is already complete.
                    _metadataService.add(cfdiMeta);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Eror en cargar los Metadatos | " + ex.Message);
            }
        }
    }
}
