/*
 * Member-list button built on FXTextButtonBase that exposes role type, icon and room level as
 * dependency properties for its theme template to bind to. The static constructor makes the
 * control look up the default style keyed by its own type instead of the base type's.
 */
using System.Windows;
using System.Windows.Controls;
using UICore.Buttons;

namespace Voco.Shared.UIComponent
{
    public class VMemberButton : FXTextButtonBase
    {
        /// <summary>
        /// Registered without metadata, so the default is 0 until a style, binding or caller sets
        /// it.
        /// </summary>
        public static readonly DependencyProperty iRoleTypeProperty
            = DependencyProperty.Register("iRoleType",
                typeof(int), typeof(VMemberButton));
        public int iRoleType
        {
            get { return (int)GetValue(iRoleTypeProperty); }
            set { SetValue(iRoleTypeProperty, value); }
        }

        /// <summary>
        /// Static properties shared by every instance; changing one at run time changes it for all
        /// member buttons.
        /// </summary>
        public static string MEMBER_ROLE_OWNER { get; set; } = "房主";
        public static string MEMBER_ROLE_ADMIN { get; set; } = "管理员";

        public static readonly DependencyProperty sIconProperty
            = DependencyProperty.Register("sIcon",
                typeof(string), typeof(VMemberButton));

        public string sIcon
        {
            get { return (string)GetValue(sIconProperty); }
            set { SetValue(sIconProperty, value); }
        }

        public static readonly DependencyProperty iUserRoomLevelProperty
            = DependencyProperty.Register("iUserRoomLevel",
                typeof(int), typeof(VMemberButton));
        public int iUserRoomLevel
        {
            get { return (int)GetValue(iUserRoomLevelProperty); }
            set { SetValue(iUserRoomLevelProperty, value); }
        }

        public static readonly DependencyProperty sUserRoomLevelProperty
            = DependencyProperty.Register("sUserRoomLevel",
                typeof(string), typeof(VMemberButton));

        public string sUserRoomLevel
        {
            get { return (string)GetValue(sUserRoomLevelProperty); }
            set { SetValue(sUserRoomLevelProperty, value); }
        }

        static VMemberButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VMemberButton), new FrameworkPropertyMetadata(typeof(VMemberButton)));
        }
    }
}
