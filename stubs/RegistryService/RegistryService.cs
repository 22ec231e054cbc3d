// Stands in for the outside company registry service (the LEI lookup that EntryEditorForm's Find button
// reaches through WebServiceClient.LookupByCode), which can't be had here. It listens on the address that
// the program's App.config key RegistryServiceUrl names and answers only from the records it is handed:
// a file of records named on its command line, and records posted to it.
//
//   mono RegistryService.exe <records file> [address]      (address defaults to http://localhost:8766/)
//
// A record is one line of the file: code<TAB>name<TAB>address ('#' starts a comment line).
// A request posted with code=<code> is answered with <record><Code/><Name/><Address/></record>, empty when
// no record has that code; one posted with code=, name= and address= (and add=1) adds or replaces a record.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Web;

public static class RegistryService
{
    private static readonly Dictionary<string, string[]> records = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

    public static int Main(string[] args)
    {
        if (args.Length < 1 || !File.Exists(args[0]))
        {
            Console.Error.WriteLine("usage: RegistryService.exe <records file: code<TAB>name<TAB>address a line> [address]");
            return 2;
        }
        foreach (string line in File.ReadAllLines(args[0]))
        {
            string[] fields = line.Split('\t');
            if (line.Trim().Length > 0 && !line.StartsWith("#") && fields.Length >= 2)
            {
                Add(fields[0], fields[1], fields.Length > 2 ? fields[2] : string.Empty);
            }
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(args.Length > 1 ? args[1] : "http://localhost:8766/");
        listener.Start();
        Console.WriteLine("registry service: " + records.Count + " records, listening on " + string.Join(" ", listener.Prefixes));
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                Answer(context);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }
    }

    private static void Add(string code, string name, string address)
    {
        records[code.Trim()] = new[] { code.Trim(), name.Trim(), address.Trim() };
    }

    private static void Answer(HttpListenerContext context)
    {
        string body;
        using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
        {
            body = reader.ReadToEnd();
        }
        NameValueCollection form = HttpUtility.ParseQueryString(body.Length > 0 ? body : context.Request.Url.Query.TrimStart('?'));
        string code = (form["code"] ?? string.Empty).Trim();
        if (form["add"] == "1" && code.Length > 0)
        {
            Add(code, form["name"] ?? string.Empty, form["address"] ?? string.Empty);
        }
        string[] record;
        StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<record>");
        if (records.TryGetValue(code, out record))
        {
            xml.Append("<Code>" + SecurityElement.Escape(record[0]) + "</Code>");
            xml.Append("<Name>" + SecurityElement.Escape(record[1]) + "</Name>");
            xml.Append("<Address>" + SecurityElement.Escape(record[2]) + "</Address>");
        }
        xml.Append("</record>\n");
        Console.WriteLine("lookup " + code + ": " + (record != null ? record[1] : "not found"));
        byte[] answer = Encoding.UTF8.GetBytes(xml.ToString());
        context.Response.ContentType = "text/xml; charset=utf-8";
        context.Response.ContentLength64 = answer.Length;
        context.Response.OutputStream.Write(answer, 0, answer.Length);
        context.Response.OutputStream.Close();
    }
}
