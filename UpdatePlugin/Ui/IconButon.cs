/*
 * A Button subclass that carries four image slots, for the normal, hover, pushed and disabled
 * states, as dependency properties so a style or template can bind to them and swap the picture by
 * state. The static constructor registers all four and redirects DefaultStyleKey to this type. Its
 * look therefore comes from a style keyed to IconButon rather than from the standard Button style.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Zenterix.UpdatePlugin.Ui
{
    /// <summary>
    /// IconButon 的逻辑
    /// </summary>
    public class IconButon : Button
    {
        /// <summary>
        /// Each property is registered with an empty PropertyMetadata, so its value is null until
        /// set. Bindings and XAML write through the property system directly, without calling the
        /// CLR setters below.
        /// </summary>
        public static readonly DependencyProperty NormalImageProperty;

        public static readonly DependencyProperty HoverImageProperty;

        public static readonly DependencyProperty PushedImageProperty;

        public static readonly DependencyProperty DisabledImageProperty;

        static IconButon()
        {
            NormalImageProperty = DependencyProperty.Register("NormalImage", typeof(BitmapImage), typeof(IconButon), new PropertyMetadata());
            HoverImageProperty = DependencyProperty.Register("HoverImage", typeof(BitmapImage), typeof(IconButon), new PropertyMetadata());
            PushedImageProperty = DependencyProperty.Register("PushedImage", typeof(BitmapImage), typeof(IconButon), new PropertyMetadata());
            DisabledImageProperty = DependencyProperty.Register("DisabledImage", typeof(BitmapImage), typeof(IconButon), new PropertyMetadata());
            // Has to run in the static constructor so that the style key is in place before any
            // instance looks up its default style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IconButon), new FrameworkPropertyMetadata(typeof(IconButon)));
        }

        public BitmapImage NormalImage
        {
            get 
            {
                // The cast holds because the property was registered with type BitmapImage, so the
                // property system rejects values of any other type.
                return (BitmapImage)this.GetValue(NormalImageProperty);
            }
            set 
            {
                this.SetValue(NormalImageProperty, value);
            }
        }

        public BitmapImage HoverImage
        {
            get 
            {
                return (BitmapImage)this.GetValue(HoverImageProperty);
            }
            set 
            {
                this.SetValue(HoverImageProperty, value);
            }
        }

        public BitmapImage PushedImage 
        {
            get 
            {
                return (BitmapImage)this.GetValue(PushedImageProperty);
            }
            set 
            {
                this.SetValue(PushedImageProperty, value);
            }
        }

        public BitmapImage DisabledImage
        {
            get 
            {
                return (BitmapImage)this.GetValue(DisabledImageProperty);
            }
            set 
            {
                this.SetValue(DisabledImageProperty, value);
            }
        }

    }
}
