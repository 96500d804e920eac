// A stand-in for Emoji.Wpf's Picker, used by Voco's chat views: a button that opens a panel of emoji;
// clicking one closes the panel and raises Picked with its characters.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Emoji.Wpf
{
    public class EmojiPickedEventArgs : EventArgs
    {
        public EmojiPickedEventArgs(string emoji)
        {
            Emoji = emoji;
        }

        public string Emoji { get; }
    }

    public class Picker : UserControl
    {
        /// <summary>
        /// This stub offers only these 28 emoji in one panel, unlike Emoji.Wpf's picker, which
        /// lists the whole emoji set sorted into groups.
        /// </summary>
        private static readonly string[] vEmoji =
        {
            "😀", "😁", "😂", "🤣", "😊", "😍", "😘", "😎", "🤔", "😴", "😢", "😭", "😡", "😱",
            "👍", "👎", "👏", "🙏", "💪", "👋", "🎉", "❤️", "💔", "🔥", "⭐", "🌹", "🍺", "☕"
        };

        private readonly Popup popup;

        public event EventHandler<EmojiPickedEventArgs> Picked;

        public Picker()
        {
            var panel = new WrapPanel { Width = 7 * 32, Background = SystemColors.WindowBrush };
            foreach (var emoji in vEmoji)
            {
                var item = new Button { Content = emoji, Width = 32, Height = 32, FontSize = 18 };
                item.Click += (s, e) =>
                {
                    popup.IsOpen = false;
                    Picked?.Invoke(this, new EmojiPickedEventArgs(emoji));
                };
                panel.Children.Add(item);
            }
            var toggle = new ToggleButton { Content = vEmoji[0], FontSize = 16, Padding = new Thickness(4, 0, 4, 0) };
            popup = new Popup { Child = new Border { Child = panel, BorderThickness = new Thickness(1), BorderBrush = SystemColors.ActiveBorderBrush }, PlacementTarget = toggle, Placement = PlacementMode.Top, StaysOpen = false };
            popup.Closed += (s, e) => toggle.IsChecked = false;
            toggle.Checked += (s, e) => popup.IsOpen = true;
            var root = new Grid();
            root.Children.Add(toggle);
            root.Children.Add(popup);
            Content = root;
        }
    }
}
