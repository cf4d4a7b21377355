/*
 * Moves a control by a random per-frame velocity, bouncing between 0 and 600 horizontally and 0
 * and 400 vertically. The constructor picks the speeds and installs the translate transform, and
 * each Update call advances Position one step and moves the transform to match.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace GridPerformance
{
    public partial class Ball : UserControl
    {
        TranslateTransform translate = new TranslateTransform();
        double speedX = 2.0d;
        double speedY = 2.0d;
        /// <summary>
        /// Seeded from a new Guid, not the clock, so balls created within the same clock tick
        /// still get their own speeds.
        /// </summary>
        Random ran = new Random(Guid.NewGuid().GetHashCode());

        public Ball()
        {
            InitializeComponent();

            // Next(-200, 200) yields -200 to 199, so each speed is between -2.00 and 1.99 pixels
            // per frame; a zero leaves that axis still.
            speedX = Convert.ToDouble(ran.Next(-200, 200)) / 100;
            speedY = Convert.ToDouble(ran.Next(-200, 200)) / 100;

            TransformGroup transGroup = new TransformGroup();
            transGroup.Children.Add(translate);
            this.RenderTransform = transGroup;
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
        }

        public void Update()
        {
            var x = Position.X + speedX;
            var y = Position.Y + speedY;
            // The out-of-range position is still stored and only the next step moves back: x 599.5
            // with speed 1 gives 600.5, the speed flips to -1, then 599.5.
            if (x < 0 || x > 600) speedX *= -1; // hardcoded values sorry!
            if (y < 0 || y > 400) speedY *= -1;
            Position = new Point(x, y);
            // With top-left alignment, subtracting the size puts the right and bottom edges at
            // Position.
            translate.X = Position.X - this.Width;
            translate.Y = Position.Y - this.Height;
        }


        Point _position;
        public Point Position { get { return _position; } set { _position = value; } }
    }
}
