/*
 * Turns a null string into an empty one and returns any other string unchanged.
 */
namespace Common.src.Utilerias
{
  public class NullUtil
  {
    public static string selectStringNull(string value)
    {
      string val = "";
      if (value != null)
      {
        val = value;
      }
      return val;
    }
  }
}
