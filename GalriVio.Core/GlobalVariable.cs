/*
 * Holds process-wide settings as static properties that any code may change, so readers always see
 * the latest value assigned.
 */
namespace GalriVio.Core
{
    public static class GlobalVariable
    {
        public static string AppVersion { get; set; } = "1.0.0";
        public static int MaxItems { get; set; } = 100;
        public static bool IsWebviewInitialized { get; set; } = false;
        public static string ApiBaseUrl { get; set; } = "https://apps.example";
    }
}
