/*
 * A Windows Phone page whose only code builds the layout declared in its XAML.
 */
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Threading;

namespace HR
{
    public partial class Page2 : PhoneApplicationPage
    {
        public Page2()
        {
            // Must run before any code uses the page's named XAML elements.
            InitializeComponent();
        }
    }
}
