/*
 * Fills LayoutRoot with 150 balls once the page has loaded, and steps every child once per
 * rendered frame. The frame handler is attached in the constructor, so frames before loading loop
 * over an empty collection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace GridPerformance
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();
            System.Windows.Media.CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
            this.Loaded += new RoutedEventHandler(Page_Loaded);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeMyControls();
        }

        private void InitializeMyControls()
        {
            var random = new System.Random();
            for (int i = 0; i < 150; i++)
            {
                // The upper bound is exclusive, so starting positions fall from 0 to Width-1 and
                // from 0 to Height-1.
                double x = random.Next(0, (int)this.Width);
                double y = random.Next(0, (int)this.Height);
                LayoutRoot.Children.Add(new Ball() { Position = new Point(x, y) });
            }
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            // Each child is cast to Ball, so LayoutRoot must hold only balls.
            foreach (Ball ball in LayoutRoot.Children)
            {
                ball.Update();
            }
        }
    }
}
