// What Silverlight's XAML build would generate from App.xaml.
namespace GridPerformance
{
    public partial class App
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/GridPerformance;component/App.xaml", System.UriKind.Relative));
        }
    }
}
