/*
 * Splits Enter handling for an Emoji.Wpf rich text box: Ctrl+Enter inserts a line break at the
 * caret, and Enter alone triggers the send callbacks. Both paths mark the key event handled, so
 * the box does not also apply its own Enter behavior. Keys other than Enter are left alone.
 */
using System;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Voco.Pages.Helper
{
    class RichTextBoxKeyEventHelper
    {
        public delegate void CallbacakFun();
        public delegate void CallbacakFunWithParam(String txt);

        // ctrl + enter  换行, enter 发送
        public static void HandleEnterShortcut(Emoji.Wpf.RichTextBox richTextBox, KeyEventArgs eventArgs, CallbacakFun callbacak, CallbacakFunWithParam callbacakFunWithPara)
        {
            try
            {
                if (eventArgs.Key == Key.Enter)    // Enter Key
                {
                   // Either Ctrl key counts. The state is read from the live keyboard rather than
                   // from the event arguments.
                   if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                   {
                            // ctrl + enter 
                            if (!richTextBox.Selection.IsEmpty)
                                richTextBox.Selection.Start.DeleteTextInRun(richTextBox.Selection.Text.Length);

                            // Re-creates the caret position at offset 0 with forward logical
                            // direction, so the inserted text lands at the caret. Any selected
                            // text has already been removed just above.
                            richTextBox.CaretPosition = richTextBox.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
                            // Inserts a carriage-return and line-feed pair into the current run
                            // instead of creating a new paragraph.
                            richTextBox.CaretPosition.InsertTextInRun("\r\n");


                            eventArgs.Handled = true;
                    }
                   else
                   {
                            // pure enter
                            if (eventArgs.Key == Key.Enter)                                     //判断是回车键
                            {
                                // The callbacks run in a fixed order: the parameterless one first,
                                // then the one that takes text. A null callback is skipped.
                                if(callbacak!=null)
                                {
                                    callbacak();
                                }

                                if(callbacakFunWithPara != null)
                                {
                                    // Receives the whole text of the box, not just the selection.
                                    callbacakFunWithPara(richTextBox.Text);
                                }
                            
                                
                                eventArgs.Handled = true;                                                  //将事件标记为已处理
                            }
                        }
               }
            }
            catch { }
        }

    }
}
