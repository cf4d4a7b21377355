using System;
using System.Windows.Controls;

namespace GridPerformance
{
    // Does the plug-in's part: starts the application, draws the frames, then prints where each
    // ball stands.
    public static class Program
    {
        public static void Main(string[] args)
        {
            var app = new App();
            app.Run(args.Length > 0 ? int.Parse(args[0]) : 60);
            var layoutRoot = (Grid)((Page)app.RootVisual).FindName("LayoutRoot");
            foreach (Ball ball in layoutRoot.Children)
            {
                Console.WriteLine(FormattableString.Invariant($"{ball.Position.X} {ball.Position.Y}"));
            }
        }
    }
}
