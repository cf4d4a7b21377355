// What Silverlight's XAML build would generate from Page.xaml.
namespace GridPerformance
{
    public partial class Page
    {
        internal System.Windows.Controls.Grid LayoutRoot;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/GridPerformance;component/Page.xaml", System.UriKind.Relative));
            this.LayoutRoot = (System.Windows.Controls.Grid)this.FindName("LayoutRoot");
        }
    }
}
