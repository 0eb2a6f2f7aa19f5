/*
 * Holds one scraped channel: display name, CDN path, page slug and stream link, taken from the
 * constructor arguments in that order.
 */
namespace LinksFromOnline
{
    class OnlyTVItem
    {
        public OnlyTVItem(string Name, string CDN, string HTML, string Link)
        {
            channelName = Name;
            channelCDN = CDN;
            channelHTML = HTML;
            channelLink = Link;
        }

        public string channelLink { get; set; }
        public string channelName { get; set; }
        public string channelCDN { get; set; }
        public string channelHTML { get; set; }
    }




}
