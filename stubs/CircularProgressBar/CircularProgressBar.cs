// Stand-in for the outside CircularProgressBar library (no package registry serves it):
// a WPF ring filled clockwise from the top to Value of Maximum, with only what the app uses.
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace CircularProgressBar
{
    public class CircularProgressBar : RangeBase
    {
        private const double Side = 48, Thickness = 5;

        protected override Size MeasureOverride(Size constraint) =>
            new Size(Math.Min(Side, constraint.Width), Math.Min(Side, constraint.Height));

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            InvalidateVisual();
        }

        protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
            base.OnMaximumChanged(oldMaximum, newMaximum);
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            double r = (Math.Min(ActualWidth, ActualHeight) - Thickness) / 2;
            if (r <= 0) return;
            var c = new Point(ActualWidth / 2, ActualHeight / 2);
            if (Background != null) dc.DrawEllipse(null, new Pen(Background, Thickness), c, r, r);
            double share = Maximum > Minimum ? (Value - Minimum) / (Maximum - Minimum) : 0;
            var pen = new Pen(Foreground, Thickness);
            if (share >= 1) { dc.DrawEllipse(null, pen, c, r, r); return; }
            if (share <= 0) return;
            double a = share * 2 * Math.PI;
            var figure = new PathFigure { StartPoint = new Point(c.X, c.Y - r) };
            figure.Segments.Add(new ArcSegment(new Point(c.X + r * Math.Sin(a), c.Y - r * Math.Cos(a)),
                new Size(r, r), 0, share > 0.5, SweepDirection.Clockwise, true));
            dc.DrawGeometry(null, pen, new PathGeometry(new[] { figure }));
        }
    }
}
