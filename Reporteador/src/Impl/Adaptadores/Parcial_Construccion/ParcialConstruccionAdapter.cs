/*
 * Finds the partial-construction record of a UUID and attaches its property record. The
 * constructor loads both lists in full. extraer takes the first construction that matches the UUID
 * and source type, then looks up its property by UUID, that construction's guid and the source
 * type. Dispose releases only the construction list and then forces a garbage collection.
 */
using Common.src.Entidades.Parciales_Constrsuccion;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parcial_Construccion;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Parcial_Construccion;
using Negocio.src.Servicio.CFDI.Parcial_Construccion;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Parcial_Construccion
{
    /// <summary>
    /// Loads all partial construction rows and their property rows when constructed. The construction
    /// list belongs to each instance; the property list is static, so each new instance reloads it for every instance.
    /// </summary>
    public class ParcialConstruccionAdapter
    {

        private readonly IParcialConstruccionService _parcialConstruccionService;
        private readonly IParcialConstruccionInmuebleService _inmueble;
        private readonly Configuracion configuracion;
        private string _tipoProcedencia;

        private IEnumerable<ParcialConstruccionModel> _listaParcialContruccion = null;
        private static IEnumerable<ParcialConstruccionInmuebleModel> _listaInmueble = null;
        /// <summary>
        /// Constructor para inicializar el adaptador
        /// </summary>
        public ParcialConstruccionAdapter(IDbConnection connection , Configuracion configuracion , TipoProcedencia tipoProcedencia,
                                        IParcialConstruccionService parcialConstruccionService = null , IParcialConstruccionInmuebleService inmueble = null)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);

            _parcialConstruccionService = parcialConstruccionService ?? new ParcialConstruccionService(connection, configuracion);
            _inmueble = inmueble ?? new ParcialConstruccionInmuebleService(connection, configuracion);
            // Read with getAll, not by source type; the source filter is applied on each lookup
            // instead.
            _listaParcialContruccion = _parcialConstruccionService.getAll();
            _listaInmueble = _inmueble.getAll();
            this.configuracion = configuracion;

        }

        /// <summary>
        /// Metodo para extraer los datos de parciales de construcciones 
        /// </summary>
        public ParcialConstruccionModel extraer(string uuid)
        {
            // Stays null when the cached list is null or when no construction matches the UUID and
            // source.
            ParcialConstruccionModel listConstruccion = null;
            ParcialConstruccionInmuebleModel inmueble = null;
            try
            {
                // After Dispose the list is null, so extraer returns null without calling the
                // service.
                if (_listaParcialContruccion != null)
                {
                    listConstruccion = _parcialConstruccionService.getListWhereFirstOrDefault(_listaParcialContruccion, uuid, _tipoProcedencia);
                    if (listConstruccion != null)
                    {
                        
                        string id = listConstruccion.IdGuidParcialConstruccion;
                        // Keyed by both the UUID and the construction guid, so a property row
                        // attaches only to the construction it belongs to.
                        inmueble = _inmueble.getListWhereFirstOrDefault(_listaInmueble,uuid,id , _tipoProcedencia);
                        // Assigned even when null, so a construction without a property comes back
                        // with _inmueble null.
                        listConstruccion._inmueble = inmueble;

                    }

                    if (inmueble != null)
                    {
                        return listConstruccion;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return listConstruccion;
        }

        public void Dispose()
        {
            if (_listaParcialContruccion != null)
            {
               _listaParcialContruccion.ToList().Clear();
                _listaParcialContruccion = null;
                // Waits for pending finalizers to run, then forces a full collection; the blocking
                // cost falls on the caller of Dispose. The static property list stays referenced.
                GC.WaitForPendingFinalizers();
                GC.Collect();
         

            }
        }

    }
}
