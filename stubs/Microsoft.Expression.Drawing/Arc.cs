// Stand-in for the Blend drawing library (xmlns http://schemas.microsoft.com/expression/2010/drawing),
// which no package registry serves: the Arc shape with only the members the app's XAML sets.
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]

namespace Microsoft.Expression.Shapes
{
    public enum UnitType { Pixel, Percent }

    /// <summary>A band of ArcThickness along the ellipse that fills the element, clockwise from
    /// StartAngle to EndAngle (degrees, 0 at the top).</summary>
    public sealed class Arc : Shape
    {
        public static readonly DependencyProperty StartAngleProperty = Register(nameof(StartAngle), 0.0);
        public static readonly DependencyProperty EndAngleProperty = Register(nameof(EndAngle), 90.0);
        public static readonly DependencyProperty ArcThicknessProperty = Register(nameof(ArcThickness), 0.0);
        public static readonly DependencyProperty ArcThicknessUnitProperty = Register(nameof(ArcThicknessUnit), UnitType.Pixel);

        private static DependencyProperty Register(string name, object value) =>
            DependencyProperty.Register(name, value.GetType(), typeof(Arc),
                new FrameworkPropertyMetadata(value, FrameworkPropertyMetadataOptions.AffectsRender));

        public double StartAngle { get => (double)GetValue(StartAngleProperty); set => SetValue(StartAngleProperty, value); }
        public double EndAngle { get => (double)GetValue(EndAngleProperty); set => SetValue(EndAngleProperty, value); }
        public double ArcThickness { get => (double)GetValue(ArcThicknessProperty); set => SetValue(ArcThicknessProperty, value); }
        public UnitType ArcThicknessUnit { get => (UnitType)GetValue(ArcThicknessUnitProperty); set => SetValue(ArcThicknessUnitProperty, value); }

        protected override Size MeasureOverride(Size constraint) => new Size(StrokeThickness, StrokeThickness);

        protected override Size ArrangeOverride(Size finalSize) => finalSize;

        protected override void OnRender(DrawingContext dc) =>
            dc.DrawGeometry(Fill, Stroke == null ? null : new Pen(Stroke, StrokeThickness), DefiningGeometry);

        protected override Geometry DefiningGeometry
        {
            get
            {
                double rx = Math.Max(RenderSize.Width - StrokeThickness, 0) / 2, ry = Math.Max(RenderSize.Height - StrokeThickness, 0) / 2;
                double t = ArcThicknessUnit == UnitType.Percent ? ArcThickness * Math.Min(rx, ry) : ArcThickness;
                double irx = Math.Max(rx - t, 0), iry = Math.Max(ry - t, 0), sweep = EndAngle - StartAngle;
                var c = new Point(RenderSize.Width / 2, RenderSize.Height / 2);
                if (Math.Abs(sweep) >= 360)
                    return new CombinedGeometry(GeometryCombineMode.Exclude, new EllipseGeometry(c, rx, ry), new EllipseGeometry(c, irx, iry));
                Point At(double deg, double x, double y) =>
                    new Point(c.X + x * Math.Sin(deg * Math.PI / 180), c.Y - y * Math.Cos(deg * Math.PI / 180));
                bool large = Math.Abs(sweep) > 180;
                var dir = sweep >= 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;
                var figure = new PathFigure { StartPoint = At(StartAngle, rx, ry), IsClosed = t > 0 };
                figure.Segments.Add(new ArcSegment(At(EndAngle, rx, ry), new Size(rx, ry), 0, large, dir, true));
                if (t > 0)
                {
                    figure.Segments.Add(new LineSegment(At(EndAngle, irx, iry), true));
                    figure.Segments.Add(new ArcSegment(At(StartAngle, irx, iry), new Size(irx, iry), 0, large,
                        dir == SweepDirection.Clockwise ? SweepDirection.Counterclockwise : SweepDirection.Clockwise, true));
                }
                return new PathGeometry(new[] { figure });
            }
        }
    }
}
