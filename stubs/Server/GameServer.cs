// Stand-in for the game's web server: loopback HTTP serving files from a folder; the serial-code check always refuses.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class GameServer
{
    private const string SerialCodePath = "/aur/public/api/dss/check_serial_code";
    private const string SerialCodeRefusal = "{\"value\":\"0\",\"RegisterMethod\":\"None\"}";

    private readonly string folder;
    private readonly int port;
    private HttpListener listener;

    // On a free port.
    public GameServer(string folder)
    {
        this.folder = folder;
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
    }

    public string Address { get { return "127.0.0.1:" + port; } }

    public void Start()
    {
        listener = new HttpListener();
        listener.Prefixes.Add("http://" + Address + "/");
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop()
    {
        listener.Close();
    }

    private async Task Serve()
    {
        var current = listener;
        while (current.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await current.GetContextAsync();
            }
            catch (System.Exception)
            {
                return;
            }
            Answer(context);
        }
    }

    private void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        string file = Path.Combine(folder, path.TrimStart('/'));
        byte[] body = null;
        if (path == SerialCodePath)
        {
            body = Encoding.UTF8.GetBytes(SerialCodeRefusal);
        }
        else if (File.Exists(file))
        {
            body = File.ReadAllBytes(file);
        }
        else
        {
            context.Response.StatusCode = 404;
        }
        if (body != null)
        {
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
        context.Response.Close();
    }
}
