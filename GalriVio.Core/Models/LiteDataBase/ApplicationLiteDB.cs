using LiteDB;
using System.Collections.ObjectModel;

namespace GalriVio.Core.Models.LiteDataBase
{
    /// <summary>
    /// Process-wide singleton over the app catalogue database; every method works on the
    /// "applications" collection and runs on the thread pool via Task.Run.
    /// </summary>
    public class ApplicationLiteDB
    {
        private static readonly object _lock = new object();
        private static ApplicationLiteDB? _instance;
        private readonly LiteDatabase _database;

        // Vietnamese: "Khởi tạo". Private constructor to prevent multiple instances.
        private ApplicationLiteDB()
        {
            string folderPath = Path.Combine(
                                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                "CallerelLuancher",
                                "DataUser");

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            string dbPath = Path.Combine(folderPath, "AppCallerelDatabase.db");
            // Shared connection mode lets this and AppLocalLiteDb open files in the same folder
            // without an exclusive lock held between calls.
            _database = new LiteDatabase($"Filename={dbPath}; Connection=shared;");
        }

        public static ApplicationLiteDB Instance
        {
            get
            {
                // Double-checked locking so concurrent first callers build only one instance and
                // one database connection.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new ApplicationLiteDB();
                        }
                    }
                }
                return _instance;
            }
        }

        // Vietnamese: "Lấy số lượng ứng dụng trong cơ sở dữ liệu" - Lấy tổng số lượng ứng dụng.
        public async Task<int> GetCountAsync()
        {
            return await Task.Run(() =>
            {
                var col = _database.GetCollection<AppCallerel>("applications");
                return col.Count();
            });
        }
        // Vietnamese: "Lấy danh sách ứng dụng từ cơ sở dữ liệu" - Lấy toàn bộ danh sách ứng dụng.
        public async Task<IEnumerable<AppCallerel>> GetApplicationsAsync()
        {

            return await Task.Run(() =>
            {
                var col = _database.GetCollection<AppCallerel>("applications");
                return col.FindAll().ToList();
            });
        }
        // Vietnamese: "Lấy danh sách ứng dụng từ cơ sở dữ liệu" - Lấy danh sách ứng dụng dưới dạng ObservableCollection.
        public async Task<IEnumerable<AppCallerel>> GetApplicationsObservableCollectionAsync()
        {
            return await Task.Run(() =>
            {
                // The ObservableCollection is built but handed back as a plain IEnumerable, so
                // callers must cast to use change notifications.
                ObservableCollection<AppCallerel> appVilapas = new(_database.GetCollection<AppCallerel>("applications").FindAll().ToList());
                return appVilapas.AsEnumerable();
            });
        }
        // Vietnamese: "Lấy ứng dụng theo ID" - Trả về một ứng dụng dựa trên ID đã cho.
        public async Task<AppCallerel> GetApplicationByIdAsync(int Id)
        {
            return await Task.Run(() =>
            {
                var col = _database.GetCollection<AppCallerel>("applications");
                // Returns null (despite the non-nullable return type) when no record has this Id.
                return col.FindById(Id);
            });
        }
        // Vietnamese: "Thêm ứng dụng mới" - Chèn một ứng dụng mới vào cơ sở dữ liệu.
        public async Task InsertApplicationAsync(AppCallerel app)
        {
            await Task.Run(() =>
            {
                var col = _database.GetCollection<AppCallerel>("applications");
                // Vietnamese: "Kiểm tra sự tồn tại của ứng dụng trước khi thêm"
                if (col.FindById(app.Id) == null)
                {
                    col.Insert(app);
                }
            });
        }
        // Vietnamese: "Thêm danh sách ứng dụng" - Chèn danh sách ứng dụng vào cơ sở dữ liệu.
        public async Task InsertApplicationsAsync(IEnumerable<AppCallerel> apps)
        {
            await Task.Run(() =>
            {
                var col = _database.GetCollection<AppCallerel>("applications");
                // Unlike InsertApplicationAsync there is no existence check; an Id already stored
                // makes the bulk insert fail.
                col.InsertBulk(apps);
            });
        }
        // Vietnamese: "Thêm danh sách ứng dụng (ObservableCollection)" - Chèn danh sách ứng dụng kiểu ObservableCollection.
        public async Task InsertApplicationsAsync(ObservableCollection<AppCallerel> apps)
        {
            await Task.Run(() =>
            {
                var col = _database.GetCollection<AppCallerel>("applications");
                // Inserts one at a time with no existence check; a duplicate Id throws partway,
                // leaving earlier items inserted.
                foreach (var app in apps)
                {
                    col.Insert(app);
                }
            });
        }
        // Vietnamese: "Cập nhật ứng dụng" - Cập nhật thông tin một ứng dụng trong cơ sở dữ liệu.
        public async Task UpdateApplicationAsync(AppCallerel app)
        {
            await Task.Run(() =>
            {
                var col = _database.GetCollection<AppCallerel>("applications");
                // Update's bool result is dropped, so a record whose Id is not stored is silently
                // not written.
                col.Update(app);
            });
        }
        // Vietnamese: "Xóa ứng dụng" - Xóa một ứng dụng khỏi cơ sở dữ liệu dựa trên ID.
        public async Task DeleteApplicationAsync(int appId)
        {
            await Task.Run(() =>
            {
                var col = _database.GetCollection<AppCallerel>("applications");
                // Deleting an Id that is not present is not reported to the caller.
                col.Delete(appId);
            });
        }
        // Vietnamese: "Xóa danh sách ứng dụng" - Xóa nhiều ứng dụng khỏi cơ sở dữ liệu dựa trên danh sách đã chọn.
        public async Task DeleteApplicationsAsync(ObservableCollection<AppCallerel> apps)
        {
            await Task.Run(() =>
            {
                var col = _database.GetCollection<AppCallerel>("applications");
                foreach (var app in apps)
                {
                    // Deletes one by one; items whose Id is absent are skipped without notice.
                    col.Delete(app.Id);
                }
            });
        }
        // Vietnamese: "Kiểm tra sự tồn tại của ứng dụng theo ID" - Kiểm tra ứng dụng có tồn tại trong cơ sở dữ liệu hay không.
        public async Task<bool> IsExistByIdAsync(int id)
        {
            return await Task.Run(() =>
            {
                var col = _database.GetCollection<AppCallerel>("applications");
                return col.Exists(a => a.Id == id);
            });
        }


    }
}
