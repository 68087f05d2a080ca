/*
 * Shows the text messages of one category and hands a chosen message to the phone's SMS composer.
 * On load it reads the category from the "kind" query parameter, sets the page title through
 * GetTitle, and reads the resource text file of the same name line by line, one list entry per
 * line. Selecting an entry recolours the item panels, which are found with FindFirstVisualChild.
 * The send button strips numbering from the selected text before opening the compose task. The
 * back key and the other application bar button both navigate forward to SMSMain.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Phone.Tasks;


namespace SMS
{
    /// <summary>
    /// SMSList_Loaded fills only Name, so ID stays null for every entry built here.
    /// </summary>
    public class SMSInfo
    {
        public string ID { get; set; }
        public string Name { get; set; }

    }
    public partial class SMSList : PhoneApplicationPage
    {
        public SMSList()
        {
            InitializeComponent();
            // Turns off the frame rate counter that App switches on when a debugger is attached.
            Application.Current.Host.Settings.EnableFrameRateCounter = false;
            this.Loaded += new RoutedEventHandler(SMSList_Loaded);
        }
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the default back step and navigating explicitly makes Back always lead to
            // SMSMain, adding a new journal entry instead of popping one.
            e.Cancel = true;
            NavigationService.Navigate(new Uri("/SMSMain.xaml", UriKind.Relative));

        }
        private void SMSList_Loaded(object sender, RoutedEventArgs e)
        {
            List<SMSInfo> smsLists = new List<SMSInfo>();
            // The kind value, for example "love", picks both the title and the resource file
            // Lib/love.txt; SMSMain supplies it from the tapped image's Name.
            string query = NavigationContext.QueryString["kind"];
            ApplicationTitle.Text = GetTitle(query);
            var resourceStream = Application.GetResourceStream(new Uri("/SMS;component/Lib/" + query + ".txt", UriKind.Relative));
            using (StreamReader reader = new StreamReader(resourceStream.Stream))
            {
                string curString;
                // Each line, blank ones included, becomes one entry, so the file's line order is
                // the list order.
                while ((curString = reader.ReadLine()) != null)
                {
                    SMSInfo info = new SMSInfo();
                    info.Name = curString;
                    smsLists.Add(info);
                }

            }
            smsList.ItemsSource = smsLists;
        }

        private string GetTitle(string query)
        {
            // Any kind not listed falls back to the same title as "love", though the file is still
            // loaded by the raw kind.
            switch (query)
            {
                case "festival":
                    return "节日祝福";
                case "birthday":
                    return "生日祝福";
                case "love":
                    return "爱情宝典";
                case "hot":
                    return "热门短信";
                case "classic":
                    return "经典短信";
                case "humor":
                    return "幽默短信";
                default:
                    return "爱情宝典";
            }
        }

        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/SMSMain.xaml", UriKind.Relative));
        }

        private void ApplicationBarIconButton_Click_1(object sender, EventArgs e)
        {
            // SelectedItem is one of the SMSInfo objects built in SMSList_Loaded, so the cast
            // below matches.
            object item = smsList.SelectedItem;
            if (item == null)
            {
                MessageBox.Show("请选中一条短信");
                return;
            }
            SMSInfo sms = item as SMSInfo;
            SmsComposeTask sctask = new SmsComposeTask();
            string temp = sms.Name;
            // Removes each digit followed by the Chinese enumeration comma, so "3、Happy" becomes
            // "Happy".
            string pattern = @"\d、";
            string output = Regex.Replace(temp, pattern, "");
            sctask.Body = output;
            sctask.Show();
        }

        public T FindFirstVisualChild<T>(DependencyObject obj, string childName) where T : DependencyObject
        {
            // Depth-first search that tests each child before descending into it and returns the
            // first element of type T named childName, or null when the subtree has none.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T && child.GetValue(FrameworkElement.NameProperty).ToString() == childName)
                {
                    return (T)child;
                }
                else
                {
                    T childOfChild = FindFirstVisualChild<T>(child, childName);

                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
            }
            return null;
        }

        private void smsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Items without a generated container get null from ContainerFromIndex and are
            // skipped, so only realized items turn light gray.
            for (int i = 0; i < smsList.Items.Count; i++)
            {
                if (i == smsList.SelectedIndex)
                {
                    continue;
                }
                ListBoxItem lbi = smsList.ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem;
                if (lbi != null)
                {
                    WrapPanel wrap = FindFirstVisualChild<WrapPanel>(lbi, "wrapPanel1");
                    wrap.Background = new SolidColorBrush(Colors.LightGray);//LightGray
                }
            }
            ListBoxItem lbi2 = smsList.ItemContainerGenerator.ContainerFromIndex(smsList.SelectedIndex) as ListBoxItem;
            //未选中(SelectedIndex为-1)或其容器未生成时没有可着色的项
            WrapPanel wrap2 = lbi2 == null ? null : FindFirstVisualChild<WrapPanel>(lbi2, "wrapPanel1");
            if (wrap2 != null)
            {
                wrap2.Background = new SolidColorBrush(Colors.Green);
            }
        }
    }
}
