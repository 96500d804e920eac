/*
 * Button with an icon, a nickname and a video image exposed as dependency properties for its
 * template. The static constructor selects the style keyed by this type and builds one circle
 * geometry shared by all instances.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Voco.Shared.UIComponent
{
    public class VVideoButton : Button
    {
        public static readonly DependencyProperty IconProperty
            = DependencyProperty.Register("Icon",
                typeof(ImageSource), typeof(VVideoButton));
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty sNickProperty
            = DependencyProperty.Register("sNick",
                typeof(string), typeof(VVideoButton));
        public string sNick
        {
            get { return (string)GetValue(sNickProperty); }
            set { SetValue(sNickProperty, value); }
        }
        public static readonly DependencyProperty sVideoProperty
            = DependencyProperty.Register("sVideo",
                typeof(ImageSource), typeof(VVideoButton));
        /// <summary>
        /// Typed as ImageSource despite the string-style name, so it takes an image, not a path.
        /// </summary>
        public ImageSource sVideo
        {
            get { return (ImageSource)GetValue(sVideoProperty); }
            set { SetValue(sVideoProperty, value); }
        }

		/// <summary>
		/// Static, so every video button uses the same geometry object.
		/// </summary>
		public static EllipseGeometry IconGeometry { get; set; }

		static VVideoButton()
		{
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VVideoButton), new FrameworkPropertyMetadata(typeof(VVideoButton)));

			try {
                // A circle of radius 20 centred at (20, 20), filling a 40×40 square; left null if
                // construction throws.
                IconGeometry = new EllipseGeometry(new System.Windows.Point(20, 20), 20, 20);
			} catch {}
		}
    }
}
