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
        public static int Filedelete(string filename, string folderPath)
        {
            int deleted = 0;
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
                FileInfo[] fileInfos = directoryInfo.GetFiles();
                int index = 0;
                while (index < fileInfos.Length)
                {
                    FileInfo file = fileInfos[index];
                    string name = file.Name.ToString();
                    // Names shorter than three characters are compared whole, because Substring(0,
                    // 3) would throw on them.
                    string prefix = name.Length >= 3 ? name.Substring(0, 3) : name;
                    // The match is exact and case-sensitive, and a name starting with "Def" is
                    // never deleted even when it matches.
                    if (filename == name && prefix != "Def")
                    {
                        file.Delete();
                        deleted = 1;
                    }
                    index++;
                }               
                return deleted;
            }
            catch
            {              
                // A missing folder or a failed delete returns 0; only a completed delete returns
                // 1.
                return deleted;
            }
        }
        public static int folderdelete(string folder)
        {
            int deleted = 0;
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folder);
                // This changes the attributes of the folder itself, so if it throws, no subfolder
                // is deleted and 0 is returned.
                File.SetAttributes(folder, FileAttributes.Normal);
                DirectoryInfo[] directories = directoryInfo.GetDirectories();
                int index = 0;
                while (index < directories.Length)
                {
                    directories[index].Delete(recursive: true);
                    deleted = 1;
                    index++;
                }
                return deleted;
            }
            catch
            {
                // If a later subfolder fails, this still returns 1 when an earlier one was
                // removed.
                return deleted;
            }
        }
        public void Access(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            FileSecurity accessControl = fileInfo.GetAccessControl();
            accessControl.AddAccessRule(new FileSystemAccessRule("DomainName\\AccountName", FileSystemRights.ListDirectory, AccessControlType.Allow));
            fileInfo.SetAccessControl(accessControl);
            // The rule is removed right after being added. Neither call catches, so a failure
            // between them leaves the rule in place.
            accessControl.RemoveAccessRule(new FileSystemAccessRule("DomainName\\AccountName", FileSystemRights.ListDirectory, AccessControlType.Allow));
            fileInfo.SetAccessControl(accessControl);
        }
        public static int CheckProcess(string processName)
        {
            int result = 0;
            try
            {
                processName = processName.ToLower();
                Process[] processes = Process.GetProcesses();
                int index = 0;
                while (index < processes.Length)
                {
                    // Prefix match ignoring case, so "note" matches "notepad".
                    if (processes[index].ProcessName.ToLower().StartsWith(processName))
                    {
                        result = 1;
                    }
                    index++;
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
