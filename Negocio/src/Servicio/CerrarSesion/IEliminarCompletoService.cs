/*
 * Declares full cleanup: emptying every database table and the directories, plus counts of stored
 * comprobantes and registered empresas.
 */
namespace Negocio.src.Servicio.CerrarSesion
{
    /// <summary>
    /// EN BASE A ESPECIFICACIONES
    /// </summary>
    public interface IEliminarCompletoService
    {
        bool eliminarTodoCompleto();
        int getTotalComprobantesAlmacenados();
        int getTotalEmpresaRegistradas();
        bool vaciarDatosTodasTablasBD();
        void vaciarDirectorios();
    }
}
