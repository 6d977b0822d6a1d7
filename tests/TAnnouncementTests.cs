/*
 * Tests TAnnouncement's list operations and LoadAnnouncement, which reads name-value pairs from
 * text fetched over HTTP. Serve starts a loopback HttpListener at an address from FreeUrl, answers
 * one request with the given body, then stops. FreeUrl used alone gives an address with no
 * listener.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace BizQQSend.AppSetting.Tests {
    public class TAnnouncementTests {
        private static String FreeUrl() {
            // Port 0 makes the system pick an unused port. The socket is stopped before the port
            // is reused, so the port is likely but not certain to still be free.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint) socket.LocalEndpoint).Port;
            socket.Stop();
            return $"http://127.0.0.1:{port}/";
        }

        // Answers one request at the returned address with body.
        private static String Serve(String body) {
            var url = FreeUrl();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // The answer runs in the background so Serve can return the address before the request
            // arrives. Stopping after one response makes any later request to this address fail.
            Task.Run(async () => {
                var context = await listener.GetContextAsync();
                context.Response.ContentType = "text/plain; charset=utf-8";
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                listener.Stop();
            });
            return url;
        }

        [Fact]
        public void KeepsTheList() {
            var list = new TAnnouncement();
            Assert.Equal(0, list.Add("A", "1"));
            Assert.Equal(1, list.Add("B", "2"));
            var item = new TAnnouncementItme("C", "3");
            list[1] = item;
            Assert.Same(item, list[1]);
            Assert.True(list.RemoveAt(0));
            Assert.Equal(1, list.Count);
            Assert.Equal("C", list[0].Name);
        }

        [Fact]
        public void BadIndexReadsNullDropsSetAndRemovesNothing() {
            var list = new TAnnouncement();
            list.Add("A", "1");
            Assert.Null(list[-1]);
            Assert.Null(list[1]);
            // Setting an item at an out-of-range index must be ignored without throwing.
            list[1] = new TAnnouncementItme("B", "2");
            list[-1] = new TAnnouncementItme("B", "2");
            Assert.False(list.RemoveAt(1));
            Assert.False(list.RemoveAt(-1));
            Assert.Equal(1, list.Count);
            Assert.Equal("A", list[0].Name);
        }

        [Fact]
        public void AddItemStoresACloneAndRefusesNull() {
            var list = new TAnnouncement();
            var item = new TAnnouncementItme("A", "1");
            Assert.Equal(0, list.Add(item));
            // Changing the caller's item after Add must not reach the stored copy.
            item.Value = "changed";
            Assert.NotSame(item, list[0]);
            Assert.Equal("1", list[0].Value);
            Assert.Equal(-1, list.Add((TAnnouncementItme) null));
            Assert.Equal(1, list.Count);
        }

        [Fact]
        public void LoadAppendsPairsAndSkipsOtherPieces() {
            var list = new TAnnouncement();
            list.Add("old", "0");
            // After the existing item, only A=x and 公告=欢迎 are expected to be added. The leading
            // text, C with nothing after it, and the D piece with a stray brace add nothing.
            list.LoadAnnouncement(Serve("lead{A}x{C}{D}e}f{公告}欢迎"));
            Assert.Equal(3, list.Count);
            Assert.Equal("old", list[0].Name);
            Assert.Equal(("A", "x"), (list[1].Name, list[1].Value));
            Assert.Equal(("公告", "欢迎"), (list[2].Name, list[2].Value));
        }

        [Fact]
        public void LoadAddsNothingWithoutAddressOrAnswer() {
            var list = new TAnnouncement();
            list.LoadAnnouncement("");
            // Nothing listens at this address, so the fetch fails and nothing is added.
            list.LoadAnnouncement(FreeUrl());
            Assert.Equal(0, list.Count);
        }
    }
}
