using System.Windows;

namespace Teddy;
/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
}
