/*
 * Delegates orchestration to a manager that TipoProcedenciaFactory chooses from the stored
 * parameters. Each orquestar or orquestarAsync call builds a new factory, selects a manager,
 * stores it in _manager and runs it. isBloqueado therefore reflects whichever manager the latest
 * run selected.
 */
using Common.Loggin;
using Common.src.Model.Configuraciones;
using Negocio.src.Builder;
using Negocio.src.Factories;
using Polly;
using Polly.Retry;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.Manager
{
    public class CSReporterManager : IManager
    {

        /// <summary>
        /// Null until the first orquestar or orquestarAsync call, and replaced on every later call.
        /// </summary>
        private IManager _manager;
        private ParametrosManagerCSReporter _parametrosManagerCSReporter = null;
        private IDbConnection _connection = null;

             

        public CSReporterManager(ParametrosManagerCSReporter parametrosManagerCSReporter, IDbConnection connection)
        {
            this._parametrosManagerCSReporter = parametrosManagerCSReporter;
            this._connection = connection;
        }



        /// <summary>
        /// Returns false while no manager has been selected; after that it forwards to the selected
        /// manager.
        /// </summary>
        public bool isBloqueado()
        {
            bool isBloqueado = false;

            if(_manager != null)
            {
                isBloqueado = _manager.isBloqueado();
            }

            return isBloqueado;
        }

        public void orquestar()
        {
 
           
            TipoProcedenciaFactory tipoProcedenciaFactory = new TipoProcedenciaFactory();

            this._manager = tipoProcedenciaFactory.select(_parametrosManagerCSReporter);


            this._manager.isBloqueado();

            this._manager.orquestar();

         }

        public async Task orquestarAsync()
        {
           
           
            TipoProcedenciaFactory tipoProcedencia = new TipoProcedenciaFactory();

            this._manager = tipoProcedencia.select(_parametrosManagerCSReporter);

            this._manager.isBloqueado();

            // Awaited, so the returned task completes only after the selected manager finishes.
            await this._manager.orquestarAsync();

     
        }
    }
}
