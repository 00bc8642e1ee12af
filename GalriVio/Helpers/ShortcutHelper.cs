using GalriVio.Core.Models;

namespace GalriVio.Helpers
{
    /// <summary>
    /// Writes a Desktop .lnk for an app whose executable sits under
    /// LocalApplicationData\CallerelLuancher\Application.
    /// </summary>
    internal class ShortcutHelper
    {
        // Hàm tạo shortcut trên Desktop
        public static void CreateDesktopShortcut(AppCallerel appCallerel)
        {
            // Xác định thư mục chứa ứng dụng trong LocalApplicationData
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string appFolder = Path.Combine(localAppData, "CallerelLuancher", "Application");
            if (!Directory.Exists(appFolder))
            {
                // Nếu thư mục chưa tồn tại, tạo mới.
                Directory.CreateDirectory(appFolder);
            }

            // Giả sử PathOpenApplication là tên tệp thực thi, ví dụ "MyApp.exe"
            string executablePath = Path.Combine(appFolder, appCallerel.PathOpenApplication);
            // A missing executable only logs and returns, so callers get no error and no shortcut
            // is written.
            if (!File.Exists(executablePath))
            {
                Console.WriteLine("Không tìm thấy file: " + executablePath);
                return;
            }

            // Lấy tên ứng dụng (không đuôi) để đặt cho shortcut
            string appName = Path.GetFileNameWithoutExtension(executablePath);

            // Thư mục Desktop của người dùng
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // The shortcut is named after the executable without its extension, so "MyApp.exe"
            // gives "MyApp.lnk" and two apps with the same file name share one shortcut path.
            string shortcutPath = Path.Combine(desktop, appName + ".lnk");

            // Tạo đối tượng WshShell (Windows Script Host Shell)
            IWshRuntimeLibrary.WshShell wsh = new IWshRuntimeLibrary.WshShellClass();
            // CreateShortcut only builds the object in memory; nothing reaches disk until Save.
            IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)wsh.CreateShortcut(shortcutPath);

            // Thiết lập đường dẫn đích cho shortcut
            shortcut.TargetPath = executablePath;
            // (Tùy chọn) Thiết lập thư mục làm việc cho shortcut
            shortcut.WorkingDirectory = Path.GetDirectoryName(executablePath);
            // (Tùy chọn) Thêm mô tả cho shortcut
            shortcut.Description = "Shortcut đến " + appName;
            // (Tùy chọn) Thiết lập biểu tượng cho shortcut (sử dụng chính tệp thực thi làm icon)
            shortcut.IconLocation = executablePath;

            // Lưu shortcut
            shortcut.Save();

            Console.WriteLine("Đã tạo shortcut tại Desktop: " + shortcutPath);
        }
    }
}
