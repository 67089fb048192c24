/*
 * Wraps content in a templated box that the user can drag and rotate with the mouse, using two
 * handle ellipses from the template. Pressing a handle captures the mouse and records a mode in
 * _interaction. MouseMove then feeds the pointer offset into X and Y, or the swept angle into
 * Angle, and releasing the button ends the mode. X and Y keep raw values, while OnPropertyChanged
 * snaps them to a 20-unit grid and writes the result into Margin. When AllowMove is true, hovering
 * shows the handle panel and lifts the control above its siblings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace Road3App.Views.UserControls
{
    public class TransformControl : ContentControl
    {
        private int _previousZIndex;
        /// <summary>
        /// For a move this point is in the parent's coordinates, and for a rotation it is in the
        /// control's own coordinates.
        /// </summary>
        private Point _previousPosition = new Point();
        /// <summary>
        /// This is the Angle at the moment rotation began, and the swept angle is added to it.
        /// </summary>
        private double _previousAngle = 0;
        /// <summary>
        /// 0 means idle, 1 means moving and 2 means rotating.
        /// </summary>
        private int _interaction = 0;
        private Panel _controlContainer = null;

        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            "Angle", typeof(double), typeof(TransformControl), new PropertyMetadata(0.0));
        public static readonly DependencyProperty XProperty = DependencyProperty.Register(
            "X", typeof(double), typeof(TransformControl), new PropertyMetadata(0.0));
        public static readonly DependencyProperty YProperty = DependencyProperty.Register(
            "Y", typeof(double), typeof(TransformControl), new PropertyMetadata(0.0));
        public static readonly DependencyProperty AllowMoveProperty = DependencyProperty.Register(
            "AllowMove", typeof(bool), typeof(TransformControl), new PropertyMetadata(true));

        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        public double X
        {
            get { return (double)GetValue(XProperty); }
            set { SetValue(XProperty, value); }
        }

        public double Y
        {
            get { return (double)GetValue(YProperty); }
            set { SetValue(YProperty, value); }
        }

        public bool AllowMove
        {
            get { return (bool)GetValue(AllowMoveProperty); }
            set { SetValue(AllowMoveProperty, value); }
        }

        static TransformControl()
        {
            // The control draws its default style, and so the Rotate, Move and ControlGrid parts,
            // from the style keyed by this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TransformControl),
                new FrameworkPropertyMetadata(typeof(TransformControl)));
        }

        public TransformControl()
        {
            this.MouseEnter += Control_MouseEnter;
            this.MouseLeave += Control_MouseLeave;
            this.MouseMove += Control_MouseMove;
            this.MouseLeftButtonUp += Control_MouseLeftButtonUp;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only the Margin is snapped, so X and Y go on adding small drag offsets while the
            // visible position jumps in 20-unit steps.
            if (e.Property == XProperty || e.Property == YProperty)
            {
                // Snap to grid
                const int grid = 20;
                // The remainder is taken from 0 to 20 for negative X as well. Example: X = 33 gives
                // 13, which rounds up to 40, and X = -13 gives 7, which rounds down to -20.
                double _x = (X % grid + grid) % grid;
                double _y = (Y % grid + grid) % grid;
                // grid / 2 is the integer 10, so a remainder of exactly 10 rounds up: X = 10
                // becomes 20.
                double x = X + ((_x >= grid / 2) ? (grid - _x) : (-_x));
                double y = Y + ((_y >= grid / 2) ? (grid - _y) : (-_y));
                // Both coordinates are recomputed whichever one changed, and the right and bottom
                // margins are set to 0.
                this.Margin = new Thickness(x, y, 0, 0);
            }
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Measures, about the control's centre, the angle in degrees from the press point to the
        /// current point. The result can fall anywhere between -360 and 360: a press at 170 degrees
        /// and a pointer at -170 degrees give -340.
        /// </summary>
        private double GetAngle(Point currentPosition)
        {
            Point offset = new Point(ActualWidth / 2, ActualHeight / 2);

            double previousX = _previousPosition.X - offset.X;
            double previousY = _previousPosition.Y - offset.Y;
            double currentX = currentPosition.X - offset.X;
            double currentY = currentPosition.Y - offset.Y;

            double previousAngle = Math.Atan2(previousY, previousX);
            double currentAngle = Math.Atan2(currentY, currentX);

            double angle = (currentAngle - previousAngle) * (180 / Math.PI);

            return angle;
        }

        private void Rotate(double angle)
        {
            // The C# remainder keeps the sign of the angle, so the result is cut toward zero to a
            // multiple of 15: 37 gives 30 and -37 gives -30.
            Angle = ((angle - (angle % 15)) + _previousAngle);
        }

        private void Translate(double deltaX, double deltaY)
        {
            // Each assignment raises OnPropertyChanged separately, so the Margin is snapped twice
            // per move.
            X = X + deltaX;
            Y = Y + deltaY;
        }

        public override void OnApplyTemplate()
        {
            // The template must provide ellipses named Rotate and Move and a panel named
            // ControlGrid, because the results are used without a null check.
            Ellipse rotateControl = GetTemplateChild("Rotate") as Ellipse;
            rotateControl.MouseLeftButtonDown += RotateControlLeftButtonDown;

            Ellipse moveControl = GetTemplateChild("Move") as Ellipse;
            moveControl.MouseLeftButtonDown += MoveControlLeftButtonDown;

            _controlContainer = GetTemplateChild("ControlGrid") as Panel;
            base.OnApplyTemplate();
        }

        private void MoveControlLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With the mouse captured, MouseMove and MouseLeftButtonUp still reach this control
            // when a fast drag leaves its bounds.
            CaptureMouse();
            _interaction = 1;
            // Taken in the parent, which does not move with the control, so each MouseMove adds
            // only the offset since the last one.
            _previousPosition = e.GetPosition(VisualParent as IInputElement);
        }

        private void RotateControlLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CaptureMouse();
            _interaction = 2;
            // _previousPosition is not updated while rotating, so GetAngle always measures from
            // this press point.
            _previousPosition = e.GetPosition(this);
            _previousAngle = Angle;
        }

        private void Control_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _interaction = 0;
            // Any mode, move or rotate, ends here together with the capture.
            ReleaseMouseCapture();
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (_interaction != 0)
            {
                // Only the rotation branch uses this point.
                Point currentPosition = e.GetPosition(this);

                if (_interaction == 1)
                {
                    Point parentPosition = e.GetPosition(VisualParent as IInputElement);
                    double deltaX = parentPosition.X - _previousPosition.X;
                    double deltaY = parentPosition.Y - _previousPosition.Y;
                    _previousPosition = parentPosition;

                    Translate(deltaX, deltaY);
                }
                else if (_interaction == 2)
                {
                    double angle = GetAngle(currentPosition);
                    Rotate(angle);
                }
            }
        }

        private void Control_MouseLeave(object sender, MouseEventArgs e)
        {
            // The handles are hidden whether or not AllowMove is set.
            _controlContainer.Visibility = Visibility.Hidden;
            // Only MouseEnter with AllowMove raised the Z-index and saved the old one.
            if (AllowMove) Panel.SetZIndex(this, _previousZIndex);
        }

        private void Control_MouseEnter(object sender, MouseEventArgs e)
        {
            if (AllowMove)
            {
                _controlContainer.Visibility = Visibility.Visible;
                // The old Z-index is saved so that MouseLeave can restore it.
                _previousZIndex = Panel.GetZIndex(this);
                Panel.SetZIndex(this, 999999);
            }
        }
    }
}
