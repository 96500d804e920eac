/*
 * Button with an icon, a room name and a member text exposed as dependency properties for its
 * template. The static constructor selects the style keyed by this type and builds one circle
 * geometry shared by all instances.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UICore;

namespace Voco.Shared.UIComponent
{
    public class VSquareButton : Button
    {
        public static readonly DependencyProperty IconProperty
            = DependencyProperty.Register("Icon",
                typeof(ImageSource), typeof(VSquareButton));
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty sRoomNameProperty
            = DependencyProperty.Register("sRoomName",
                typeof(string), typeof(VSquareButton));
        public string sRoomName
        {
            get { return (string)GetValue(sRoomNameProperty); }
            set { SetValue(sRoomNameProperty, value); }
        }
        public static readonly DependencyProperty sRoomMemberProperty
            = DependencyProperty.Register("sRoomMember",
                typeof(string), typeof(VSquareButton));
        /// <summary>
        /// A string, so any count is formatted by whoever sets it.
        /// </summary>
        public string sRoomMember
        {
            get { return (string)GetValue(sRoomMemberProperty); }
            set { SetValue(sRoomMemberProperty, value); }
        }

		/// <summary>
		/// Static, so every square button uses the same geometry object.
		/// </summary>
		public static EllipseGeometry IconGeometry { get; set; }

		static VSquareButton()
		{
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VSquareButton), new FrameworkPropertyMetadata(typeof(VSquareButton)));

			try {
                // A circle of radius 48 centred at (48, 48), filling a 96×96 square from the
                // origin; left null if construction throws.
                IconGeometry = new EllipseGeometry(new System.Windows.Point(48, 48), 48, 48);
			} catch {}
		}
	}
}
