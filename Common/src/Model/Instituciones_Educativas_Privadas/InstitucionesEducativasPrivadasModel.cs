/*
 * Holds one private-school record as strings: the student's CURP and name, education level,
 * AutRVOE and payer RFC, plus its own id, version, origin, concept GUID and UUID.
 */
namespace Common.src.Model.Instituciones_Educativas_Privadas
{
    public class InstitucionesEducativasPrivadasModel
    {
        public string IdInstitucionesEducativasPrivadas { get; set; }
        public string Version { get; set; }
        public string CURP { get; set; }
        public string NombreAlumno { get; set; }
        public string NivelEducativo { get; set; }
        public string AutRVOE { get; set; }
        public string RfcPago { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidConcepto { get; set; }
        public string UUID { get; set; }
    }
}
