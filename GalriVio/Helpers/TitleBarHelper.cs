using Windows.UI.ViewManagement;
using Microsoft.UI.Xaml;
using Microsoft.UI;
using WinRT.Interop;
using System.Runtime.InteropServices;

namespace GalriVio.Helpers
{
    /// <summary>
    /// Colours the caption buttons to match a resolved Light or Dark theme, then forces the title
    /// bar to redraw.
    /// </summary>
    internal class TitleBarHelper
    {
        #region P/Invoke

        /// <summary>
        /// WA_INACTIVE and WA_ACTIVE are the wParam values of WM_ACTIVATE (0x0006).
        /// </summary>
        private const int WAINACTIVE = 0;
        private const int WAACTIVE = 1;
        private const int WMACTIVATE = 0x0006;

        [DllImport("user32.dll")]
        private static extern nint GetActiveWindow();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern nint SendMessage(nint hWnd, int msg, int wParam, nint lParam);

        #endregion P/Invoke

        // Hàm cập nhật màu cho title bar theo theme (Light, Dark, hoặc Default)
        public static void UpdateTitleBar(ElementTheme theme)
        {
            // When the system draws the title bar itself, nothing here is changed.
            if (App.MainWindow.ExtendsContentIntoTitleBar == true)
            {
                if (theme == ElementTheme.Default)
                {
                    // Kiểm tra background của title bar trên Windows dựa vào giá trị GetColorValue
                    var uiSettings = new UISettings();
                    var color = uiSettings.GetColorValue(UIColorType.Background);
                    // The system background colour decides Default: exactly White means Light, and
                    // any other colour means Dark.
                    theme = color == Colors.White ? ElementTheme.Light : ElementTheme.Dark;
                }
                if (theme == ElementTheme.Default)
                {
                    theme = Application.Current.RequestedTheme == Microsoft.UI.Xaml.ApplicationTheme.Light ? ElementTheme.Light : ElementTheme.Dark;
                }

                // Cập nhật màu của các nút caption button trên title bar
                App.MainWindow.AppWindow.TitleBar.ButtonForegroundColor = theme switch
                {
                    ElementTheme.Dark => Colors.White,
                    ElementTheme.Light => Colors.Black,
                    _ => Colors.Transparent
                };

                App.MainWindow.AppWindow.TitleBar.ButtonHoverForegroundColor = theme switch
                {
                    ElementTheme.Dark => Colors.White,
                    ElementTheme.Light => Colors.Black,
                    _ => Colors.Transparent
                };

                // An alpha of 51 out of 255 is about 20% opacity, and the pressed colour's 102 is
                // about 40%.
                App.MainWindow.AppWindow.TitleBar.ButtonHoverBackgroundColor = theme switch
                {
                    ElementTheme.Dark => Windows.UI.Color.FromArgb(51, 255, 255, 255),
                    ElementTheme.Light => Windows.UI.Color.FromArgb(51, 0, 0, 0),
                    _ => Colors.Transparent
                };

                App.MainWindow.AppWindow.TitleBar.ButtonPressedBackgroundColor = theme switch
                {
                    ElementTheme.Dark => Windows.UI.Color.FromArgb(102, 255, 255, 255),
                    ElementTheme.Light => Windows.UI.Color.FromArgb(102, 0, 0, 0),
                    _ => Colors.Transparent
                };

                // Đặt background tổng của title bar
                App.MainWindow.AppWindow.TitleBar.BackgroundColor = Colors.Transparent;

                #region Hack Code

                var windowHandle = WindowNative.GetWindowHandle(App.MainWindow);
                // Both orders end in the window's current activation state, so the title bar
                // repaints with the new colours while focus stays where it was.
                if (windowHandle == GetActiveWindow())
                {
                    // Gửi thông điệp WM_ACTIVATE để kích hoạt cập nhật tiêu đề của cửa sổ (nếu cần)
                    SendMessage(windowHandle, WMACTIVATE, WAINACTIVE, IntPtr.Zero);
                    SendMessage(windowHandle, WMACTIVATE, WAACTIVE, IntPtr.Zero);
                }
                else
                {
                    SendMessage(windowHandle, WMACTIVATE, WAACTIVE, IntPtr.Zero);
                    SendMessage(windowHandle, WMACTIVATE, WAINACTIVE, IntPtr.Zero);
                }

                #endregion Hack Code
            }
        }

        // Hàm cập nhật màu của các caption button so với theme hiện tại của ứng dụng
        public static void ApplySystemThemeToCaptionButtons()
        {
            if (App.AppTitlebar is FrameworkElement appTitleBarElement)
            {
                // ActualTheme is always Light or Dark, so the system colour check is skipped on
                // this path.
                UpdateTitleBar(appTitleBarElement.ActualTheme);
            }
        }
    }
}
