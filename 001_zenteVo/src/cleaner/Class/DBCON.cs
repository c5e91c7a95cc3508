using System;
using System.IO;

namespace cleaner.Class
{
    /// <summary>
    /// Line-based list file at Path. Each public call first creates the file and its folder if
    /// absent.
    /// </summary>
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
        public bool InsertEntrie(string name, string list)
        {
            CreateConfigFile();
            try
            {
                // Each write opens, appends and closes the file, so nothing stays open between
                // calls.
                fs = new FileStream(data_path, FileMode.Append);
                sw = new StreamWriter(fs);
                // Writes name and list on two separate lines.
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
                // Normalises separators to '/'. A tab is replaced too, as produced by an unescaped
                // "\t" inside a path string.
                data_path = data_path.Replace('\\', '/');
                data_path = data_path.Replace('\t', '/');
                if (File.Exists(data_path) == false)
                {
                    string Folder = System.IO.Path.GetDirectoryName(data_path);
                    // A bare file name has no folder part, and the file goes in the current folder.
                    if (Folder != "" && Directory.Exists(Folder) == false)
                        Directory.CreateDirectory(Folder);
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
        /// Returns name + ";ok" when that exact line exists, "" when it does not, and "ERROR" on
        /// any failure.
        /// </summary>
        public string Select(string name)
        {
            int count = 0;
            CreateConfigFile();
            string li = "";
            try
            {

                fs = new FileStream(data_path, FileMode.Open);
                sr = new StreamReader(fs);
                string cline = "";
                bool flagtest = true;
                while (flagtest==true) // Loop through all lines in the file and find matches
                {
                    cline = sr.ReadLine();
                    if (cline == null)
                    {
                        sr.Close();
                        fs.Close();
                        flagtest = false;
                    }
                    else
                    {
                        string l = name + ";ok";
                        if (cline == l)
                        {
                            li = l.ToString();
                        }
                        count++;
                    }
                }
                sr.Close();
                fs.Close();
                return li;
            }
            catch
            {
                return "ERROR";
            }

        }

        /// <summary>
        /// Rewrites the file without every line equal to name + ";ok". All other lines keep their
        /// order, each ending in "\r\n".
        /// </summary>
        public bool DeleteEntrie(string name)
        {
            int count = 0;
            CreateConfigFile();
            try
            {

                fs = new FileStream(data_path, FileMode.Open);
                sr = new StreamReader(fs);
                string cline = "";
                string restores = "";


                while ((cline = sr.ReadLine()) != null) // Loop through all lines in the file and find matches
                {
                    string l = name + ";ok";
                    if (cline != l)
                    {
                        restores += cline + "\r\n";
                    }
                    count++;
                }
                sr.Close();
                fs.Close();
                // FileMode.Create truncates, so the file is fully read and closed before this
                // point.
                fs = new FileStream(data_path, FileMode.Create);
                sw = new StreamWriter(fs);
                sw.Write(restores);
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
