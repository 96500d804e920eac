// A stand-in for Emoji.Wpf's RichTextBox, used by Voco's chat views (ChatView, textchatview,
// VoiceBaseChatView, RichTextBoxKeyEventHelper): a WPF RichTextBox whose Text reads and writes the
// document as plain text. Emoji stay characters of their runs; they are not drawn as pictures.
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Emoji.Wpf
{
    public class RichTextBox : System.Windows.Controls.RichTextBox
    {
        /// <summary>
        /// The document's text: runs, emoji and the text of inline text blocks in order, line
        /// breaks and paragraphs as "\r\n". Setting it replaces the document with one paragraph.
        /// </summary>
        public string Text
        {
            get
            {
                var sb = new StringBuilder();
                bool bFirst = true;
                foreach (Block block in Document.Blocks)
                {
                    if (!bFirst)
                    {
                        sb.Append("\r\n");
                    }
                    bFirst = false;
                    if (block is Paragraph p)
                    {
                        foreach (Inline inline in p.Inlines)
                        {
                            switch (inline)
                            {
                                case Run run:
                                    sb.Append(run.Text);
                                    break;
                                case EmojiInline emoji:
                                    sb.Append(emoji.Text);
                                    break;
                                case LineBreak _:
                                    sb.Append("\r\n");
                                    break;
                                case InlineUIContainer ui when ui.Child is TextBlock tb:
                                    sb.Append(tb.Text);
                                    break;
                            }
                        }
                    }
                }
                return sb.ToString();
            }
            set
            {
                Document.Blocks.Clear();
                Document.Blocks.Add(new Paragraph(new Run(value ?? "")));
                CaretPosition = Document.ContentEnd;
            }
        }
    }
}
