using GalriVio.Helpers;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace GalriVio
{
    /// <summary>
    /// The launcher's start: one main window whose content extends into the title bar, with the
    /// app's own title bar element; the caption buttons follow that element's theme.
    /// </summary>
    public partial class App : Application
    {
        public static Window MainWindow { get; private set; }

        public static UIElement AppTitlebar { get; private set; }

        [STAThread]
        private static void Main()
        {
            WinRT.ComWrappersSupport.InitializeComWrappers();
            Start(_ => new App());
        }

        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            var titleBar = new TextBlock { Text = "GalriVio", Margin = new Thickness(12, 8, 0, 8) };
            AppTitlebar = titleBar;
            MainWindow = new Window { Title = "GalriVio", Content = new Grid { Children = { titleBar } } };
            MainWindow.ExtendsContentIntoTitleBar = true;
            MainWindow.SetTitleBar(titleBar);
            MainWindow.Activate();

            TitleBarHelper.ApplySystemThemeToCaptionButtons();
            titleBar.ActualThemeChanged += (_, _) => TitleBarHelper.ApplySystemThemeToCaptionButtons();
        }
    }
}
