/*
 * Watches *.xml files in three folders: the per-user obviRoWare folder, its Cfg subfolder, and the
 * Cfg folder under the home directory read from the registry. Each change, create, delete or
 * rename is forwarded to a public handler field that the owner assigns. Events are raised on the
 * thread of the given synchronizing object. Each handler logs the event and calls its field while
 * holding a static mutex: one mutex serves the top user folder, and a second one is shared by the
 * user Cfg folder and the default folder.
 */
using System;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using System.Threading;

namespace _tortaNor
{
    class FSWatchers
    {
        /// <summary>
        /// Static, so every FSWatchers instance in the process shares it; it makes the user Cfg and
        /// default folder callbacks run one at a time.
        /// </summary>
        static Mutex protectOnCfgFileChanged = new Mutex();
        /// <summary>
        /// Serializes only the callbacks of the top-level user folder watcher.
        /// </summary>
        static Mutex protectOnAppdataFileChanged = new Mutex();

        FileSystemWatcher appdataWatcher;
        FileSystemWatcher appdataCfgWatcher;
        FileSystemWatcher defaultWatcher;

        public FSWatchers(ISynchronizeInvoke synchronizingObject)
        {
            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\dravaNo\\obviRoWare";
            string appDataCfgPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\dravaNo\\obviRoWare\\Cfg";

            // Only Cfg is checked, but CreateDirectory also creates the missing parent, so both
            // user folders exist before their watchers are built.
            if (!Directory.Exists(appDataCfgPath))
                Directory.CreateDirectory(appDataCfgPath);
            appdataWatcher = new FileSystemWatcher(appDataPath, "*.xml");
            appdataCfgWatcher = new FileSystemWatcher(appDataCfgPath, "*.xml");
            // "Cfg" is appended directly to the registry Home Directory value, so that value must
            // end in a path separator.
            defaultWatcher = new FileSystemWatcher(Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\dravaNo\\obviRoWare", "Home Directory", "").ToString() + "Cfg", "*.xml");
            // With a synchronizing object set, each watcher marshals its events onto that object's
            // thread, for example a form's UI thread.
            appdataWatcher.SynchronizingObject = synchronizingObject;
            appdataCfgWatcher.SynchronizingObject = synchronizingObject;
            defaultWatcher.SynchronizingObject = synchronizingObject;
            // Only write times and file names are watched, so writes raise Changed and name
            // changes raise Created, Deleted and Renamed.
            appdataWatcher.NotifyFilter = NotifyFilters.LastWrite| NotifyFilters.FileName ;
            appdataCfgWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName;
            defaultWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName;
            appdataWatcher.IncludeSubdirectories = false;
            appdataCfgWatcher.IncludeSubdirectories = false;
            defaultWatcher.IncludeSubdirectories = false;

            //Add event handlers
            appdataWatcher.Changed += new FileSystemEventHandler(OnAppdataChanged);
            appdataWatcher.Created += new FileSystemEventHandler(OnAppdataCreated);
            appdataWatcher.Deleted += new FileSystemEventHandler(OnAppdataDeleted);
            appdataWatcher.Renamed += new RenamedEventHandler(OnAppdataRenamed);

            appdataCfgWatcher.Changed += new FileSystemEventHandler(OnAppdataCfgChanged);
            appdataCfgWatcher.Created += new FileSystemEventHandler(OnAppdataCfgCreated);
            appdataCfgWatcher.Deleted += new FileSystemEventHandler(OnAppdataCfgDeleted);
            appdataCfgWatcher.Renamed += new RenamedEventHandler(OnAppdataCfgRenamed);

            defaultWatcher.Changed += new FileSystemEventHandler(OnDefaultChanged);
            defaultWatcher.Created += new FileSystemEventHandler(OnDefaultCreated);
            defaultWatcher.Deleted += new FileSystemEventHandler(OnDefaultDeleted);
            defaultWatcher.Renamed += new RenamedEventHandler(OnDefaultRenamed);

            // Begin watching.
            appdataWatcher.EnableRaisingEvents = true;
            // Events can fire from this point on, so the public handler fields should be assigned
            // right after construction.
            appdataCfgWatcher.EnableRaisingEvents = true;
            defaultWatcher.EnableRaisingEvents = true;
        }

        // Define the event handlers.
        private void OnAppdataChanged(object source, FileSystemEventArgs e)
        {
            // Configuration changes can be triggered by several events,
            // so the handler can be re-entered.  A mutex guards against this.
            Console.WriteLine("File: " + e.FullPath + " " + e.ChangeType);
            // Changed events for this folder go to Log as well as to the console.
            Log.Message("File: " + e.FullPath + " " + e.ChangeType + "\r\n");
            // The mutex is held for the whole forwarded callback, and other events for this folder
            // wait until it is released.
            protectOnAppdataFileChanged.WaitOne();
            AppdataFileChanged(source, e);
            protectOnAppdataFileChanged.ReleaseMutex();
        }

        private void OnAppdataCreated(object source, FileSystemEventArgs e)
        {
            // Specify what is done when a file is created.
            Console.WriteLine("File: " + e.FullPath + " " + e.ChangeType);
            protectOnAppdataFileChanged.WaitOne();
            AppdataFileCreated(source, e);
            protectOnAppdataFileChanged.ReleaseMutex();
        }

        private void OnAppdataDeleted(object source, FileSystemEventArgs e)
        {
            // Specify what is done when a file is deleted.
            Console.WriteLine("File: " + e.FullPath + " " + e.ChangeType);
            protectOnAppdataFileChanged.WaitOne();
            AppdataFileDeleted(source, e);
            protectOnAppdataFileChanged.ReleaseMutex();
        }

        private void OnAppdataRenamed(object source, RenamedEventArgs e)
        {
            Console.WriteLine("File: {0} renamed to {1}", e.OldFullPath, e.FullPath);
            protectOnAppdataFileChanged.WaitOne();
            // RenamedEventArgs derives from FileSystemEventArgs, so it fits the handler field; a
            // receiver that needs OldFullPath must cast it back.
            AppdataFileRenamed(source, e);
            protectOnAppdataFileChanged.ReleaseMutex();
        }

        private void OnAppdataCfgChanged(object source, FileSystemEventArgs e)
        {
            // Configuration changes can be triggered by several events,
            // so the handler can be re-entered.  A mutex guards against this.
            Log.Message("File: " + e.FullPath + " " + e.ChangeType + "\r\n");
            // This mutex is shared with the default folder handlers, so a user Cfg change and a
            // default Cfg change never run their callbacks at once.
            protectOnCfgFileChanged.WaitOne();
            AppdataCfgFileChanged(source, e);
            protectOnCfgFileChanged.ReleaseMutex();
        }

        private void OnAppdataCfgCreated(object source, FileSystemEventArgs e)
        {
            // Specify what is done when a file is created.
            Console.WriteLine("File: " + e.FullPath + " " + e.ChangeType);
            protectOnCfgFileChanged.WaitOne();
            AppdataCfgFileCreated(source, e);
            protectOnCfgFileChanged.ReleaseMutex();
        }

        private void OnAppdataCfgDeleted(object source, FileSystemEventArgs e)
        {
            // Specify what is done when a file is deleted.
            Console.WriteLine("File: " + e.FullPath + " " + e.ChangeType);
            protectOnCfgFileChanged.WaitOne();
            AppdataCfgFileDeleted(source, e);
            protectOnCfgFileChanged.ReleaseMutex();
        }

        private void OnAppdataCfgRenamed(object source, RenamedEventArgs e)
        {
            Console.WriteLine("File: {0} renamed to {1}", e.OldFullPath, e.FullPath);
            protectOnCfgFileChanged.WaitOne();
            AppdataCfgFileRenamed(source, e);
            protectOnCfgFileChanged.ReleaseMutex();
        }

        private void OnDefaultChanged(object source, FileSystemEventArgs e)
        {
            // Configuration changes can be triggered by several events,
            // so the handler can be re-entered.  A mutex guards against this.
            Console.WriteLine("File: " + e.FullPath + " " + e.ChangeType);
            protectOnCfgFileChanged.WaitOne();
            DefaultFileChanged(source, e);
            protectOnCfgFileChanged.ReleaseMutex();
        }

        private void OnDefaultCreated(object source, FileSystemEventArgs e)
        {
            // Specify what is done when a file is created.
            Console.WriteLine("File: " + e.FullPath + " " + e.ChangeType);
            protectOnCfgFileChanged.WaitOne();
            DefaultFileCreated(source, e);
            protectOnCfgFileChanged.ReleaseMutex();
        }

        private void OnDefaultDeleted(object source, FileSystemEventArgs e)
        {
            // Specify what is done when a file is deleted.
            Console.WriteLine("File: " + e.FullPath + " " + e.ChangeType);
            protectOnCfgFileChanged.WaitOne();
            DefaultFileDeleted(source, e);
            protectOnCfgFileChanged.ReleaseMutex();
        }

        private void OnDefaultRenamed(object source, RenamedEventArgs e)
        {
            Console.WriteLine("File: {0} renamed to {1}", e.OldFullPath, e.FullPath);
            protectOnCfgFileChanged.WaitOne();
            DefaultFileRenamed(source, e);
            protectOnCfgFileChanged.ReleaseMutex();
        }
        /// <summary>
        /// These are plain delegate fields, not events: assigning one replaces any earlier handler,
        /// and += can chain several.
        /// </summary>
        public FileSystemEventHandler AppdataFileCreated;
        public FileSystemEventHandler AppdataFileDeleted;
        public FileSystemEventHandler AppdataFileChanged;
        public FileSystemEventHandler AppdataFileRenamed;
        public FileSystemEventHandler AppdataCfgFileCreated;
        public FileSystemEventHandler AppdataCfgFileDeleted;
        public FileSystemEventHandler AppdataCfgFileChanged;
        public FileSystemEventHandler AppdataCfgFileRenamed;
        public FileSystemEventHandler DefaultFileCreated;
        public FileSystemEventHandler DefaultFileDeleted;
        public FileSystemEventHandler DefaultFileChanged;
        public FileSystemEventHandler DefaultFileRenamed;

    }
}
