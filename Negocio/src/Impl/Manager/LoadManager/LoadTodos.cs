using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.Manager.LoadManager
{
    public class LoadTodos : ILoadManager
    {
        private IDbConnection _connection;
        private string _folio;
        private readonly Common.src.Model.Configuraciones.Configuracion _configuracion;

        public LoadTodos(IDbConnection connection, string folio, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            _connection = connection;
            _folio = folio;
            this._configuracion = configuracion;
        }
        public void load()
        {
            TodosManager todosManager = new TodosManager(_folio.ToUpper(), _connection, _configuracion);


            todosManager.orquestar();
        }

        public async Task loadAsync()
        {
            TodosManager todosManager = new TodosManager(_folio.ToUpper(), _connection, _configuracion);

            
            await todosManager.orquestarAsync();
        }

        /// <summary>
        /// Runs the same steps as loadAsync: a fresh manager followed by orquestarAsync.
        /// </summary>
        public async Task loadLocalAsync()
        {
            TodosManager todosManager = new TodosManager(_folio.ToUpper(), _connection, _configuracion);

            await todosManager.orquestarAsync();
        }
    }
}
