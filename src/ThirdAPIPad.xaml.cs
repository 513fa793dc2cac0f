using System;
using System.Windows;

namespace LandeDex
{
    public partial class ThirdAPIPad : Window
    {
        public ThirdAPIPad()
        {
            InitializeComponent();
        }

        private void button_ConFirm_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBox_Name.Text == "" || this.textBox_Api.Text == "")
            {
                MessageBox.Show("名称和链接不能为空!", "错误");
                return;
            }

            string localData = UntityTool.loadlocalcfg("ThirdApi.dat");
            UntityTool.savetolocalcfg("ThirdApi.dat", localData + this.textBox_Name.Text + "~" + this.textBox_Api.Text + "^");
            this.Close();
        }

        private void button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
