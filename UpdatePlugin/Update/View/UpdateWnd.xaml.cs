/*
 * Main update window. It binds to UpdateVM.ins, hooks the Win32 message loop to swallow the system
 * close command, and puts a step view into StepView to match UpdateVM.ins.curStep at load and on
 * each later change. Pressing the left mouse button anywhere not handled by a child starts
 * dragging the window.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using Zenterix.UpdatePlugin.ViewModel;

namespace Zenterix.UpdatePlugin.Update.View
{
    /// <summary>
    /// UpdateWnd.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateWnd : Window
    {
        /// <summary>
        /// System-command message and its close command; marking this handled blocks closing from
        /// the title bar, the system menu and Alt+F4.
        /// </summary>
        const int WM_SYSCOMMAN = 0x0112;
        const int SC_CLOSE = 0xF060;
        public UpdateWnd()
        {
            this.DataContext = UpdateVM.ins;
            InitializeComponent();
            // The hook can only be attached once the window has a native handle, which exists from
            // SourceInitialized on.
            SourceInitialized += (s, e) =>
            {
                IntPtr handle = (new WindowInteropHelper(this)).Handle;
                HwndSource.FromHwnd(handle).AddHook(new HwndSourceHook(WpfHandleWinowMsg));
            };
        }
        public IntPtr WpfHandleWinowMsg(IntPtr hwnd,int msg,IntPtr wParam,IntPtr lParam,ref bool handled) 
        {
            switch (msg)
            {
                case WM_SYSCOMMAN:
                    switch((int)wParam)
                    {
                        case SC_CLOSE:
                            handled = true;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            // Other messages and commands pass through with handled left false, so normal window
            // behaviour stays intact.
            return IntPtr.Zero;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // curStep changes on the update thread; the step view is switched on the window's.
            UpdateVM.ins.PropertyChanged += (s, a) => { if (a.PropertyName == "curStep") Dispatcher.InvokeAsync(ShowStep); };
            // The handler above fires only on later changes, so this call shows the view for the
            // step current at load.
            ShowStep();
        }

        /// <summary>
        /// Steps not listed leave the current view in place. Every listed step except download and
        /// uncompress builds a fresh view, even when the same step is set again.
        /// </summary>
        private void ShowStep()
        {
            switch (UpdateVM.ins.curStep)
            {
                case UpdateVM.UpdateStep.UPDATE_STEP_INIT:
                    StepView.Content = new Prepare();
                    break;
                case UpdateVM.UpdateStep.UPDATE_STEP_DOWNLOAD:
                case UpdateVM.UpdateStep.UPDATE_STEP_UNCOMPRESS:
                    // Download and uncompress share one view, and the type check keeps the same
                    // instance when the step moves from one to the other.
                    if (!(StepView.Content is UnCompress))
                        StepView.Content = new UnCompress();
                    break;
                case UpdateVM.UpdateStep.UPDATE_STEP_SUCCESSED:
                case UpdateVM.UpdateStep.UPDATE_STEP_HASNEW_VERION:
                    StepView.Content = new HasNewVersion();
                    break;
                case UpdateVM.UpdateStep.UPDATE_STEP_FAILED:
                    StepView.Content = new Retry();
                    break;
                case UpdateVM.UpdateStep.UPDATE_STEP_NOUPDATE:
                    StepView.Content = new NoNeedUpdate();
                    break;
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // DragMove throws unless the left button is down, so it is only called while the
            // button is pressed.
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
