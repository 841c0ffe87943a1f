using Common.src.Entidades.AerolineasE;
using Common.src.Utilerias.CFDI;
using Negocio.src.Mapping.CFDIApi.AerolineaE;
using Xunit;

namespace Tests.Common
{
    public class ModelosYCatalogosTests
    {
        /// <summary>
        /// An other-charges group read from storage and saved back keeps the key of its airline.
        /// </summary>
        [Fact]
        public void AnOtherChargesGroupKeepsItsAirline()
        {
            var grupo = new OtroCargo { IdGuidOtroCargo = "G1", TotalOtrosCargos = 10, IdGuidAerolinea = "A1", UUID = "U1", Procedencia = "1" };

            Assert.Equal("A1", grupo.MapingEntitiesToModel().MapingModelToEntities().IdGuidAerolinea);
        }

        /// <summary>
        /// Job risk class V takes the single-digit catalog key, as classes I to IV do.
        /// </summary>
        [Fact]
        public void JobRiskClassVHasTheCatalogKey()
        {
            Assert.Equal("5", RiesgoPuestoUtil._CLASE_V().getClave());
            Assert.StartsWith("5-", CFDIUtil.convertRiesgoPuestoUtil("5"));
        }
    }
}
