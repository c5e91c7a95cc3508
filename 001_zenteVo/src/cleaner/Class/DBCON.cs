/*
 * Keeps a list of text lines in the file named by Path, where entries take the form name;ok. Every
 * public method first calls CreateConfigFile, which rewrites the stored path with forward slashes
 * and creates the file and its folder when missing. The method then appends to, searches or
 * rewrites the file. The stream fields are reused by each method and are not kept open between
 * calls.
 */
using System;
using System.IO;

namespace cleaner.Class
{
    class DBCON
    {
        string data_path = "";
        FileStream fs;
        StreamReader sr;
        StreamWriter sw;
        public string Path
        {
            get
            {
                return data_path;
            }
            set
            {
                data_path = value;
            }
        }
        /// <summary>
        /// Writes two lines, name and then list. Select and DeleteEntrie compare whole lines
        /// against name;ok, so they see these as two separate lines.
        /// </summary>
        public bool InsertEntrie(string name, string list)
        {
            CreateConfigFile();
            try
            {
                fs = new FileStream(data_path, FileMode.Append);
                sw = new StreamWriter(fs);
                sw.WriteLine(name + "\r\n" + list);
                sw.Close();
                fs.Close();
                return true;
            }
            catch (Exception iException)
            {
                string message = iException.Message;
                return false;
            }
        }
        /// <summary>
        /// Appends one line as given. To be found later by Select or removed by DeleteEntrie, the
        /// line must read name;ok.
        /// </summary>
        public bool Insertlist( string filename)
        {
            CreateConfigFile();
            try
            {
                fs = new FileStream(data_path, FileMode.Append);
                sw = new StreamWriter(fs);
                sw.WriteLine(filename);
                sw.Close();
                fs.Close();
                return true;
            }
            catch (Exception iException)
            {
                string message = iException.Message;
                return false;
            }

        }

        private bool CreateConfigFile()
        {
            try
            {
                // The normalised path is stored back, so Path returns it afterwards:
                // C:\data\list.txt becomes C:/data/list.txt.
                data_path = data_path.Replace('\\', '/');
                data_path = data_path.Replace('\t', '/');
                if (File.Exists(data_path) == false)
                {
                    string folder = System.IO.Path.GetDirectoryName(data_path);
                    // A bare file name has no folder part, and the file goes in the current folder.
                    if (folder != "" && Directory.Exists(folder) == false)
                        Directory.CreateDirectory(folder);
                    // CreateNew is reached only after the existence check, so it creates an empty
                    // file that later Append and Open calls find.
                    fs = new FileStream(data_path, FileMode.CreateNew);
                    fs.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns name;ok when some line equals it exactly, an empty string when none does, and
        /// ERROR when the file cannot be read.
        /// </summary>
        public string Select(string name)
        {
            int count = 0;
            CreateConfigFile();
            string match = "";
            try
            {

                fs = new FileStream(data_path, FileMode.Open);
                sr = new StreamReader(fs);
                string line = "";
                bool reading = true;
                while (reading==true) // Loop through all lines in the file and find matches
                {
                    line = sr.ReadLine();
                    if (line == null)
                    {
                        sr.Close();
                        fs.Close();
                        reading = false;
                    }
                    else
                    {
                        string entry = name + ";ok";
                        if (line == entry)
                        {
                            match = entry.ToString();
                        }
                        count++;
                    }
                }
                sr.Close();
                fs.Close();
                return match;
            }
            catch
            {
                return "ERROR";
            }

        }

        /// <summary>
        /// Reads the whole file into memory and keeps every line other than name;ok, so all
        /// duplicates go. It then truncates the file and rewrites it with CRLF line endings, and
        /// returns false only if reading or writing throws.
        /// </summary>
        public bool DeleteEntrie(string name)
        {
            int count = 0;
            CreateConfigFile();
            try
            {

                fs = new FileStream(data_path, FileMode.Open);
                sr = new StreamReader(fs);
                string line = "";
                string keptLines = "";


                while ((line = sr.ReadLine()) != null) // Loop through all lines in the file and find matches
                {
                    string entry = name + ";ok";
                    if (line != entry)
                    {
                        keptLines += line + "\r\n";
                    }
                    count++;
                }
                sr.Close();
                fs.Close();
                fs = new FileStream(data_path, FileMode.Create);
                sw = new StreamWriter(fs);
                sw.Write(keptLines);
                sw.Close();
                fs.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
