/*
 * One subcontracting entry: labor RFC and time percentage as text, tied to an employee GUID.
 */
namespace Common.src.Model.Nomina._1_2
{
    public class SubContratacionModel
    {
        public string UUID { get; set; }
        public string RFCLaboral { get; set; }
        public string PorcentajeTiempo { get; set; }
        public string IdGuidEmpleado { get; set; }
    }
}
