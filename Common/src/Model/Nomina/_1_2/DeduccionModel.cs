namespace Common.src.Model.Nomina._1_2
{
    /// <summary>
    /// One deduction of a Nómina 1.2 receipt (entity AccesoDatos.Entities.Nomina.Nomina12.Deduccion).
    /// </summary>
    public class DeduccionModel
    {
        public string UUID { get; set; }
        public string TipoDeduccion { get; set; }
        public string Clave { get; set; }
        public string Concepto { get; set; }
        public double Importe { get; set; }
        public string IdGuidDeducciones { get; set; }
        public string Procedencia { get; set; }
    }
}
