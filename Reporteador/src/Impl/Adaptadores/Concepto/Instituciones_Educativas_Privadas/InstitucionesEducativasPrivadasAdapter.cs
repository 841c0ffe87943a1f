using AccesoDatos.src.Contratos;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Instituciones_Educativas_Privadas;
using Negocio.src.Contratos;
using Negocio.src.Servicio.CFDI.Comprobante;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Concepto.Instituciones_Educativas_Privadas
{
    /// <summary>
    /// Adapter intermedio facilitador para el acceso a datos para la extracción de la información correpondiente al comprobante relacionado de un CFDI
    /// </summary>
    public class InstitucionesEducativasPrivadasAdapter : IDisposable
    {
        /// <summary>
        /// Service that loads and filters the private school complement records.
        /// </summary>
        private Negocio.src.Contratos.IInstitucionesEducativasPrivadasService _institucionesEducativasPrivadasService;

        private readonly Configuracion configuracion;
        /// <summary>
        /// Per instance, so each adapter keeps its own cache loaded for its own
        /// procedencia, and only its own Dispose clears it.
        /// </summary>
        private IEnumerable<InstitucionesEducativasPrivadasModel> _institucionesEducativasPrivadasModel;

        private string _tipoProcedencia;

        public InstitucionesEducativasPrivadasAdapter(IDbConnection connection, TipoProcedencia tipoProcedencia, Configuracion configuracion)
        {
            _institucionesEducativasPrivadasService = new InstitucionesEducativasPrivadasService(connection, configuracion: configuracion);
            // The procedencia is kept as its numeric string form because both the load and the
            // filters take it that way.
            _tipoProcedencia = tipoProcedencia.parceTipoProcedenciaToStringnumero();

            // All records for this procedencia are loaded once here. Later lookups filter this
            // cache by uuid instead of querying again.
            _institucionesEducativasPrivadasModel = _institucionesEducativasPrivadasService.getAllProcedenciaCFDI(_tipoProcedencia);

            this.configuracion = configuracion;
        }

        /// <summary>
        /// extrear las institucciones educativas privadas asociadas a un CFDI
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        /// <exception cref="Common.src.Exceptions.AdvertenciaException"></exception>
        public IEnumerable<InstitucionesEducativasPrivadasModel> extraer(String idConcepto, String uuid)
        {
            IEnumerable<InstitucionesEducativasPrivadasModel> list = null;
            try
            {
                list = _institucionesEducativasPrivadasService.getListWhereUUIDAndIdConceptoAndTipoProcedencia(
                    _institucionesEducativasPrivadasModel, uuid, idConcepto, _tipoProcedencia);
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so callers see the service's own
                // exception.
                throw;
            }
            return list;
        }

        public InstitucionesEducativasPrivadasModel extraerComplemento(String uuid)
        {
            InstitucionesEducativasPrivadasModel list = null;
            try
            {
                // The cache is null after Dispose, so this guard keeps the filter from running on
                // a disposed adapter.
                if(_institucionesEducativasPrivadasModel != null )
                    if (_institucionesEducativasPrivadasModel.Count() > 0)
                        list = _institucionesEducativasPrivadasService.getListWhereFirstOrDefault(
                            _institucionesEducativasPrivadasModel, uuid, _tipoProcedencia);
            }
            catch (Exception)
            {
                throw;
            }
            return list;
        }

        public void Dispose()
        {
            if (_institucionesEducativasPrivadasModel != null)
            {
                // Setting the field to null is what releases this adapter's cache. Afterwards,
                // extraerComplemento returns null.
                _institucionesEducativasPrivadasModel.ToList().Clear();
                _institucionesEducativasPrivadasModel = null;
            }
        }
    }
}
