/*
 * Builds an M3U playlist. It downloads the channel listing and derives each channel's page slug
 * and display name. It picks a CDN path from a fixed table or a default pattern, then fetches each
 * stream link in key order. Finally it writes playlist.m3u with every channel whose link is
 * non-empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;



namespace LinksFromOnline
{
    class Program
    {
        static void Main(string[] args)
        {
            var _onlyTV = new OnlyTV();


            Console.ForegroundColor = ConsoleColor.Red;
            Console.Write("Get channel names ");
            var NamesAndPathCdnTV = _onlyTV.Names(_onlyTV.RequestNamesOnlyTv("http://only-tv.org"));
            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine("Ok"); Console.ResetColor();

            var CDN_Address_Channels = new Dictionary<string, string>();
            CDN_Address_Channels.Add("pervyj-kanal", "common/perkanal");
            CDN_Address_Channels.Add("kanal-che", "onlytv/che");
            CDN_Address_Channels.Add("komediya-tv", "onlytv/komediya");
            CDN_Address_Channels.Add("muz-tv", "onlytv/muztv");
            CDN_Address_Channels.Add("pyatnitsa-tv", "onlytv/pyatnitsa");
            CDN_Address_Channels.Add("pyatyj-kanal", "onlytv/5kanal");
            CDN_Address_Channels.Add("ren", "onlytv/ren-tv");
            CDN_Address_Channels.Add("rossiya-1", "onlytv/rossiya1-2");
            CDN_Address_Channels.Add("rossiya-24", "onlytv/rossiya24");
            CDN_Address_Channels.Add("ru-tv", "onlytv/rutv");
            CDN_Address_Channels.Add("viasat-hockey", "onlytv/viasat-sport");


            var ListLinks_LinksFromOnline = new List<OnlyTVItem>();
            Console.WriteLine(); Console.ForegroundColor = ConsoleColor.Red;
            Console.WriteLine("Get links"); Console.WriteLine(); Console.ResetColor();
            foreach (var item in NamesAndPathCdnTV
                                                .OrderBy(x => x.Key)
                                                )
            {

                // Strips the last five characters and the first one, e.g. "/muz-tv.html" becomes
                // "muz-tv"; an href shorter than six characters makes Remove throw.
                string ChannelHtml = item.Key.Remove(item.Key.Length - 5).Remove(0, 1);
                // Drops a fixed 16-character tail from the image title to leave the display name;
                // a title shorter than 16 characters throws.
                string ChannelName = item.Value.Remove(item.Value.Length - 16);
                string CDN;

                // Only slugs whose CDN path differs from the default need a table entry; any other
                // slug maps to "onlytv/" plus the slug.
                if (CDN_Address_Channels.ContainsKey(ChannelHtml)) CDN = CDN_Address_Channels[ChannelHtml]; else CDN = "onlytv/" + ChannelHtml;

                // Requests run one after another, and a failed request does not stop the loop: the
                // item is still added with whatever Url returned.
                string Link = _onlyTV.Url(ChannelHtml, CDN);
                ListLinks_LinksFromOnline.Add(new OnlyTVItem(ChannelName, CDN, ChannelHtml, Link));

                // "Ok" is printed for every channel, whether or not a link was found.
                Console.Write(ChannelName + " "); Console.ForegroundColor = ConsoleColor.Green;
                Console.WriteLine("Ok"); Console.ResetColor();
            }

            int counter = 0;

            // Passing false overwrites any existing playlist.m3u in the working directory rather
            // than appending.
            using (var sw = new StreamWriter("playlist.m3u", false, Encoding.UTF8))
            {
                sw.WriteLine("#EXTM3U");

                foreach (var item in ListLinks_LinksFromOnline)
                {
                    // Channels with an empty link are skipped and not counted, so counter equals
                    // the number of entries written.
                    if (!string.IsNullOrEmpty(item.channelLink))
                    {
                        // Each entry is an #EXTINF line with duration -1 and the name, followed by
                        // the stream URL on its own line.
                        sw.WriteLine("#EXTINF:-1, " + item.channelName);
                        sw.WriteLine(item.channelLink);
                        counter++;
                    }
                }

            }


            Console.WriteLine();
            Console.WriteLine("Done with " + counter + " channels. Any key to close.");
            Console.ReadKey();
        }
    }
}
