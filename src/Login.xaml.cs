using System;
using System.Linq;
using System.Windows;

namespace LandeDex
{
    public partial class Login : Window
    {
        public Login()
        {
            InitializeComponent();
        }

        private void button_Login_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBox_UserName.Text == "" || this.passwordBox_Password.Password == "")
            {
                MessageBox.Show("用户名和密码不能为空!", "错误");
                return;
            }

            string retUrl = UntityTool.GetUrl("http://api.proxyvendor.example/VAD/UserLogin.aspx?LoginName=" +
                this.textBox_UserName.Text +
                "&LoginPassword=" + this.passwordBox_Password.Password);
            if (retUrl.IndexOf("Err") == 0)
            {
                MessageBox.Show("登录失败：" + retUrl, "错误");
                return;
            }

            string[] strRet = retUrl.Split('|');
            string[] strApp = strRet[0].Split(',');
            UserInfo tmpUserInfo = new UserInfo()
            {
                UserName = this.textBox_UserName.Text,
                UserPass = this.passwordBox_Password.Password,
                AppId = strApp[0],
                AppKey = strApp[1],
                strCurIp = strApp[2],
                strApis = strRet.Skip(1).ToArray()
            };

            MainWindow mainWin = new MainWindow();
            mainWin.setUserInfo(tmpUserInfo);
            mainWin.Show();
            this.Close();
        }
    }
}
