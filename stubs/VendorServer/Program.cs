// Stand-in for the vendor's service (sign-in and IP whitelist), answering as the program's HTTP proxy on port 8099.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace VendorServer
{
    class Account
    {
        public string Password;
        public string Uid;
        public string Ukey;
        public List<string> Ips = new List<string>();
    }

    class Program
    {
        static Dictionary<string, Account> m_Accounts = new Dictionary<string, Account>();

        static void Main()
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://+:8099/");
            listener.Start();
            Console.WriteLine("VendorServer listening on port 8099");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerRequest request = context.Request;
                string answer;
                switch (request.Url.AbsolutePath)
                {
                    case "/VAD/UserLogin.aspx":
                        answer = UserLogin(request.QueryString["LoginName"], request.QueryString["LoginPassword"],
                            request.RemoteEndPoint.Address.ToString());
                        break;
                    case "/VAD/IpWhiteList.aspx":
                        answer = IpWhiteList(request.QueryString["uid"], request.QueryString["ukey"],
                            request.QueryString["act"], request.QueryString["ip"]);
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        answer = "Err: not found";
                        break;
                }
                byte[] body = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static string UserLogin(string name, string password, string curIp)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
            {
                return "Err:用户名和密码不能为空";
            }
            Account account;
            if (!m_Accounts.TryGetValue(name, out account))
            {
                account = new Account()
                {
                    Password = password,
                    Uid = (10001 + m_Accounts.Count).ToString(),
                    Ukey = Guid.NewGuid().ToString("N")
                };
                m_Accounts[name] = account;
            }
            if (account.Password != password)
            {
                return "Err:密码错误";
            }
            return account.Uid + "," + account.Ukey + "," + curIp;
        }

        static string IpWhiteList(string uid, string ukey, string act, string ip)
        {
            Account account = null;
            foreach (Account item in m_Accounts.Values)
            {
                if (item.Uid == uid && item.Ukey == ukey)
                {
                    account = item;
                }
            }
            if (account == null)
            {
                return "Err:uid或ukey错误";
            }

            IPAddress address;
            switch (act)
            {
                case "get":
                    return account.Ips.Count > 0 ? string.Join(",", account.Ips) : "Err:白名单为空";
                case "add":
                    if (ip == null || !IPAddress.TryParse(ip, out address) || address.ToString() != ip)
                    {
                        return "Err:IP地址格式错误";
                    }
                    if (account.Ips.Contains(ip))
                    {
                        return "Err:IP已在白名单中";
                    }
                    account.Ips.Add(ip);
                    return "OK";
                case "del":
                    return account.Ips.Remove(ip) ? "OK" : "Err:IP不在白名单中";
                default:
                    return "Err:act参数错误";
            }
        }
    }
}
