using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace HR
{
    public partial class App : Application
    {
        /// <summary>
        /// The phone's frame; it opens the first page of the manifest (Play.xaml, HR.Page1).
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            InitializeComponent();

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
        }

        // The frame becomes the visual root once the first page is there.
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
    }
}
