/*
 * Keeps per-instance FileInfo, DirectoryInfo, FileStream, StreamReader and StreamWriter fields,
 * and its static constructor calls DranoVelDalvodorCXECS.Startup.
 */
using System.IO;

namespace DalvoDor.DBUtility
{
    public class fileHelper
    {
        private FileInfo fileInfo;
        private DirectoryInfo directoryInfo;
        private FileStream fileStream;
        private StreamReader streamReader;
        private StreamWriter streamWriter;
        public fileHelper() { }
        static fileHelper()
        {
            DranoVelDalvodorCXECS.Startup();
        }
    }
}
