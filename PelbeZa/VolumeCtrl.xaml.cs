/*
 * Acts as a horizontal volume slider built on processBar. On click and while the left button is
 * held during a drag, the value is set from the pointer's X position as a percentage of the
 * control's Width. Every value change is re-raised as the bubbling ValueChanged event.
 * UserSlideValueChanged is raised as well, but only when the change happens while the left button
 * is pressed over the control. The bar is clipped to a wedge on Loaded and on each size change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace PelbeZa
{
    /// <summary>
    /// VolumeCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class VolumeCtrl : UserControl
    {
        public static readonly RoutedEvent ValueChangedProperty = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(VolumeCtrl));
        public event RoutedPropertyChangedEventHandler<double> ValueChanged
        {
            add { this.AddHandler(ValueChangedProperty, value); }
            remove { this.RemoveHandler(ValueChangedProperty, value); }
        }
        public static readonly RoutedEvent UserSlideValueChangedProperty = EventManager.RegisterRoutedEvent("UserSlideValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(VolumeCtrl));
        public event RoutedPropertyChangedEventHandler<double> UserSlideValueChanged
        {
            add { this.AddHandler(UserSlideValueChangedProperty, value); }
            remove { this.RemoveHandler(UserSlideValueChangedProperty, value); }
        }
        public VolumeCtrl()
        {
            DataContext = PelbeZa.module.PlayerModule.Instance;
            this.Loaded += (o, e) =>
            {
                update();
            };
            InitializeComponent();
        }
        private void update()
        {
            // The points outline a wedge 3 px tall at the left edge that rises to full Height at
            // the right, built from Width and Height rather than the actual rendered size.
            var border = new PathGeometry();
            border.Figures = new PathFigureCollection() {
               new PathFigure{Segments=new PathSegmentCollection(){
                   new PolyLineSegment(new List<Point>(){
                       new Point(0, Height-3),
                       new Point(0, Height),
                       new Point(Width, Height),
                       new Point(Width, 0),
                       new Point(0, Height-3)
                   },false)

               }}};
            processBar.Clip = border;
        }
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            update();
        }
        //将鼠标按下的位置，转换为所需的值
        private void ProgressBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point mousePosition = e.GetPosition(this);
            // Example: with Width 80, a click at X 20 gives 25; positions left of the control give
            // negative values, which are raised to 0.
            double pos = (mousePosition.X / this.Width) * 100.0;//计算出鼠标点击的位置
            processBar.Value = pos > 0 ? pos : 0;
        }
        //按下鼠标当拖动时的控制
        private void ProgressBar_MouseMove(object sender, MouseEventArgs e)
        {
            // Uses the same mapping as the press handler, so the value follows the pointer while
            // dragging.
            if (Mouse.LeftButton == MouseButtonState.Pressed)//判断是否为按下左键状态
            {
                Point mousePosition = e.GetPosition(this);
                double pos = (mousePosition.X / this.Width) * 100.0;//计算求值
                processBar.Value = pos > 0 ? pos : 0;
            }
        }

        private double getValue()
        {
            return processBar.Value;
        }

        private void processBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Raised for every change, including changes made by bindings or code, not only those
            // from user input.
            var value = new RoutedPropertyChangedEventArgs<double>(e.OldValue, e.NewValue, ValueChangedProperty);
            this.RaiseEvent(value);
            var pos = Mouse.GetPosition(this);
            // This rect spans X from -2 to Width and Y from -2 to Height, so it adds a 2 px margin
            // only on the left and top.
            var rect = new Rect(-2, -2, Width + 2, Height + 2);
            if (rect.Contains(pos) && Mouse.LeftButton == MouseButtonState.Pressed)
            {
                var valueUserSlide = new RoutedPropertyChangedEventArgs<double>(e.OldValue, e.NewValue, UserSlideValueChangedProperty);
                this.RaiseEvent(valueUserSlide);
            }
        }
    }
}
