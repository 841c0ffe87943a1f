/*
 * Lists the two kinds of search a query can use.
 */
namespace SolsaRen
{
   public enum TipoBusqueda
   {
      Normal,
      Folios
   }
}
