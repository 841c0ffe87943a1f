using System;
using Common.src.Enum;
using Negocio.src.Mappers;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Xunit;

namespace Tests.Negocio
{
    /// <summary>Mappers from a read CFDI or a download result to the rows the loaders store.</summary>
    public class MappersTests
    {
        private const string Uuid = "6C1A0000-0001-4000-8000-00000000F001";

        /// <summary>
        /// A related document the Pagos reader could not read reaches the mapper as null: the
        /// failure reaches the loader, not a row without document, UUID or payment key.
        /// </summary>
        [Fact]
        public void DocumentoRelacionadoNoLeido_FallaEnVezDeDarUnaFilaSinLlaves()
        {
            global::CFDI.src.Complementos.Pagos.DocumentoRelacionado documento = null;

            Assert.Throws<NullReferenceException>(() => documento.MapingCFDIToModel(Uuid, TipoProcedencia.LISTADO_SAT, "pago-1"));
        }

        /// <summary>
        /// A download result with no cancellation part (a current invoice) keeps its origin.
        /// </summary>
        [Fact]
        public void MetadatoSinCancelacion_ConservaLaProcedencia()
        {
            var meta = Newtonsoft.Json.JsonConvert.DeserializeObject<SolsaRen.CFDIMeta>("{\"folio\":\"" + Uuid + "\",\"emisor\":{\"rfc\":\"EKU9003173C9\"},\"receptor\":{\"rfc\":\"XIA190128J61\"},\"PACCertificador\":{\"rfc\":\"SAT970701NN3\"},\"fechaEmision\":\"2024-02-01T09:00:00\",\"fechaCertificacion\":\"2024-02-01T09:01:00\",\"tipo\":\"I\",\"status\":\"Vigente\",\"total\":1160,\"cancelacion\":null}");

            var metadata = meta.Maping();

            Assert.Equal(Uuid, metadata.UUID);
            Assert.Equal("1", metadata.Procedencia);
        }

        /// <summary>
        /// A related invoice the reader could not read (its node lacked the UUID) reaches the
        /// mapper as null: the failure reaches the loader, not a row without origin, owner UUID or
        /// group key. Same for the VersionImpresaPDF twin.
        /// </summary>
        [Fact]
        public void CFDIRelacionadoNoLeido_FallaEnVezDeDarUnaFilaSinLlaves()
        {
            global::CFDI.src.CFDIRelacionado relacionado = null;

            Assert.Throws<NullReferenceException>(() => global::Negocio.src.Mappers.CFDIApi.CFDIRelacionadoExtension.MapingCFDIToModel(relacionado, TipoProcedencia.LISTADO_SAT, Uuid, "grupo-1"));
            Assert.Throws<NullReferenceException>(() => global::VersionImpresaPDF.src.Mappers.CFDIApi.CFDIRelacionadoExtension.MapingCFDIToModel(relacionado, TipoProcedencia.LISTADO_SAT, Uuid, "grupo-1"));
        }
    }
}
