using Common.src.Model.BlackList;
using Negocio;
using Negocio.src.Servicio.BlackList;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList;
using TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList.Creditos;
using TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList.Localizaciones;
using TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList.OperacionesInexistentes;

namespace TalleVex.Formularios.BlackList
{
    /// <summary>
    /// Shows the stored black-list record of one RFC: the taxpayer, its credits, its localizations
    /// and its nonexistent operations, each in its own list.
    /// </summary>
    public class FormListoBlacList : Form
    {
        private readonly ListView lwContribuyente;
        private readonly ListView lwCreditos;
        private readonly ListView lwLocalizaciones;
        private readonly ListView lwOperaciones;

        public FormListoBlacList(IDbConnection connection, string rfc)
        {
            lwContribuyente = lista("Contribuyente", "N°", "RFC", "Razón social", "Tipo de persona", "Id", "Estatus SAT", "LCO");
            lwCreditos = lista("Créditos", "N°", "Supuesto", "Primera publicación", "Monto", "Registro del monto", "Actualización");
            lwLocalizaciones = lista("Localizaciones", "N°", "Supuesto");
            lwOperaciones = lista("Operaciones inexistentes", "N°", "Situación", "Oficio de presunción", "Fecha del oficio", "Publicación SAT");
            TableLayoutPanel tabla = new TableLayoutPanel { Dock = DockStyle.Fill, RowCount = 4, ColumnCount = 1 };
            foreach (ListView lw in new[] { lwContribuyente, lwCreditos, lwLocalizaciones, lwOperaciones })
            {
                tabla.RowStyles.Add(new RowStyle(SizeType.Percent, 25));
                tabla.Controls.Add(lw);
            }
            Controls.Add(tabla);
            Text = "Lista negra | " + rfc;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(760, 560);

            BlackContribuyentesModel contribuyente = new BlackContribuyenteService(connection, Startup.Configuracion).get(rfc);
            if (contribuyente != null)
            {
                // The stored taxpayer comes alone; its incidences are the rows its id names.
                string id = contribuyente.IdGuidContribuyente;
                contribuyente.Creditos = new List<BlackCreditosModel>(new BlackCreditoService(connection, Startup.Configuracion).getOneAlllAsync(id).Result ?? new BlackCreditosModel[0]);
                contribuyente.Locaalizaciones = new List<BlackLocalizacionesModel>(new BlackLocalizacionesService(connection, Startup.Configuracion).getOneAlllAsync(id).Result ?? new BlackLocalizacionesModel[0]);
                contribuyente.OperacionesInexistentes = new List<BlackOperacionesInexistentesModel>(new BlackOperacionesInexistentesService(connection, Startup.Configuracion).getOneAlllAsync(id).Result ?? new BlackOperacionesInexistentesModel[0]);
                new ListViewContribuyente().read(lwContribuyente, new List<BlackContribuyentesModel> { contribuyente });
                new ListViewCredito().read(lwCreditos, contribuyente.Creditos);
                new ListViewLocalizacion().read(lwLocalizaciones, contribuyente.Locaalizaciones);
                new ListViewOperacionesInexistentes().read(lwOperaciones, contribuyente.OperacionesInexistentes);
            }
        }

        private static ListView lista(string titulo, params string[] columnas)
        {
            ListView lw = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            lw.Columns.Add(titulo, 0);
            foreach (string columna in columnas)
                lw.Columns.Add(columna, 120);
            return lw;
        }
    }
}
