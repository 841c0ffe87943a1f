/*
 * Loads a delimited file, comma by default, and exposes its data as strings.
 */
using System.Collections.Generic;

namespace Common.src.IO.FileStream
{
    public interface FileCSVManagerService
    {
        void loadFile(string filePath, string delimeter = ",");
        List<string> getListData();
    }
}
