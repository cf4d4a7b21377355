// What Silverlight's XAML build would generate from Ball.xaml.
namespace GridPerformance
{
    public partial class Ball
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/GridPerformance;component/Ball.xaml", System.UriKind.Relative));
        }
    }
}
