/*
 * Starts the screensaver in the mode named by the command-line arguments. With no argument or /s,
 * it opens a topmost window on each screen, all sharing one media controller that starts after
 * every window is shown. With /p, it places a window's content inside the preview window whose
 * handle follows. Any other argument shows a message and shuts down. Exceptions in these paths are
 * caught and ignored.
 */
using gScreenSaver.Controllers;
using System;
using System.Windows;
using System.Windows.Interop;

namespace gScreenSaver
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Hosts the preview content as a child of the preview window; disposing it closes the
        /// hidden window.
        /// </summary>
        private HwndSource _winWpfContent;
        /// <summary>
        /// Cursor position taken when full-screen mode starts, so OnMouseMove can ignore move
        /// events that report no real change.
        /// </summary>
        private int _cursorX;
        private int _cursorY;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                // Only the lowercased prefix is tested, so "/S" and "/s:123" also select
                // full-screen mode.
                if (e.Args.Length == 0)
                    ShowScreensaver();
                else if (e.Args[0].ToLower().StartsWith("/s"))
                    ShowScreensaver();
                else if (e.Args[0].ToLower().StartsWith("/p"))
                    ShowPreview(new IntPtr(Convert.ToInt32(e.Args[1])));
                else if (e.Args[0].ToLower().StartsWith("/c"))
                {
                    MessageBox.Show("This screen saver has no options that you can set.", "hScreenSaver", MessageBoxButton.OK);
                    Shutdown();
                }
                else
                {
                    MessageBox.Show("This screen saver has no options that you can set.", "hScreenSaver", MessageBoxButton.OK);
                    Shutdown();
                }
            }
            catch (Exception)
            {
            }
        }

        private void ShowPreview(IntPtr previewHwnd)
        {
            try
            {
                MovieController movieController = new MovieController(1);
                var window = new ScreenSaverWindow(movieController, 0);
                movieController.Start();
                // The preview's client rectangle sets the hosted size; for Left 0 and Right 152
                // the width is 152.
                if (!NativeMethods.GetClientRect((int)previewHwnd, out var lpRect))
                {
                    // Closing the only window ends the app, and the movie with it.
                    window.Close();
                    return;
                }

                var wpfHandleParam = new HwndSourceParameters("sourceParams")
                {
                    PositionX = 0,
                    PositionY = 0,
                    Height = lpRect.Bottom - lpRect.Top,
                    Width = lpRect.Right - lpRect.Left,
                    ParentWindow = previewHwnd,
                    WindowStyle = NativeMethods.WS_VISIBLE + NativeMethods.WS_CHILD
                };
                _winWpfContent = new HwndSource(wpfHandleParam);
                _winWpfContent.Disposed += (_, __) => window.Close();
                // The window is never shown; only its content is moved into the preview host.
                _winWpfContent.RootVisual = (System.Windows.Media.Visual)window.Content;
            }
            catch
            {
            }
        }

        private void ShowScreensaver()
        {
            try
            {
                _cursorX = System.Windows.Forms.Cursor.Position.X;
                _cursorY = System.Windows.Forms.Cursor.Position.Y;
                // In a remote session no controller is made, so every window gets null and the
                // start call below is skipped.
                var mediaElementController = AppEnvironment.IsRemoteSession ? null : MediaElementController.CreateController(System.Windows.Forms.Screen.AllScreens.Length);
                for (var index = 0; index < System.Windows.Forms.Screen.AllScreens.Length; index++)
                {
                    var screen = System.Windows.Forms.Screen.AllScreens[index];
                    var window = new ScreenSaverWindow(mediaElementController, index)
                    {
                        Left = screen.Bounds.Left,
                        Top = screen.Bounds.Top,
                        Width = screen.Bounds.Width,
                        Height = screen.Bounds.Height,
                        Topmost = true
                    };
                    // Bounds are set first so that maximizing fills the screen the window was
                    // placed on.
                    window.Loaded += (_, __) => window.WindowState = WindowState.Maximized;
                    window.MouseMove += (_, __) => OnMouseMove();
                    window.MouseDown += (_, __) => Current.Shutdown();
                    window.KeyDown += (_, __) => Current.Shutdown();
                    window.Show();
                }
                mediaElementController?.Start();
            }
            catch
            {
            }
        }

        private void OnMouseMove()
        {
            try
            {
                // Shutdown happens only if the cursor has left the position saved at startup.
                if (System.Windows.Forms.Cursor.Position.X == _cursorX && System.Windows.Forms.Cursor.Position.Y == _cursorY)
                    return;

                Current.Shutdown();
            }
            catch
            {
            }
        }
    }
}
