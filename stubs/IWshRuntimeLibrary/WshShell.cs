// Stand-in for the Windows Script Host Object Model (IWshRuntimeLibrary), which has no COM here.
// Only what ShortcutHelper uses: a shell that makes shortcuts, and a shortcut whose Save writes its
// TargetPath, WorkingDirectory, Description and IconLocation as plain text, one a line.
namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public class WshShellClass : WshShell
    {
        // Builds the shortcut in memory only; nothing reaches the disk before Save.
        public object CreateShortcut(string PathLink) => new WshShortcut(PathLink);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string _path;

        public WshShortcut(string path) => _path = path;

        public string TargetPath { get; set; } = "";
        public string WorkingDirectory { get; set; } = "";
        public string Description { get; set; } = "";
        public string IconLocation { get; set; } = "";

        public void Save() => File.WriteAllLines(_path, [TargetPath, WorkingDirectory, Description, IconLocation]);
    }
}
