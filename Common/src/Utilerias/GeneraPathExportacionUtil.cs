/*
 * Declares an empty class with no members, fields or behaviour.
 */
namespace Common.src.Utilerias {
    public class GeneraPathExportacionUtil {
    }
}
