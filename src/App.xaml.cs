using System.Windows;


namespace Road3App
{
    public partial class App : Application
    {

    }
}
