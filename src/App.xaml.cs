/*
 * Enforces a single running instance through a named, system-wide mutex created at startup. A
 * second launch finds the mutex already present, reports it, brings the existing window with the
 * fixed title to the front and shuts down. A first launch starts the helper executable and then
 * raises that window. Window raising finds the window by title through Win32 calls.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;

namespace LandeDex
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        private static bool requestInitialOwnership = true;
        /// <summary>
        /// Kept in a static field so the mutex stays referenced for the whole process lifetime.
        /// </summary>
        private static Mutex myMutex;
        private static bool mutexNew;

        [DllImport("user32", EntryPoint = "FindWindow", CharSet = CharSet.Unicode)]
        private extern static IntPtr FindWindow(string cls, string win);
        [DllImport("user32", EntryPoint = "SetForegroundWindow")]
        private extern static IntPtr SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "ShowWindow", CharSet = CharSet.Auto)]
        public static extern int ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("user32", EntryPoint = "IsIconic")]
        private extern static bool IsIconic(IntPtr hWnd); //检查窗口是否被最小化 
        [DllImport("user32", EntryPoint = "OpenIcon")]
        private extern static bool OpenIcon(IntPtr hWnd); //恢复被最小化的窗口 但不从任务栏还原窗口 

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                myMutex = new Mutex(requestInitialOwnership, "LandeDex", out mutexNew);
                // False means another process already created the mutex with this name.
                if (!mutexNew)
                {
                    MessageBox.Show("已有一个程序实例运行");
                    ActiveAndShowToFront("携趣进程代理");
                    // The return stops the rest of startup from running after shutdown is
                    // requested.
                    Shutdown();
                    return;
                }
                // A relative path, so it resolves against the current working directory; a failure
                // to start lands in the catch below.
                Process.Start("update.exe");
                ActiveAndShowToFront("携趣进程代理");
                GC.KeepAlive(myMutex);
            }
            catch (Exception ex)
            {
                // The error is only shown; the application is not shut down here.
                MessageBox.Show("携趣进程代理:" + ex.ToString(), "错误");
            }
        }
        public static void ActiveAndShowToFront(string titleName)
        {
            // A null class name makes the search match on window title alone.
            IntPtr Form1Handle = FindWindow(null, titleName);
            ShowWindow(Form1Handle, 1);//调用ShowWindow函数，显示主窗体 0隐藏，1正常显示 
            SetForegroundWindow(Form1Handle);
           
        }
    }
}
