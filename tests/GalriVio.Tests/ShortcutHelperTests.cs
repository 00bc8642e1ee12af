/*
 * Checks that ShortcutHelper.CreateDesktopShortcut writes a Desktop .lnk named after the
 * executable only when that file exists under the data folder's CallerelLuancher/Application.
 */
using GalriVio.Core.Models;
using GalriVio.Helpers;

namespace GalriVio.Tests;

public class ShortcutHelperTests
{
    [Fact]
    public void CreateDesktopShortcut_WritesOneOnlyForAnExistingExecutable()
    {
        var appFolder = Path.Combine(TestEnvironment.Home, "data", "CallerelLuancher", "Application");
        var executable = Path.Combine(Directory.CreateDirectory(appFolder).FullName, "Notes.exe");
        File.WriteAllText(executable, "");
        var desktop = Path.Combine(TestEnvironment.Home, "Desktop");

        ShortcutHelper.CreateDesktopShortcut(new AppCallerel { PathOpenApplication = "Missing.exe" });
        Assert.False(File.Exists(Path.Combine(desktop, "Missing.lnk")));

        ShortcutHelper.CreateDesktopShortcut(new AppCallerel { PathOpenApplication = "Notes.exe" });
        // Save writes TargetPath first, so the first line is the resolved full executable path.
        Assert.Equal(executable, File.ReadLines(Path.Combine(desktop, "Notes.lnk")).First());
    }
}
