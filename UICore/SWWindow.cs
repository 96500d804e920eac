using System.Windows;
using System.Windows.Controls;

namespace UICore
{
    /// <summary>
    /// Window base with its own title bar (template in Themes/Generic.xaml): title, minimise,
    /// maximise and close buttons. The close button calls OnCloseButtonClicked, which closes the
    /// window unless a subclass does something else there.
    /// </summary>
    public class SWWindow : Window
    {
        static SWWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SWWindow), new FrameworkPropertyMetadata(typeof(SWWindow)));
        }

        /// <summary>
        /// The title bar buttons; set once the template is applied (before Loaded).
        /// </summary>
        public Button MinimizeButton { get; private set; }
        public Button MaximizeButton { get; private set; }
        private Button closeButton;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            MinimizeButton = GetTemplateChild("PART_MinimizeButton") as Button;
            MaximizeButton = GetTemplateChild("PART_MaximizeButton") as Button;
            closeButton = GetTemplateChild("PART_CloseButton") as Button;
            if (MinimizeButton != null)
            {
                MinimizeButton.Click += (s, e) => WindowState = WindowState.Minimized;
            }
            if (MaximizeButton != null)
            {
                // Toggles between maximised and normal.
                MaximizeButton.Click += (s, e) => WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
            }
            if (closeButton != null)
            {
                closeButton.Click += (s, e) => OnCloseButtonClicked();
            }
        }

        protected virtual void OnCloseButtonClicked()
        {
            Close();
        }
    }
}
