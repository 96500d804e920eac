/*
 * Shows a verification page in an embedded browser and reacts to what the page reports through a
 * VerifyWndJsCallBack. Login data and next-step results go to LoginService. Size changes resize
 * the window around the browser, and close requests shut the window. Resize and close are queued
 * on the dispatcher. Set sVerifyUrl before the window loads, since navigation happens only in the
 * Loaded handler.
 */
using System.Text.Json;
using System.Windows;
using System.Windows.Input;
using SelbeVel.UI;

namespace PelreDor.H5
{
    public partial class VerifyWindow : Window
    {
        internal string sVerifyUrl = "";

        private VerifyWndJsCallBack jsCallback;

        public VerifyWindow()
        {
            InitializeComponent();  
            try
            {
                // All four handlers are attached before the object is handed to the browser, and
                // both happen before the Loaded navigation, so no page callback arrives unhandled.
                jsCallback = new VerifyWndJsCallBack();
                jsCallback.EventPageClose += OnEventPageClose;
                jsCallback.EventPageSizeChange += OnEventPageSizeChange;
                jsCallback.EventNextAction += OnEventNextAction;
                jsCallback.EventH5Login += OnEventH5Login;
                VerifyWeb.ObjectForScripting = jsCallback;
            }
            catch { }

            this.Loaded += OnWindow_Loaded;
        }

        private void OnWindow_Loaded(object sender,RoutedEventArgs e) 
        {
            try
            {
                VerifyWeb.Navigate(sVerifyUrl);
            }
            catch { }
        }

        private void OnCloseClick(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            try
            {
                base.OnMouseLeftButtonDown(e);
                if (e.ButtonState == MouseButtonState.Pressed)
                {
                    DragMove();
                }
            }
            catch { }
        }

        private void OnEventH5Login(string data)
        {
            try
            {
                // An empty payload is ignored. A null one throws on Length, and the catch swallows
                // it.
                if (data.Length <= 0)
                {
                    return;
                }

                /* 登录 */
                LoginService.Instance.LoginH5Data(data);
                
            }
            catch { }
        }
        private void OnEventNextAction(string authId, string pageType) 
        {
            try
            {
                LoginService.Instance.OnEventNext(authId, pageType);
            }
            catch { }
        }

        private void OnEventPageSizeChange(int width, int height)
        {
            try
            {
                // Sizes that are zero or negative are dropped, so a bad report cannot collapse the
                // window.
                if (width > 0 && height > 0)
                {
                    Application.Current.Dispatcher.InvokeAsync(() => 
                    {
                        try
                        {
                            // The window is 2 wider and 36 taller than the page. For example, a
                            // 400x300 page gives a 402x336 window, with the browser itself sized
                            // to exactly 400x300.
                            this.Width = width + 2;
                            this.Height = height + 36;
                            VerifyWeb.Width = width;
                            VerifyWeb.Height = height;
                        }
                        catch { }
                    });
                }
            }
            catch { }
        }

        private void OnEventPageClose()
        {
           
            try
            {
                // Close is queued on this window's dispatcher, so it runs on the thread that owns
                // the window.
                this.Dispatcher.InvokeAsync(()=> 
                {
                    try
                    {
                        this.Close();
                    }
                    catch { }
                });
            }catch { }
        }


    }
}
