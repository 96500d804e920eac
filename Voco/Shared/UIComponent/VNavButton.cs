/*
 * Check-style navigation button with an unread count, unread and mention indicator visibility, and
 * an icon path, all as dependency properties for its template to bind to. A static constructor
 * points the default style at this type and builds one shared rounded-square geometry.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UICore.Buttons;

namespace Voco.Shared.UIComponent
{
    public class VNavButton : FXCheckBase
    {
		public static readonly DependencyProperty UnreadCountProperty
			= DependencyProperty.Register("UnreadCount",
				typeof(long), typeof(VNavButton));
		public long UnreadCount {
			get { return (long)GetValue(UnreadCountProperty); }
			set { SetValue(UnreadCountProperty, value); }
		}

		/// <summary>
		/// With no metadata the default is the enum's zero value, Visibility.Visible, so the
		/// indicator shows unless hidden.
		/// </summary>
		public static readonly DependencyProperty UnreadVisibilityProperty
			= DependencyProperty.Register("UnreadVisibility",
				typeof(Visibility), typeof(VNavButton));
		public Visibility UnreadVisibility {
			get { return (Visibility)GetValue(UnreadVisibilityProperty); }
			set { SetValue(UnreadVisibilityProperty, value); }
		}

		public static readonly DependencyProperty MentionedVisibilityProperty
			= DependencyProperty.Register("MentionedVisibility",
				typeof(Visibility), typeof(VNavButton));
		public Visibility MentionedVisibility {
			get { return (Visibility)GetValue(MentionedVisibilityProperty); }
			set { SetValue(MentionedVisibilityProperty, value); }
		}

		public static readonly DependencyProperty sIconProperty
			= DependencyProperty.Register("sIcon",
				typeof(string), typeof(VNavButton));

		public string sIcon
		{
			get { return (string)GetValue(sIconProperty); }
			set { SetValue(sIconProperty, value); }
		}

		/// <summary>
		/// One instance shared by every nav button; reassigning it changes all of them.
		/// </summary>
		public static RectangleGeometry IconGeometry { get; set; }

		static VNavButton()
		{
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VNavButton), new FrameworkPropertyMetadata(typeof(VNavButton)));

			try {
                // A 48×48 square at the origin with 4-unit corner radii; if construction throws,
                // the property stays null.
                IconGeometry = new RectangleGeometry(new Rect(0, 0, 48, 48), 4, 4);
			} catch {}
		}
	}
}
