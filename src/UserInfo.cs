using System;

namespace LandeDex
{
    public class UserInfo
    {
        public string UserName { get; set; }
        public string UserPass { get; set; }
        public string AppId { get; set; }
        public string AppKey { get; set; }
        public string strCurIp { get; set; }
        public string[] strApis { get; set; }
    }
}
