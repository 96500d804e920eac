/*
 * Button with an image, a nickname and a picture exposed as dependency properties for its
 * template. The static constructor selects the style keyed by this type and builds one circle
 * geometry shared by all instances.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UICore;

namespace Voco.Shared.UIComponent
{
    public class VPictureButton : Button
    {
        public static readonly DependencyProperty IconProperty
            = DependencyProperty.Register("Icon",
                typeof(ImageSource), typeof(VPictureButton));
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty sNickProperty
            = DependencyProperty.Register("sNick",
                typeof(string), typeof(VPictureButton));
        public string sNick
        {
            get { return (string)GetValue(sNickProperty); }
            set { SetValue(sNickProperty, value); }
        }
        public static readonly DependencyProperty sPictureProperty
            = DependencyProperty.Register("sPicture",
                typeof(ImageSource), typeof(VPictureButton));
        public ImageSource sPicture
        {
            get { return (ImageSource)GetValue(sPictureProperty); }
            set { SetValue(sPictureProperty, value); }
        }

		/// <summary>
		/// Static, so every picture button uses the same geometry object.
		/// </summary>
		public static EllipseGeometry IconGeometry { get; set; }

		static VPictureButton()
		{
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VPictureButton), new FrameworkPropertyMetadata(typeof(VPictureButton)));

			try {
                // A circle of radius 20 centred at (20, 20), filling a 40×40 square from the
                // origin; left null if construction throws.
                IconGeometry = new EllipseGeometry(new System.Windows.Point(20, 20), 20, 20);
			} catch {}
		}
	}
}
