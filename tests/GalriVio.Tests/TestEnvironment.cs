using System.Runtime.CompilerServices;

namespace GalriVio.Tests;

/// <summary>
/// Points HOME and LocalApplicationData (XDG_DATA_HOME) at a fresh temp folder, with its Desktop
/// made, before any test runs, so runs share no state.
/// </summary>
internal static class TestEnvironment
{
    public static readonly string Home = Directory.CreateTempSubdirectory("galrivio-").FullName;

    [ModuleInitializer]
    internal static void Init()
    {
        Environment.SetEnvironmentVariable("HOME", Home);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Home, "data")).FullName);
        Directory.CreateDirectory(Path.Combine(Home, "Desktop"));
    }
}
