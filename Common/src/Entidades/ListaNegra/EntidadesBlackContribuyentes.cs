/*
 * Entities for taxpayer blacklist data: one BlackContribuyentes row per taxpayer, with
 * BlackCreditos, BlackLocalizaciones and BlackOperacionesInexistentes rows each pointing back to
 * it through IdGuidContribuyente. The contributor row holds one flag string per category, each
 * defaulting to "2". In the three detail classes, nullable dates are stored exactly as set and are
 * passed through FechaCancelacionUtil.verifcarFechaCancelacionDateTime each time they are read,
 * never on assignment.
 */
using Common.src.Utilerias;

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.ListaNegra {
		[Table("BlackContribuyentes")]
		public class BlackContribuyentes {
				/// <summary>
				/// Shared id that the detail rows' IdGuidContribuyente values must equal; unlike
				/// the voucher entities, it is stored without conversion.
				/// </summary>
				public string IdGuidContribuyente { get; set; }

				/// <summary>
				/// RFC, RazonSocial, TipoPersona and OrigenProcedencia default to empty strings, so
				/// a fresh instance holds no null in them until null is assigned.
				/// </summary>
				public string RFC { get; set; } = "";

				public string RazonSocial { get; set; } = "";

				public string TipoPersona { get; set; } = "";

				/// <summary>
				/// Nullable, yet initialized to local time at construction; it is null only when
				/// explicitly set to null.
				/// </summary>
				public DateTime? FechaActualizacion { get; set; } = DateTime.Now;

				/// <summary>
				/// The five Is* flags are strings, not booleans, and each starts as "2", so
				/// comparisons against them are string comparisons.
				/// </summary>
				public string IsCreditos { get; set; } = "2";

				public string IsLocalizaciones { get; set; } = "2";

				public string IsOperacionesInexistentes { get; set; } = "2";

				public string IsEstatusSAT { get; set; } = "2";

				public string IsLCO { get; set; } = "2";

				public string OrigenProcedencia { get; set; } = "";

		}

		[Table("BlackCreditos")]
		public class BlackCreditos {
				[Key]
				public int IdCredito { get; set; }

				public string Supuesto { get; set; }

				private DateTime? fechaPrimeraPublicacion;

				/// <summary>
				/// Applies to all three dates in this class: the getter runs the backing value
				/// through FechaCancelacionUtil.verifcarFechaCancelacionDateTime while the setter
				/// stores the raw value. Any adjustment that method makes is therefore reapplied on
				/// every read and never written back to the field.
				/// </summary>
				public DateTime? FechaPrimeraPublicacion {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaPrimeraPublicacion ); }
						set { fechaPrimeraPublicacion = value; }
				}

				public double Monto { get; set; }

				private DateTime? fechaRegistroMonto;

				public DateTime? FechaRegistroMonto {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaRegistroMonto ); }
						set { fechaRegistroMonto = value; }
				}

				private DateTime? fechaActualizacion;

				public DateTime? FechaActualizacion {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaActualizacion ); }
						set { fechaActualizacion = value; }
				}

				public string IdGuidContribuyente { get; set; }

		}

		[Table("BlackLocalizaciones")]
		public class BlackLocalizaciones {
				[Key]
				public int IdLocalizacion { get; set; }

				public string Supuesto { get; set; }


				private DateTime? fechaNoLocalizacion;

				/// <summary>
				/// Both localization dates are filtered on read exactly as in BlackCreditos.
				/// </summary>
				public DateTime? FechaNoLocalizacion {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaNoLocalizacion ); }
						set { fechaNoLocalizacion = value; }
				}

				private DateTime? fechaEliminadooNoLocalizacion;

				public DateTime? FechaEliminadooNoLocalizacion {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaEliminadooNoLocalizacion ); }
						set { fechaEliminadooNoLocalizacion = value; }
				}

				public string Motivo { get; set; }

				/// <summary>
				/// Non-nullable and unfiltered, unlike FechaActualizacion in BlackCreditos; an
				/// unset value reads as default(DateTime), that is DateTime.MinValue.
				/// </summary>
				public DateTime FechaActualizacion { get; set; }

				public string IdGuidContribuyente { get; set; }
		}

		/// <summary>
		/// Record in three stages (presumption, operation and sentence), each with a set of
		/// nullable dates that are all filtered on read like those in the other detail classes.
		/// </summary>
		[Table("BlackOperacionesInexistentes")]
		public class BlackOperacionesInexistentes {
				[Key]
				public int IdOperacionInexistente { get; set; }

				public string Situacion { get; set; }

				public string NumeroOficioPresuncion { get; set; }

				private DateTime? fechaOficionPresuncion;

				public DateTime? FechaOficionPresuncion {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaOficionPresuncion ); }
						set { fechaOficionPresuncion = value; }
				}

				private DateTime? fechaPublicadoSATPresunto;

				public DateTime? FechaPublicadoSATPresunto {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaPublicadoSATPresunto ); }
						set { fechaPublicadoSATPresunto = value; }
				}

				private DateTime? fechaPublicadoDOFPresunto;

				public DateTime? FechaPublicadoDOFPresunto {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaPublicadoDOFPresunto ); }
						set { fechaPublicadoDOFPresunto = value; }
				}

				private DateTime? fechaActualizacionPresunto;

				public DateTime? FechaActualizacionPresunto {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaActualizacionPresunto ); }
						set { fechaActualizacionPresunto = value; }
				}

				/// <summary>
				/// NumeroOperacion, SentenciaDesde and NumeroOficioSentencia are plain strings with
				/// no conversion or filtering.
				/// </summary>
				public string NumeroOperacion { get; set; }

				private DateTime? fechaOperacion;

				public DateTime? FechaOperacion {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaOperacion ); }
						set { fechaOperacion = value; }
				}

				private DateTime? fechaPublicadoSatOperacion;

				public DateTime? FechaPublicadoSatOperacion {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaPublicadoSatOperacion ); }
						set { fechaPublicadoSatOperacion = value; }
				}

				private DateTime? fechaPublicadoDofOperacion;

				public DateTime? FechaPublicadoDofOperacion {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaPublicadoDofOperacion ); }
						set { fechaPublicadoDofOperacion = value; }
				}

				private DateTime? fechaActualizacionOperacion;

				public DateTime? FechaActualizacionOperacion {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaActualizacionOperacion ); }
						set { fechaActualizacionOperacion = value; }
				}

				public string SentenciaDesde { get; set; }

				private DateTime? fechaOficioSentencia;

				public DateTime? FechaOficioSentencia {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaOficioSentencia ); }
						set { fechaOficioSentencia = value; }
				}

				private DateTime? fechaPublicadoSatSentencia;

				public DateTime? FechaPublicadoSatSentencia {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaPublicadoSatSentencia ); }
						set { fechaPublicadoSatSentencia = value; }
				}

				private DateTime? fechaPublicadoDofSentencia;

				public DateTime? FechaPublicadoDofSentencia {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaPublicadoDofSentencia ); }
						set { fechaPublicadoDofSentencia = value; }
				}

				private DateTime? fechaActualizacionSentencia;

				public DateTime? FechaActualizacionSentencia {
						get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime( fechaActualizacionSentencia ); }
						set { fechaActualizacionSentencia = value; }
				}

				public string NumeroOficioSentencia { get; set; }
				
				/// <summary>
				/// Links to BlackContribuyentes.IdGuidContribuyente; stored as given.
				/// </summary>
				public string IdGuidContribuyente { get; set; }

		}
}
