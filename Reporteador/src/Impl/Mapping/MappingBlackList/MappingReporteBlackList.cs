/*
 * Builds report parameters for black-listed taxpayers. Each taxpayer model is wrapped in a
 * ParametrosBlackList. When the taxpayer has an IdGuidContribuyente, its Creditos, Locaalizaciones
 * and OperacionesInexistentes are filled from three adapters, each keyed by that id. All three
 * adapters share the connection and configuration given to the constructor, and get gathers the
 * entries into one ParametrosReporteBuilder.
 */
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using System.Collections.Generic;
using Reporteador.src.Mapping;
using System.Data;
using System.Collections;
using Reporteador.src.Parametros;
using Common.src.Model.BlackList;
using Reporteador.src.Impl.Adaptadores.BlackList;
using System.Linq;


namespace Reporteador.src.Impl.Mapping.MappingBlackList
{
    public class MappingReporteBlackList : IMappingReporte
    {
        /// <summary>
        /// Source taxpayers. This is null after the parameterless constructor, and then get returns
        /// an empty list.
        /// </summary>
        IEnumerable<BlackContribuyentesModel> _contribuyentes;

        IDbConnection _connection;
        CreditosAdapter _creditosAdapter = null;
        LocalizacionAdapter _localizacionAdapter = null;
        OperacionAdapter _operacionAdapter = null;

        /// <summary>
        /// Creates the three detail adapters over the same connection and configuration, passing
        /// null as each one's third argument.
        /// </summary>
        public MappingReporteBlackList(IDbConnection connection, Configuracion configuracion, IEnumerable<BlackContribuyentesModel> contribuyentes)
        {
            _connection = connection;
            _contribuyentes = contribuyentes;

            _creditosAdapter = new CreditosAdapter(connection, configuracion, null);
            _localizacionAdapter = new LocalizacionAdapter(connection, configuracion, null);
            _operacionAdapter = new OperacionAdapter(connection, configuracion, null);
        }

        public MappingReporteBlackList() { }

        /// <summary>
        /// Returns one ParametrosBlackList per taxpayer, in input order. A taxpayer with a null id
        /// is still added, only without details. For example, three taxpayers with one null id give
        /// three entries, and two of them have details loaded.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();
            List<ParametrosBlackList> lParametrosBlackList = new List<ParametrosBlackList>();

            if(_contribuyentes != null)
            {
                foreach(BlackContribuyentesModel contribuyente in _contribuyentes)
                {
                    ParametrosBlackList parametrosBlack = new ParametrosBlackList();
                    parametrosBlack.Contribuyentes = contribuyente;

                    string id = contribuyente.IdGuidContribuyente;

                    // The details are looked up only by id, so without an id there is nothing to
                    // query.
                    if (id != null)
                    {
                        List<BlackCreditosModel> creditos = extraerCreditos(id);
                        List<BlackLocalizacionesModel> localizaciones = extrarLocalizaciones(id);
                        List<BlackOperacionesInexistentesModel> operaciones = extrarOperaciones(id);

                        if (creditos != null)
                        {
                            parametrosBlack.Contribuyentes.Creditos = creditos;
                        }
                        if (localizaciones != null)
                        {
                            parametrosBlack.Contribuyentes.Locaalizaciones = localizaciones;
                        }
                        if (operaciones != null)
                        {
                            parametrosBlack.Contribuyentes.OperacionesInexistentes = operaciones;
                        }
                    }
                    lParametrosBlackList.Add(parametrosBlack);
                }
            }
            

            parametrosReporteBuilder.ParametrosBlackLists = lParametrosBlackList;

            return parametrosReporteBuilder;
        }

        /// <summary>
        /// Runs the credits lookup for one taxpayer id and copies the adapter's sequence into a
        /// list. The locations and operations methods below do the same with their own adapters.
        /// </summary>
        public List<BlackCreditosModel> extraerCreditos(string id)
        {
            return _creditosAdapter.extraer(id).ToList();
        }

        public List<BlackLocalizacionesModel> extrarLocalizaciones(string id)
        {
            return _localizacionAdapter.extraer(id).ToList();
        }

        public List<BlackOperacionesInexistentesModel> extrarOperaciones(string id)
        {
            return _operacionAdapter.extraer(id).ToList();
        }

        /// <summary>
        /// Does no work, so the connection passed in is not closed here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
