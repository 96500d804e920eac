/*
 * Window form of the same bridge wiring: at load its H5SupportSDK is exposed to page script under
 * a fixed name, with H5CommonSdk appended when UseCommonSdk is true (the default), while objects
 * from AddApiObject go to the front and take precedence for shared method names.
 */
using SelbeVel.UI;

namespace SelbeVel.H5SDK
{
    public class H5SdkWebViewWindow: WebViewWindow
    {
        private readonly H5SupportSDK _h5SupportSdk = new H5SupportSDK();
        
        public static readonly System.Windows.DependencyProperty UseCommonSdkProperty =
            System.Windows.DependencyProperty.Register("UseCommonSdk", typeof(bool), typeof(H5SdkWebViewWindow), new System.Windows.PropertyMetadata(true));

        public bool UseCommonSdk
        {
            get => (bool) GetValue(UseCommonSdkProperty);
            set => SetValue(UseCommonSdkProperty, value);
        }

        public H5SdkWebViewWindow()
        {
            UserAgent = "%UA% zenterix-pc";
            Loaded += OnLoaded;
        }

        public void AddApiObject(object apiObject)
        {
            _h5SupportSdk.InsertApiObject(apiObject);
        }

        public void RemoveApiObject(object apiObject)
        {
            _h5SupportSdk.RemoveApiObject(apiObject);
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            CreateScriptObject("KiwiJSBridge", _h5SupportSdk);

            // Read only at load; changing the flag later does not add or remove H5CommonSdk.
            if (UseCommonSdk)
            {
                _h5SupportSdk.AppendApiObject(new H5CommonSdk());
            }
        }
    }
}
