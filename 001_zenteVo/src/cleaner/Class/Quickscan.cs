using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace cleaner.Class
{
    internal class Quickscan
    {               
        public static int Filedelete(string filename, string file_path)
        {
            int num = 0;
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(file_path);
                FileInfo[] fileInfos = directoryInfo.GetFiles();
                int num2 = 0;
                while (num2 < fileInfos.Length)
                {
                    FileInfo item = fileInfos[num2];
                    string name = item.Name.ToString();
                    // Names shorter than three characters are compared whole, because Substring(0,
                    // 3) would throw on them.
                    string text = name.Length >= 3 ? name.Substring(0, 3) : name;
                    // The match is exact and case-sensitive, and a name starting with "Def" is
                    // never deleted even when it matches.
                    if (filename == name && text != "Def")
                    {
                        item.Delete();
                        num = 1;
                    }
                    num2++;
                }               
                return num;
            }
            catch
            {              
                // A missing folder or a failed delete returns 0; only a completed delete returns
                // 1.
                return num;
            }
        }
        public static int folderdelete(string folder)
        {
            int num = 0;
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folder);
                // This changes the attributes of the folder itself, so if it throws, no subfolder
                // is deleted and 0 is returned.
                File.SetAttributes(folder, FileAttributes.Normal);
                DirectoryInfo[] directories = directoryInfo.GetDirectories();
                int num2 = 0;
                while (num2 < directories.Length)
                {
                    directories[num2].Delete(recursive: true);
                    num = 1;
                    num2++;
                }
                return num;
            }
            catch
            {
                // If a later subfolder fails, this still returns 1 when an earlier one was
                // removed.
                return num;
            }
        }
        public void Access(string fileName)
        {
            FileInfo dInfo = new FileInfo(fileName);
            FileSecurity accessControl = dInfo.GetAccessControl();
            accessControl.AddAccessRule(new FileSystemAccessRule("DomainName\\AccountName", FileSystemRights.ListDirectory, AccessControlType.Allow));
            dInfo.SetAccessControl(accessControl);
            // The rule is removed right after being added. Neither call catches, so a failure
            // between them leaves the rule in place.
            accessControl.RemoveAccessRule(new FileSystemAccessRule("DomainName\\AccountName", FileSystemRights.ListDirectory, AccessControlType.Allow));
            dInfo.SetAccessControl(accessControl);
        }
        public static int CheckProcess(string ProcessName)
        {
            int result = 0;
            try
            {
                ProcessName = ProcessName.ToLower();
                Process[] processes = Process.GetProcesses();
                int num = 0;
                while (num < processes.Length)
                {
                    // Prefix match ignoring case, so "note" matches "notepad".
                    if (processes[num].ProcessName.ToLower().StartsWith(ProcessName))
                    {
                        result = 1;
                    }
                    num++;
                }
                return result;
            }
            catch
            {
                // Any failure reports 0, even if a match was already found.
                return result = 0;
            }
        }
    }
}
