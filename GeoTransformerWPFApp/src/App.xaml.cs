using System.Windows;

namespace GeoTransformerWPFApp
{
    /// <summary>
    /// The start: opens MainWindow with the MahApps resources that it needs.
    /// </summary>
    public partial class App : Application
    {
    }
}
