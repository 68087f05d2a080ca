/*
 * Builds the start page from six category icons laid out two per row in ContentPanel, each opening
 * SMSList for its category. Every Image keeps its category key in Name, and image_MouseEnter
 * copies that key into the kind query parameter. The back key asks for confirmation and ends the
 * app through App.Quit.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.ComponentModel;


namespace SMS
{
    public class ImageInfo
    {
        /// <summary>
        /// ImgURI is a relative path to the icon image.
        /// </summary>
        public string ImgURI { get; set; }
        /// <summary>
        /// ImgName is the category key that SMSList uses for its title and its Lib resource file
        /// name.
        /// </summary>
        public string ImgName { get; set; }
    }
    public partial class SMSMain : PhoneApplicationPage
    {
        public SMSMain()
        {
            InitializeComponent();
            Application.Current.Host.Settings.EnableFrameRateCounter = false;
            this.Loaded += new RoutedEventHandler(SMSMain_Loaded);
        }
        private void SMSMain_Loaded(object sender, RoutedEventArgs e)
        {
            List<ImageInfo> pics = new List<ImageInfo>();
            pics.Add(new ImageInfo() { ImgURI = "Icon/01.png", ImgName = "festival" });
            pics.Add(new ImageInfo() { ImgURI = "Icon/02.png", ImgName = "birthday" });
            pics.Add(new ImageInfo() { ImgURI = "Icon/03.png", ImgName = "love" });
            pics.Add(new ImageInfo() { ImgURI = "Icon/04.png", ImgName = "hot" });
            pics.Add(new ImageInfo() { ImgURI = "Icon/05.png", ImgName = "classic" });
            pics.Add(new ImageInfo() { ImgURI = "Icon/06.png", ImgName = "humor" });


            for (int i = 0; i < pics.Count; i++)
            {
                Image smallImage = new Image();
                // Two icons per row: i=3 gives row 1, column 1, and i=4 gives row 2, column 0.
                int row = i / 2;
                int column = i % 2;
                smallImage.Source = new BitmapImage(new Uri(pics[i].ImgURI, UriKind.Relative));
                smallImage.Name = pics[i].ImgName;
                smallImage.Height = 180;
                smallImage.Width = 180;
                // Navigation starts on MouseEnter, not on a click or release.
                smallImage.MouseEnter += new MouseEventHandler(image_MouseEnter);
                Grid.SetRow(smallImage, row);
                Grid.SetColumn(smallImage, column);
                ContentPanel.Children.Add(smallImage);
            }
        }

        private void image_MouseEnter(object sender, MouseEventArgs e)
        {
            Image temp = sender as Image;
            if (temp != null)
            {
                string query = temp.Name;
                NavigationService.Navigate(new Uri("/SMSList.xaml?kind=" + query, UriKind.Relative));
            }

        }
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // Back is cancelled first so the page stays if the user picks Cancel; OK calls
            // App.Quit, which ends the app by throwing QuitException.
            e.Cancel = true;
            MessageBoxResult result = MessageBox.Show("亲，你真的要走么？", "提示", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                App.Quit();
            }

        }
    }

}
