/*
 * Declares a view model with a single cargar method whose body is empty.
 */
namespace TalleVex.src.Impl.Forms.ExportaciónMasiva.LOCAL {
    public class ExportacionMasivaModelView {
        public void cargar() {
        }
    }
}
