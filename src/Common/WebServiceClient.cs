/*
 * The method returns null both when the URL setting is missing and when any step of the request or
 * the XML parse fails, so a caller cannot tell those two cases apart. Otherwise it returns a
 * dictionary that always holds the two preset keys.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

// Looks an entity code up at the outside registry service named by the App.config key RegistryServiceUrl:
// posts code=<code> and reads the XML answer, each element holding only text giving one entry (element name, text).
public static class WebServiceClient
{
    public static Dictionary<string, string> LookupByCode(string code)
    {
        string url = ConfigurationManager.AppSettings["RegistryServiceUrl"];
        if (string.IsNullOrEmpty(url))
        {
            return null;
        }
        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // 5000 milliseconds covers getting the request stream and the response.
            request.Timeout = 5000;
            byte[] body = Encoding.UTF8.GetBytes("code=" + Uri.EscapeDataString(code));
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            XmlDocument answer = new XmlDocument();
            // With a null resolver, the answer cannot pull in external DTDs or entities while it
            // loads.
            answer.XmlResolver = null;
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                answer.Load(stream);
            }
            // The two keys start out empty, so they are present even when the answer does not
            // include them.
            Dictionary<string, string> entries = new Dictionary<string, string> { { StringTable.Get(2103590966), string.Empty }, { StringTable.Get(2103590948), string.Empty } };
            foreach (XmlElement element in answer.GetElementsByTagName("*"))
            {
                // An element whose first child is an element is treated as a container and
                // skipped; a later element with the same local name overwrites an earlier one.
                if (!(element.FirstChild is XmlElement) && element.InnerText.Trim().Length > 0)
                {
                    entries[element.LocalName] = element.InnerText.Trim();
                }
            }
            return entries;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
