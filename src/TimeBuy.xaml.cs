/*
 * A dialog that lists API choices from two sources and writes the chosen one back to the main
 * window. One source is the user's API strings; the other is a local config file holding
 * third-party entries as "name~api^" records. setUserInfo must be called before the dialog is
 * used, because it supplies the main window and user data and fills the list. Adding goes through
 * a separate dialog. Deleting removes the exact record text from the file. Both then reload the
 * list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace LandeDex
{
    public partial class TimeBuy : Window
    {
        UserInfo m_UserInfo = new UserInfo();
        MainWindow m_MainWin;

        public TimeBuy()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both arguments are cast directly, so passing objects of the wrong type throws
        /// InvalidCastException.
        /// </summary>
        public void setUserInfo(Object nMainWin, Object tmpUserInfo)
        {
            m_MainWin = (MainWindow)nMainWin;
            m_UserInfo = (UserInfo)tmpUserInfo;
            InitListView();
        }

        private void button_BuyTime_Click(object sender, RoutedEventArgs e)
        {
            // Builds a login URL from the stored user name and password and hands it to the shell
            // to open.
            Process.Start("https://www.proxyvendor.example/iplogin.aspx?LoginName=" + 
                m_UserInfo.UserName + "&LoginPassword=" + m_UserInfo.UserPass +  "&url=DlGaoni.aspx");
        }

        private void InitListView()
        {
            listView_BuyTime.Items.Clear();

            if (m_UserInfo.strApis.Length > 0)
            {
                // Each entry is split on commas: the first part is the display name and the second
                // is the API string. An entry without a comma throws IndexOutOfRangeException.
                for (int i = 0; i < m_UserInfo.strApis.Length; i++)
                {
                    APIListItem tmpAPIListItem = new APIListItem()
                    {
                        TimeName = m_UserInfo.strApis[i].Split(',')[0],
                        ApiStr = m_UserInfo.strApis[i].Split(',')[1],
                        Company ="PELRALIN"
                    };

                    // Inserting at index 0 reverses the order, so the last entry appears at the
                    // top.
                    listView_BuyTime.Items.Insert(0, tmpAPIListItem);
                }
            }

            //加载第三方IP
            string localData = UntityTool.loadlocalcfg("ThirdApi.dat");
            // A trailing '^' leaves an empty final piece; for example, "a~x^b~y^" splits into
            // "a~x", "b~y" and "".
            string[] apiDataArray = localData.Split('^');
            foreach (string item in apiDataArray)
            {
                string[] api = item.Split('~');
                // Empty pieces and pieces with more than one '~' fail this check and are skipped.
                if (api.Length == 2)
                {
                    APIListItem tmpAPIListItem = new APIListItem ()
                    {
                        TimeName = api[0],
                        ApiStr = api[1],
                        Company = "长效"
                    };
                    listView_BuyTime.Items.Insert(0, tmpAPIListItem);
                }
            }
        }

        private void button_UpdateBuyList_Click(object sender, RoutedEventArgs e)
        {
            InitListView();
        }

        private void button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void button_ConFirm_Click(object sender, RoutedEventArgs e)
        {
            int iIndex = listView_BuyTime.SelectedIndex;
            if (iIndex >= 0)
            {
                m_MainWin.textBox_API.Text = ((APIListItem)listView_BuyTime.Items[iIndex]).TimeName;
                // The selected API string goes into a static field on MainWindow, not onto the
                // main window instance.
                MainWindow.m_strCurAPI = ((APIListItem)listView_BuyTime.Items[iIndex]).ApiStr;
                this.Close();
            }
            else
            {
                MessageBox.Show("请选择一项时效！", "警告");
            }
        }

        private void button_ThirdAdd_Click(object sender, RoutedEventArgs e)
        {
            ThirdAPIPad apiWin = new ThirdAPIPad();
            apiWin.ShowDialog();
            // Reloads after the modal dialog closes so newly saved entries appear.
            InitListView();
        }

        private void button_ThirdDel_Click(object sender, RoutedEventArgs e)
        {
            int iIndex = listView_BuyTime.SelectedIndex;
            if (iIndex >= 0)
            {
                // The Company tag tells user-account entries apart from local ones; only local
                // entries may be deleted.
                if (((APIListItem)listView_BuyTime.Items[iIndex]).Company == "PELRALIN")
                {
                    MessageBox.Show("选择的不是长效IP！", "警告");
                    return;
                }

                // Rebuilds the record exactly as it is stored, for example "a~x^". Replace then
                // removes every occurrence of it, so duplicate records are deleted together.
                string item = ((APIListItem)listView_BuyTime.Items[iIndex]).TimeName + "~" + 
                    ((APIListItem)listView_BuyTime.Items[iIndex]).ApiStr + "^";
                string localData = UntityTool.loadlocalcfg("ThirdApi.dat");
                localData = localData.Replace(item, "");
                UntityTool.savetolocalcfg("ThirdApi.dat", localData);
                InitListView();
            }
            else
            {
                MessageBox.Show("请选择一项长效IP删除！", "警告");
            }
        }
    }
}
