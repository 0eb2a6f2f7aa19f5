/*
 * Scrapes a channel listing and per-channel player scripts. Names turns the listing HTML into a
 * map from each cell's link href to its image title. Url fetches one channel's script from the CDN
 * host, sending a Referer built from the channel's page name, and pulls out the first quoted file:
 * value.
 */
using System.Net;
using System.Text;
using HtmlAgilityPack;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;



namespace LinksFromOnline
{
    class OnlyTV
    {

        public string RequestUrlOnlyTv(string html, string cdn)
        {
            var webClient = new WebClient(); webClient.Encoding = Encoding.UTF8;
            webClient.Headers.Add("Referer", "http://only-tv.org/" + html + ".html");
            // A WebException is not rethrown: its message is returned in place of the script text,
            // and the finally block disposes the client on both paths.
            try
            {
                return webClient.DownloadString("http://cdnpotok.com/" + cdn + ".php");
            }
            catch (WebException ex) { return ex.Message; }
            finally { webClient.Dispose(); }
        }

        public string RequestNamesOnlyTv(string uri)
        {
            var Client = new WebClient { Encoding = Encoding.UTF8 };
            var pageHtml = Client.DownloadString(uri);
            Client.Dispose();

            return pageHtml;
        }


        public Dictionary<string, string> Names(string html)
        {
            var _HtmlDocument = new HtmlDocument();
            _HtmlDocument.LoadHtml(html);



            var nodeXpath = "//div[@id=\"vkl\"]/table/tbody/tr/td";

            // SelectNodes returns null when no cell matches, which makes ToDictionary throw; a
            // duplicate href or a cell without a link or image also throws.
            return _HtmlDocument.DocumentNode.SelectNodes(nodeXpath).ToDictionary(x => x.SelectSingleNode("a").Attributes["href"].Value, x => x.SelectSingleNode("a/img").Attributes["title"].Value);

        }

        public string Url(string html, string cdn)
        {

            var regex = new Regex("file:\"(.*?)\"");
            var m = regex.Match(RequestUrlOnlyTv(html, cdn));
            // The non-greedy group stops at the first closing quote; with no match,
            // Groups[1].Value is an empty string, which Main treats as a channel without a link.
            return m.Groups[1].Value;
        }
    }
}
