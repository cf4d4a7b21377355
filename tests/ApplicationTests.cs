/*
 * Runs App through the plug-in's Application.Run for zero, a thousand or one frame, then checks
 * the balls under LayoutRoot or what reaches Console.Error. Each test builds a new App, but
 * CompositionTarget.Rendering and Console.Error are static, so the error test detaches its handler
 * and restores the writer in a finally block to keep other tests unaffected.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Xunit;

namespace GridPerformance.Tests
{
    // One class, since CompositionTarget.Rendering and the console are shared.
    public class ApplicationTests
    {
        private static Ball[] Balls(App app)
        {
            // Reaches LayoutRoot through FindName and casts every child to Ball, so any non-Ball
            // child makes the helper throw InvalidCastException.
            return ((Grid)((Page)app.RootVisual).FindName("LayoutRoot")).Children.Cast<Ball>().ToArray();
        }

        [Fact]
        public void StartPutsOneHundredFiftyBallsOnWholePixelsInsideThePage()
        {
            var app = new App();
            // Zero frames still runs Startup, Loaded and Exit, so this checks only where the balls
            // are placed at start.
            app.Run(0);

            Ball[] balls = Balls(app);
            Assert.Equal(150, balls.Length);
            Assert.All(balls, ball =>
            {
                Assert.InRange(ball.Position.X, 0, 600);
                Assert.InRange(ball.Position.Y, 0, 400);
                Assert.Equal(Math.Floor(ball.Position.X), ball.Position.X);
                Assert.Equal(Math.Floor(ball.Position.Y), ball.Position.Y);
            });
        }

        [Fact]
        public void FramesKeepBallsWithinAStepOfThePageAndTheirCornerAtPosition()
        {
            var app = new App();
            app.Run(1000);

            Assert.All(Balls(app), ball =>
            {
                // The bounds are two pixels wider than the page on each side, so a ball may stand
                // just past an edge after a frame.
                Assert.InRange(ball.Position.X, -2, 602);
                Assert.InRange(ball.Position.Y, -2, 402);
                var translate = (TranslateTransform)((TransformGroup)ball.RenderTransform).Children[0];
                // The group's first child must be the translation, and it must equal Position
                // minus 20 on each axis.
                Assert.Equal(ball.Position.X - 20, translate.X);
                Assert.Equal(ball.Position.Y - 20, translate.Y);
            });
        }

        [Fact]
        public void AnUnhandledErrorIsReportedOnTheBrowserConsole()
        {
            const string message = "a \"quoted\" C:\\path\r\nnext line";
            EventHandler fail = (sender, e) => { throw new InvalidOperationException(message); };
            TextWriter standardError = Console.Error;
            var console = new StringWriter();
            CompositionTarget.Rendering += fail;
            Console.SetError(console);
            try
            {
                new App().Run(1);
            }
            finally
            {
                CompositionTarget.Rendering -= fail;
                Console.SetError(standardError);
            }

            // The expected text turns the message's double quotes into single quotes and its CRLF
            // into LF, and three spaces come before the stack trace.
            Assert.StartsWith("Unhandled Error in Silverlight 2 Application a 'quoted' C:\\path\nnext line   at ", console.ToString());
        }
    }
}
