using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ObveTec.IO
{
    /// <summary>
    /// File system helpers that skip folders which cannot be read instead of throwing.
    /// </summary>
    public class SmarterFileSystem
    {
        /// <summary>
        /// Retrieve a list of accessible files from the specified directory and all of its sub directories.
        /// This method ignores any directories that it cannot access and 
        /// continues processing until the full list of accessible files 
        /// has been compiled.  If the top path cannot be accessed no files will be returned.
        /// </summary>
        /// <param name="path">The path to search</param>
        /// <param name="pattern">Search pattern</param>
        /// <param name="searchOption">Search option</param>
        /// <returns>A list of the full names (including paths) for the accessible files, or an empty list 
        /// if no files are found or the top path cannot be accessed.</returns>
        public static List<string> GetFiles(string path, string pattern, SearchOption searchOption)
        {
            var fileList = new List<string>();
            var queue = new List<string>();
            // Directories are walked breadth-first using the list as a queue: the head is taken
            // and subdirectories are appended at the tail.
            queue.Add(path);
            do
            {
                var currentDir = queue.First();

                queue.RemoveAt(0);

                if (!IsDirectoryAccessible(currentDir))
                {
                    continue;
                }


                IEnumerable<string> dirs = Enumerable.Empty<string>();
                // A folder that exists but cannot be listed, for example because access is denied,
                // is skipped along with its whole subtree.
                try
                {
                    dirs = Directory.EnumerateDirectories(currentDir, "*", SearchOption.TopDirectoryOnly);
                }
                catch
                {
                    continue;
                }

                // Subfolders are walked only for AllDirectories; files are matched with pattern.
                if (searchOption == SearchOption.AllDirectories)
                {
                    foreach (var directory in dirs)
                    {
                        queue.Add(directory);
                    }
                }
                foreach (var file in Directory.EnumerateFiles(currentDir, pattern, SearchOption.TopDirectoryOnly))
                {
                    
                    if (IsFileAccessible(file))
                    {
                        fileList.Add(file);   
                    }
                }

            }
            while (queue.Count > 0);
            return fileList;
        }

        /// <summary>
        /// Determines if a file is accessible or not.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool IsFileAccessible(string filename)
        {
            if (string.IsNullOrWhiteSpace(filename))
                return false;

            if (!File.Exists(filename))
                return false;

            try
            {
                // Reading the attributes is used as the access check; any exception counts as not
                // accessible.
                File.GetAttributes(filename);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines if a Directory is accessible or not.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsDirectoryAccessible(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return false;

            if (!Directory.Exists(path))
                return false;

            return true;
        }


        public static string CleanFilename(string value, string defaultValue = "untitled", string replaceChar = "-")
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return defaultValue;
            }

            // Dots and invalid file name characters all become replaceChar, so "a.b:c" becomes
            // "a-b-c" with the default.
            return string.Join(replaceChar, value.Replace(".", replaceChar).Split(Path.GetInvalidFileNameChars()));
        }

        /// <summary>
        /// Returns the name unchanged if it is free, otherwise the first free "name (n).ext"
        /// counting from 1, for example "report (2).txt" when "report (1).txt" also exists.
        /// </summary>
        public static string AutoFilename(string filename)
        {
            if (!File.Exists(filename))
            {
                return filename;
            }

            string dir = Path.GetDirectoryName(filename);
            string nameWithoutExtension = Path.GetFileNameWithoutExtension(filename);
            string extension = Path.GetExtension(filename);

            int number = 0;
            string candidate = null;
            do
            {
                number++;
                // A bare file name has an empty folder and stays relative to the current one.
                candidate = (string.IsNullOrEmpty(dir) ? "" : dir + "\\") + nameWithoutExtension + " (" + number.ToString() + ")" + extension;
            } while (File.Exists(candidate));

            return candidate;
        }
    }
}
