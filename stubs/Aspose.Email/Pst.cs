// Stand-in for the paid mail library, which no registry serves. A real .pst/.ost is read through
// Debian's readpst (pst-utils), which writes one folder per PST folder and one .eml per message.
// No served package writes a .pst, so a storage made with Create is written as a zip archive in that
// same layout, under the name the caller asks for; FromFile reads it back.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Aspose.Email.Outlook;
using MimeKit;

namespace Aspose.Email.Outlook.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Inbox
    }

    public sealed class FolderInfo
    {
        private readonly List<FolderInfo> subFolders = new List<FolderInfo>();
        private readonly List<MapiMessage> messages = new List<MapiMessage>();

        internal FolderInfo(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; private set; }

        public void ChangeDisplayName(string displayName)
        {
            DisplayName = displayName;
        }

        public FolderInfo AddSubFolder(string name)
        {
            FolderInfo folder = new FolderInfo(name);
            subFolders.Add(folder);
            return folder;
        }

        public void AddMessage(MapiMessage message)
        {
            messages.Add(message);
        }

        public List<FolderInfo> GetSubFolders()
        {
            return subFolders;
        }

        public IEnumerable<MapiMessage> EnumerateMapiMessages()
        {
            return messages;
        }

        internal static FolderInfo Load(string directory)
        {
            FolderInfo folder = new FolderInfo(Path.GetFileName(directory));
            foreach (string file in Directory.GetFiles(directory, "*.eml").OrderBy(f => f.Length).ThenBy(f => f))
                folder.messages.Add(MapiMessage.FromMime(MimeMessage.Load(file)));
            foreach (string subDirectory in Directory.GetDirectories(directory).OrderBy(d => d))
                folder.subFolders.Add(Load(subDirectory));
            return folder;
        }

        internal void Write(string directory)
        {
            Directory.CreateDirectory(directory);
            for (int i = 0; i < messages.Count; i++)
                messages[i].ToMime().WriteTo(Path.Combine(directory, (i + 1) + ".eml"));
            foreach (FolderInfo folder in subFolders)
                folder.Write(Path.Combine(directory, folder.DisplayName));
        }
    }

    public sealed class PersonalStorage : IDisposable
    {
        private readonly string createdPath;

        private PersonalStorage(FolderInfo rootFolder, string createdPath)
        {
            RootFolder = rootFolder;
            this.createdPath = createdPath;
        }

        public FolderInfo RootFolder { get; }

        public FolderInfo Store => RootFolder;

        /// <summary>
        /// The version is ignored and nothing is written to path until Dispose, while Aspose's
        /// Create makes the file at once.
        /// </summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            return new PersonalStorage(new FolderInfo(Path.GetFileNameWithoutExtension(path)), path);
        }

        public static PersonalStorage FromFile(string path)
        {
            string temp = NewTempDirectory();
            try
            {
                // A file that is not a zip needs readpst on the PATH, whereas Aspose reads a .pst
                // itself.
                if (IsZip(path))
                    ZipFile.ExtractToDirectory(path, temp);
                else
                    RunReadpst(path, temp);
                string[] top = Directory.GetDirectories(temp);
                return new PersonalStorage(FolderInfo.Load(top.Length == 1 ? top[0] : temp), null);
            }
            finally
            {
                Directory.Delete(temp, true);
            }
        }

        /// <summary>
        /// The folder kind is ignored: this adds an ordinary subfolder called name, unlike Aspose,
        /// which makes the standard folder of that kind.
        /// </summary>
        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            return RootFolder.AddSubFolder(name);
        }

        public void Dispose()
        {
            // A storage opened with FromFile is never written back, so messages added to it are
            // lost, whereas Aspose writes them into the file.
            if (createdPath == null)
                return;
            string temp = NewTempDirectory();
            RootFolder.Write(Path.Combine(temp, RootFolder.DisplayName));
            File.Delete(createdPath);
            ZipFile.CreateFromDirectory(temp, createdPath);
            Directory.Delete(temp, true);
        }

        private static string NewTempDirectory()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        private static bool IsZip(string path)
        {
            byte[] signature = new byte[2];
            using (FileStream file = File.OpenRead(path))
                file.Read(signature, 0, 2);
            return signature[0] == 'P' && signature[1] == 'K';
        }

        private static void RunReadpst(string path, string outputDirectory)
        {
            ProcessStartInfo start = new ProcessStartInfo("readpst", "-e -b -q -o \"" + outputDirectory + "\" \"" + path + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process readpst = Process.Start(start))
            {
                string error = readpst.StandardError.ReadToEnd() + readpst.StandardOutput.ReadToEnd();
                readpst.WaitForExit();
                if (readpst.ExitCode != 0)
                    throw new InvalidDataException("Not a readable .pst/.ost file: " + path + " (" + error.Trim() + ")");
            }
        }
    }
}
