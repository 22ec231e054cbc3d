// Stand-in for the vendor's registration and licence server, which can't be had. It listens on this machine at
// the address the program's setting RegistrationHost names (default localhost:8765) and refuses every request,
// in the form the program reads a refusal:
//   /activate...             online activation (ActivationForm): a reply that doesn't start with "success".
//   /locations...            a location name registered online (NameRegistrationForm): "the source document
//                            doesn't have" the name.
//   /registration/status     the registration status (MainForm2.RequestRegistrationStatus): the encrypted reply,
//                            then the page that follows it; the reply holds no <registration> element.
//   anything else (/register for the declaration, RegistrationDetailsForm and RegistrationReportForm): the
//                            encrypted refusal.
// Replies the program decrypts are encrypted with the COM registration stand-in (Base64). No key or activation is
// ever issued. Run: mono LicenseServer.exe [host:port]; it serves until the process is ended.
using System;
using System.Net;
using System.Text;
using System.Threading;

public sealed class LicenseServer
{
    public const string Refusal = "refused: this copy is not registered with the vendor";
    private readonly HttpListener listener = new HttpListener();
    private System.IO.TextWriter log = System.IO.TextWriter.Null;

    public LicenseServer(string host)
    {
        listener.Prefixes.Add("http://" + host + "/");
    }

    public static void Main(string[] args)
    {
        LicenseServer server = new LicenseServer(args.Length > 0 ? args[0] : "localhost:8765");
        server.log = Console.Out;
        server.Start();
        Console.WriteLine("Refusing every registration request at " + (args.Length > 0 ? args[0] : "localhost:8765"));
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string path = context.Request.Url.AbsolutePath.ToLowerInvariant();
            string reply;
            if (path.StartsWith("/activate"))
            {
                reply = Refusal;
            }
            else if (path.StartsWith("/locations"))
            {
                reply = "***The source document doesn't have this location name: " + Refusal;
            }
            else if (path.StartsWith("/registration/status"))
            {
                reply = Encrypt("<refusal>" + Refusal + "</refusal>") + "\r\n<!DOCTYPE html><html><body>" + Refusal + "</body></html>";
            }
            else
            {
                reply = Encrypt(Refusal);
            }
            log.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " -> " + reply);
            byte[] body = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private static string Encrypt(string text)
    {
        string key = string.Empty;
        return new PrjSensysIXBRLRegDLL.ClsSensysRegClass().NetDataEncrypt1(ref text, ref key);
    }
}
