/*
 * Creates a window, puts a new MainPage in it and shows it when the application starts.
 */
using System.Windows;

namespace SilverlightApplication1
{
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Window window = new Window();
            window.Content = new MainPage();
            window.Show();
        }
    }
}
