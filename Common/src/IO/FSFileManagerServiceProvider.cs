/*
 * Stores files under a root folder, each in a fresh chain of one to three random four-digit
 * subfolders, either by copying an existing file or by writing given bytes as text. storeFile and
 * storeFileAsync follow the same path: build the random folder, create it, then write or copy the
 * file. If that step reports a clash or a missing source, they try once more in a second random
 * folder. The root path and one Random instance are shared by every call on the object. Write
 * failures are logged rather than thrown, so callers judge success from the returned path.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Common.src.IO
{

    /// <summary>
    ///  Clase que proporciona un manejador de ficheros en el sistema de archivos.
    /// </summary>
    public class FSFileManagerServiceProvider : FileManagerService 
    {
        /// <summary>
        /// Every stored path is built under this root. A null root makes Path.Combine throw inside
        /// storeFile; that exception is caught, so an empty path comes back.
        /// </summary>
        private string rootFile;

        /// <summary>
        /// A single generator per instance supplies both the folder depth and each folder name.
        /// </summary>
        private Random random = new Random();

   

        public FSFileManagerServiceProvider(string rootPath)
        {
            this.rootFile = rootPath;
            this.setRootPath(rootPath);


        }

        /// <summary>
        /// Busca un archivo por el path en donde se ha almacenado
        /// </summary>
        public  bool findFile(String uri)
        {
            // Returns false only when File.Exists finds nothing at uri; uri is checked as given,
            // not resolved against the root.
            bool isExist = true;
            verifyRootPath();            

            if (!File.Exists(uri))
            { 
                LoggerService.LogError("Archivo no encontrando la uri: " + uri, TipoLog.LOG_INFO);
                isExist = false;               
            }
            LoggerService.LogDebug("Archivo encontrado: " + uri, TipoLog.LOG_INFO);

            return isExist;

        }

        /// <summary>
        /// Returns the stored path, an empty path when nothing could be written, or a partial or
        /// empty path if an exception was caught, since failures are only logged.
        /// </summary>
        public string storeFile(string name, string pathFile, bool isCopyToDirectory, byte[] data = null)
        {
            string uri = "";
            string folderPath = "";
            string relativePath = "";

            try
            {
                verifyRootPath();    
                
                // Example: depth 2 with draws 4821 and 1307 gives "4821/1307/" (using the platform
                // separator), so with root "/data" and name "a.xml" the uri becomes
                // "/data/4821/1307/a.xml".
                relativePath = generatePathRelativa();
                folderPath = Path.Combine(getRootPath(), relativePath);

                createDirectory(folderPath);

                // Plain concatenation works because randomFolderStructure always ends the relative
                // path with a separator.
                uri = folderPath + name;

                // Only this first uri goes through replaceFormatoXMLDoble; the retry uri below is
                // used exactly as concatenated.
                uri = AppPathUtils.replaceFormatoXMLDoble(uri);

                bool isExists = false;

                if (isCopyToDirectory)
                {
                    isExists = createFileCopyToDirectory(pathFile, uri);
                }
                else
                {
                    isExists = createFile(uri, data);
                }

                // True means the target already existed (createFile) or the source was missing
                // (copy). A new random folder is then made and the file written there; when that
                // fails too (a missing source), no path is returned.
                if (isExists)
                {

                    relativePath = generatePathRelativa();
                    folderPath = Path.Combine(getRootPath(), relativePath);

                    uri = folderPath + name;
                    createDirectory(folderPath);
                    if (isCopyToDirectory ? createFileCopyToDirectory(pathFile, uri) : createFile(uri, data))
                    {
                        uri = "";
                    }
                   
                }

                LoggerService.LogDebug("Archivo almacenado: " + uri, TipoLog.LOG_INFO);
            }           
            catch (Exception)
            {
                LoggerService.LogError("Error en guardar el archivo en: " + uri, TipoLog.LOG_INFO);
            }
            
            return uri;

        }

        /// <summary>
        /// Mirrors storeFile step by step, including the single retry and the empty-path result.
        /// Directory creation and copying run on the thread pool. Exceptions raised inside awaited
        /// tasks land in the same catch and are only logged.
        /// </summary>
        public async Task<string> storeFileAsync(string name, string pathFile, bool isCopyToDirectory, byte[] data = null)
        {
          
            string uri = "";
            string folderPath = "";
            string relativePath = "";

            try
            {
                verifyRootPath();

                relativePath = generatePathRelativa();
                folderPath = Path.Combine(getRootPath(), relativePath);

                await  Task.Run(()=> createDirectory(folderPath));

                uri = folderPath + name;

                uri = AppPathUtils.replaceFormatoXMLDoble(uri);

                bool isExists = false;

                if (isCopyToDirectory)
                {
                    isExists =  await Task.Run( ()=> createFileCopyToDirectory(pathFile, uri));
                }
                else
                {
                    isExists =  await createFileAsync(uri, data);
                }

                if (isExists)
                {

                    relativePath = generatePathRelativa();
                    folderPath = Path.Combine(getRootPath(), relativePath);

                    uri = folderPath + name;
                    await Task.Run(() => createDirectory(folderPath));
                    if (isCopyToDirectory ? await Task.Run(() => createFileCopyToDirectory(pathFile, uri)) : await createFileAsync(uri, data))
                    {
                        uri = "";
                    }

                }

                LoggerService.LogDebug("Archivo almacenado: " + uri, TipoLog.LOG_INFO);
            }
            catch (Exception)
            {
                LoggerService.LogError("Error en guardar el archivo en: " + uri, TipoLog.LOG_INFO);
            }

            return uri;


        }

    

        /**
         * Reemplaza un fichero por uno nuevo vacío
         * @param uri
         * @param data
         */
        public  void replaceFile(String uri, byte[] data)
        {
            verifyRootPath();

            if (File.Exists(uri))
            { 
                File.Delete(uri);
            }
            File.Create(uri);
            LoggerService.LogDebug("Archivo reemplazado: " + uri, TipoLog.LOG_INFO);
        }





        private string generatePathRelativa()
        {
            // generateRandomInteger(1, 3) yields 1, 2 or 3, so the path holds one to three folder
            // levels.
            return randomFolderStructure(generateRandomInteger(1, 3));
        }

      
        /// <summary>
        /// Returns true when the target already exists, writing nothing; storeFile treats that as a
        /// clash. Otherwise it returns false. The bytes are decoded as ASCII and written with a
        /// trailing line break, so bytes above 0x7F become '?'. With null data no file is created,
        /// yet false is still returned.
        /// </summary>
        private bool createFile(string sourFileName, byte[] data = null)
        {
            bool isExist = true;
            
            if (!File.Exists(sourFileName))
            {
                if (data != null)
                {
                  
                    using (var sw = File.CreateText(sourFileName))
                    {
                        string texto = Encoding.ASCII.GetString(data);

                        sw.WriteLine(texto);
                    }
                }
                
                isExist = false;
            }
            
            return isExist;
        }

        /// <summary>
        /// Follows the same rules as createFile. Only the write is awaited; the existence check and
        /// File.CreateText run synchronously on the calling thread.
        /// </summary>
        private async Task<bool> createFileAsync(string sourFileName,  byte[] data = null)
        {
            bool isExist = true;

            if (!File.Exists(sourFileName))
            {
                if (data != null)
                {

                    using (var sw = File.CreateText(sourFileName))
                    {
                        string texto = Encoding.ASCII.GetString(data);

                        await sw.WriteLineAsync(texto);
                    }
                }

                isExist = false;
            }

            return isExist;
        }

        /// <summary>
        /// True means the source is missing and nothing was copied. False means the copy was made,
        /// replacing any file at destFilename because overwrite is true.
        /// </summary>
        private bool createFileCopyToDirectory(string sourFileName, string destFilename)
        {
            bool isExist = true;

            if (File.Exists(sourFileName))
            {
                File.Copy(sourFileName, destFilename, true);
                isExist = false;
            }

            return isExist;
        }

        /// <summary>
        /// Creates the directory if missing; returns true if the directory already existed.
        /// </summary>
        private bool createDirectory(String uri)
        {
            bool exist = true;
           
            if (!Directory.Exists(uri))
            {
                Directory.CreateDirectory(uri);
                exist = false;
            }

            return exist;
        }

        /// <summary>
        /// Appends depth names, each a number from 1000 to 9999 followed by the platform separator,
        /// so the result always ends in a separator. A depth of 0 or less gives an empty string.
        /// </summary>
        protected string randomFolderStructure(int depth)
        {
            StringBuilder sb = new StringBuilder();

            for  (int i = 0; i < depth ; i++)             
            {
                string partString = Convert.ToString(generateRandomInteger(1000, 9999));
                sb.Append(partString);
                sb.Append(System.IO.Path.DirectorySeparatorChar);
            }

            return sb.ToString();
        }


        private void verifyRootPath()
        {
           if (this.rootFile == null)
            {
                rootFile = rootFile;
            }
        }


        /// <summary>
        /// Scales NextDouble, which lies in [0, 1), over max - min + 1 values and truncates, giving
        /// min through max inclusive. Example: for 1000..9999 the range is 9000, and a draw of 0.5
        /// gives 4500, returned as 5500.
        /// </summary>
        private int generateRandomInteger(long min,  long max)
        {
            long range = max - min + 1;
            long fraction = (long)(range * random.NextDouble());
            return (int)(fraction + min);

        }

        public  String getRootPath()
        {
            rootFile = rootFile == null ? rootFile : rootFile;
            return rootFile;
        }

        public  void setRootPath(String rootPath)
        {
            this.rootFile = rootPath;
        }

    }



}
