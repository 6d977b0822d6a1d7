/*
 * Loads the announcements at the web address given as the one argument and prints them.
 */
using System;
using BizQQSend.AppSetting;

namespace Example {
    class Program {
        static void Main(String[] args) {
            var announcement = new TAnnouncement();
            announcement.LoadAnnouncement(args.Length > 0 ? args[0] : "");
            Console.WriteLine("Count: " + announcement.Count);
            for (Int32 i = 0; i < announcement.Count; i++) {
                var item = announcement[i];
                Console.WriteLine($"{i}: {item.Name} = {item.Value}");
            }
        }
    }
}
