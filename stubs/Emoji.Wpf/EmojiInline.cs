// A stand-in for Emoji.Wpf's EmojiInline, read by Voco's textchatview when it rebuilds a message from
// the input's document: one emoji inside the text, drawn as its character.
using System.Windows.Controls;
using System.Windows.Documents;

namespace Emoji.Wpf
{
    public class EmojiInline : InlineUIContainer
    {
        private string text = "";

        public EmojiInline()
        {
            Child = new TextBlock();
        }

        /// <summary>
        /// The emoji's characters.
        /// </summary>
        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                ((TextBlock)Child).Text = text;
            }
        }
    }
}
