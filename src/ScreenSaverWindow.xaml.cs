using gScreenSaver.Controllers;
using System.Windows;

namespace gScreenSaver
{
    /// <summary>
    /// Interaction logic for ScreenSaverWindow.xaml
    /// </summary>
    public partial class ScreenSaverWindow : Window
    {
        public ScreenSaverWindow(MovieController controller, int index)
        {
            InitializeComponent();
            // In a remote session there is no controller, and the window stays black.
            controller?.SetPlayer(index, Player);
        }
    }
}
