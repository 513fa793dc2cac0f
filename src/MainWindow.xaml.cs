using System;
using System.Windows;

namespace LandeDex
{
    public partial class MainWindow : Window
    {
        public static string m_strCurAPI = "";
        UserInfo m_UserInfo = new UserInfo();

        public MainWindow()
        {
            InitializeComponent();
        }

        public void setUserInfo(Object tmpUserInfo)
        {
            m_UserInfo = (UserInfo)tmpUserInfo;
        }

        private void button_TimeBuy_Click(object sender, RoutedEventArgs e)
        {
            TimeBuy buyWin = new TimeBuy();
            buyWin.Owner = this;
            buyWin.setUserInfo(this, m_UserInfo);
            buyWin.ShowDialog();
        }

        private void button_WhiteList_Click(object sender, RoutedEventArgs e)
        {
            WhiteListPad whiteWin = new WhiteListPad();
            whiteWin.Owner = this;
            whiteWin.setUserInfo(m_UserInfo);
            whiteWin.ShowDialog();
        }
    }
}
