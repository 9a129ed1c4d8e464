// Stand-in for the game's date server, not that server: on 127.0.0.1, it answers a GET of
// .../getdate.php with this machine's date and time as "d-M-yyyy/H:m". Clients reach it as their
// HTTP proxy (http_proxy=http://127.0.0.1:PORT), so the game's URL stays as it is.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class DateServer
{
    public static void Main(string[] args)
    {
        TcpListener listener = Listen(args.Length > 0 ? int.Parse(args[0]) : 8085);
        Console.WriteLine("Date server on " + listener.LocalEndpoint);
        Serve(listener);
    }

    /// <summary>Port 0 takes a free one.</summary>
    public static TcpListener Listen(int port)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        return listener;
    }

    public static void Serve(TcpListener listener)
    {
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Answer(client)) { IsBackground = true }.Start();
        }
    }

    private static void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            bool found = request.Length > 1 && request[0] == "GET" && request[1].Split('?')[0].EndsWith("/getdate.php");
            string body = found ? DateTime.Now.ToString("d-M-yyyy/H:m", CultureInfo.InvariantCulture) : "Not found";
            string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            byte[] answer = Encoding.ASCII.GetBytes(head + body);
            stream.Write(answer, 0, answer.Length);
        }
    }
}
