/*
 * Manages an IP whitelist held by a remote HTTP service. Each action is a GET request with
 * act=get, add or del, identified by the user's AppId and AppKey. setUserInfo fills the IP box
 * with the user's current IP and loads the list. A response starting with "Err" counts as a
 * failure. A successful add or delete reloads the whole list from the server.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LandeDex
{
    public partial class WhiteListPad : Window
    {
        UserInfo m_UserInfo = new UserInfo();

        public WhiteListPad()
        {
            InitializeComponent();
        }

        public void setUserInfo(Object tmpUserInfo)
        {
            m_UserInfo = (UserInfo)tmpUserInfo;
            this.textBox_Ip.Text = m_UserInfo.strCurIp;
            InitListView();
        }

        private void InitListView()
        {
            listView_WhiteList.Items.Clear();
            // The list is cleared first, so an error or empty response leaves it blank.
            string retUrl = UntityTool.GetUrl("http://api.proxyvendor.example/VAD/IpWhiteList.aspx?uid=" + 
                 m_UserInfo.AppId +
                "&ukey=" + m_UserInfo.AppKey +
                "&act=get");

            string[] strRet = retUrl.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (strRet.Length > 0)
            {
                // Only the first piece is checked for the error prefix.
                if (strRet[0].IndexOf("Err")==0)
                {
                    return;
                }

                for (int i = 0; i < strRet.Length; i++)
                {
                    IPListItem ipItem = new IPListItem()
                    {
                        IPWhite = strRet[i]
                    };
                    // Inserting at index 0 shows the server's order reversed.
                    listView_WhiteList.Items.Insert(0, ipItem);
                }
            }
        }

        private void button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void button_Add_Click(object sender, RoutedEventArgs e)
        {
            // Only emptiness is checked; the text is sent without checking that it is an IP
            // address.
            if (this.textBox_Ip.Text!= "" && this.textBox_Ip.Text.Length >0)
            {
                string retUrl = UntityTool.GetUrl(
                    "http://api.proxyvendor.example/VAD/IpWhiteList.aspx?uid=" + 
                    m_UserInfo.AppId +
                    "&ukey=" + m_UserInfo.AppKey +
                    "&act=add&ip=" + this.textBox_Ip.Text);
                // Any response not starting with "Err" is treated as success, even one that
                // contains "Err" further along.
                if (retUrl.IndexOf("Err") != 0)
                {
                    InitListView();
                }
                else
                {
                    MessageBox.Show("添加白名单IP失败："+ retUrl , "错误");
                }
            }
            else
            {
                MessageBox.Show("添加的白名单IP不能为空!", "错误");
            }
        }

        private void button_Del_Click(object sender, RoutedEventArgs e)
        {
            int iSel = this.listView_WhiteList.SelectedIndex;
            if (iSel >= 0)
            {
                // Sends the IP text of the selected row exactly as the list displays it.
                string retUrl = UntityTool.GetUrl(
                    "http://api.proxyvendor.example/VAD/IpWhiteList.aspx?uid=" +
                    m_UserInfo.AppId +
                    "&ukey=" + m_UserInfo.AppKey +
                    "&act=del&ip=" + ((IPListItem)this.listView_WhiteList.Items[iSel]).IPWhite);
                if (retUrl.IndexOf("Err") != 0)
                {
                    InitListView();
                }
                else
                {
                    MessageBox.Show("删除白名单IP失败：" + retUrl, "错误");
                }
            }
            else
            {
                MessageBox.Show("请选定要删除的白名单IP!", "错误");
            }
        }
    }
}
