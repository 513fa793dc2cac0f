using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LandeDex;
using Xunit;

public class UntityToolTests
{
    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    [Fact]
    public void ThirdApiDat_ReadBeforeItExists_ThenWrittenAndReadBack()
    {
        File.Delete("ThirdApi.dat");
        Assert.Equal("", UntityTool.loadlocalcfg("ThirdApi.dat"));

        UntityTool.savetolocalcfg("ThirdApi.dat", UntityTool.loadlocalcfg("ThirdApi.dat") + "长效一~http://a.example/api?n=1^");
        UntityTool.savetolocalcfg("ThirdApi.dat", UntityTool.loadlocalcfg("ThirdApi.dat") + "长效二~http://b.example/api^");
        Assert.Equal("长效一~http://a.example/api?n=1^长效二~http://b.example/api^", UntityTool.loadlocalcfg("ThirdApi.dat"));
    }

    [Fact]
    public async Task GetUrl_ReadsTheAnswerAsUtf8()
    {
        int port = FreePort();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task serve = Task.Run(() =>
        {
            HttpListenerContext context = listener.GetContext();
            byte[] body = Encoding.UTF8.GetBytes("10001,密钥,127.0.0.1|一天,http://x.example/?q=" + context.Request.QueryString["q"]);
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        });

        string answer = UntityTool.GetUrl("http://127.0.0.1:" + port + "/VAD/UserLogin.aspx?q=7");
        await serve;
        listener.Stop();
        Assert.Equal("10001,密钥,127.0.0.1|一天,http://x.example/?q=7", answer);
    }

    [Fact]
    public void GetUrl_AnswersErrWhenNothingListens()
    {
        int port = FreePort();
        Assert.Equal(0, UntityTool.GetUrl("http://127.0.0.1:" + port + "/VAD/UserLogin.aspx").IndexOf("Err"));
    }
}
