/*
 * Holds a fiscal address as separate text fields from street and numbers to country and postal
 * code, with a numeric and a GUID-string identifier. UUID has no access modifier, so it is
 * private.
 */
namespace Common.src.Model
{
    public class DomicilioFiscalModel
    {
        string UUID { get; set; }

        public int IdDomicilioFiscal { get; set; }

        public string IdGuid { get; set; }

        public string Calle { get; set; }

        public string NoExterior { get; set; }

        public string NoInterior { get; set; }

        public string Colonia { get; set; }

        public string Localidad { get; set; }

        public string Referencia { get; set; }

        public string Municipio { get; set; }

        public string Estado { get; set; }

        public string Pais { get; set; }

        public string TipoUbicacion { get; set; }

        public string CodigoPostal { get; set; }


    }
}
