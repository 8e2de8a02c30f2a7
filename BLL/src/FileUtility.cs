/*
 * Makes sure a folder exists and holds no files: DelFiles creates the folder when it is missing,
 * and otherwise deletes each file directly inside it, leaving subfolders and their contents in
 * place.
 */
using System;
using System.Linq;
using System.IO;

namespace BLL
{
    public class FileUtility
    {
        public static void DelFiles(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            else
            {
                string[] files = Directory.GetFiles(path);

                if (files.Count() > 0)
                {
                    foreach (string item in files)
                    {
                        File.Delete(item);
                    }
                }
            }
        }
    }
}
