/*
 * Keeps one process-wide LiteDB store of AppLocal records in the app_locals collection of
 * AppLocalData.db, inside a DataUser folder under the user's local application data. Callers reach
 * it only through Instance, which builds the object on first use; the constructor creates the
 * folder if it is missing and then opens the file. Every method fetches the same collection by
 * name and runs synchronously, so callers block until LiteDB finishes.
 */
using LiteDB;


namespace GalriVio.Core.Models.LiteDataBase
{
    public class AppLocalLiteDb
    {
        private static readonly object _lock = new object();
        private static AppLocalLiteDb? _instance;
        private readonly LiteDatabase _database;
  
        private AppLocalLiteDb()
        {
            string folderPath = Path.Combine(
                                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                "CallerelLuancher",
                                "DataUser");

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            string dbPath = Path.Combine(folderPath, "AppLocalData.db");
            // Connection=shared makes LiteDB open and release the file per operation, so other
            // processes can use it too.
            _database = new LiteDatabase($"Filename={dbPath}; Connection=shared;");
        }

        public static AppLocalLiteDb Instance
        {
            get
            {
                // The outer check skips locking once built; the inner one stops a thread that
                // waited on the lock from building a second instance.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new AppLocalLiteDb();
                        }
                    }
                }
                return _instance;
            }
        }
        public void Add(AppLocal appLocal)
        {
            var collection = _database.GetCollection<AppLocal>("app_locals");
            collection.Insert(appLocal);
        }

        public List<AppLocal> ReadAll()
        {
            var collection = _database.GetCollection<AppLocal>("app_locals");
            return collection.FindAll().ToList();
        }

        public AppLocal? ReadByAppName(string appName)
        {
            var collection = _database.GetCollection<AppLocal>("app_locals");
            // Returns the first match, or null if none; Add does not prevent duplicate names.
            return collection.FindOne(x => x.AppName == appName);
        }
        public bool Update(AppLocal appLocal)
        {
            var collection = _database.GetCollection<AppLocal>("app_locals");
            // Only AppName and AppIcon are copied onto the stored entry, and false means no entry
            // has this Id.
            var existingEntry = collection.FindOne(x => x.Id == appLocal.Id);

            if (existingEntry != null)
            {
                existingEntry.AppName = appLocal.AppName;
                existingEntry.AppIcon = appLocal.AppIcon;
                collection.Update(existingEntry);
                return true;
            }

            return false;
        }
        public bool Delete(string id)
        {
            var collection = _database.GetCollection<AppLocal>("app_locals");
            // Looking the entry up first lets the result report whether anything was removed.
            var entryToDelete = collection.FindById(id);
            if (entryToDelete != null)
            {
                collection.Delete(id);
                return true;
            }
            return false;
        }

        public bool DeleteAll()
        {
            var collection = _database.GetCollection<AppLocal>("app_locals");
            collection.DeleteMany(x => true);
            // Returns true even when the collection was already empty.
            return true;
        }
    }
}
