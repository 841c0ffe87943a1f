/*
 * Lists the two request body formats: JSON and form URL-encoded.
 */
namespace SolsaRen
{
   public enum TipoPeticion
   {
      JSON,
      FORM_URLENCODED
   }
}
