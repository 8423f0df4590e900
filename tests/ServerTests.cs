/*
 * Tests the server over a loopback socket and checks the course catalogue directly. The network
 * test covers the list, a split course code, a nickname spread over two writes, re-enrolment and
 * an unknown code.
 */
namespace Server.Tests
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using Xunit;

    public class ServerTests
    {
        [Fact]
        public void ServesCourseListEnrolmentNickAndErrors()
        {
            // Port 0 lets the system pick a free port, which is read back through LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A background thread keeps the endless Listen loop from holding the test process
            // open.
            new Thread(() => ServerMain.Listen(listener, new CourseManager())) { IsBackground = true }.Start();
            using (TcpClient client = new TcpClient(AddressFamily.InterNetwork))
            {
                client.Connect((IPEndPoint)listener.LocalEndpoint);
                client.ReceiveTimeout = 5000;
                NetworkStream stream = client.GetStream();
                Assert.Equal("CSC 245.001\0CSC 205.001\0CSC 204.001\0CSC 480.001\0", Read(stream, 4));

                string students = "S1-Software Engineering\0S2-Software Engineering\0S3-Software Engineering\0S4-Software Engineering\0";
                // Before NICK, the roster is expected to show this client by its own local
                // endpoint text.
                string self = client.Client.LocalEndPoint.ToString() + '\0';
                Write(stream, "CSC 480.");
                // The pause makes the first write likely to arrive alone, which exercises
                // buffering of an unterminated message.
                Thread.Sleep(100);
                Write(stream, "001\0NICK b");
                Assert.Equal("Software Engineering\0AD-Software Engineering\0" + students + self, Read(stream, 7));

                // This write completes "NICK bob" from the buffered "NICK b". The reply is the
                // name and then the roster, which now lists the client twice.
                Write(stream, "ob\0CSC 480.001\0");
                Assert.Equal("bob\0Software Engineering\0AD-Software Engineering\0" + students + self + "bob\0", Read(stream, 9));

                Write(stream, "CSC 999.001\0");
                Assert.Equal("ERROR unknown course CSC 999.001\0", Read(stream, 1));
            }
        }

        [Fact]
        public void DuplicateCodeLeavesCatalogueUnchanged()
        {
            CourseManager manager = new CourseManager();
            string list = manager.LectureList;
            // A duplicate code is expected to throw, and the checks below confirm that the list
            // and ID order are unchanged.
            Assert.Throws<ArgumentException>(() => manager.CreateCourse("Other", "CSC 480.001"));
            Assert.Equal(list, manager.LectureList);
            Assert.Equal(new object[] { "CSC 480.001", "CSC 204.001", "CSC 205.001", "CSC 245.001" }, manager.IDList.ToArray());
            Assert.Null(manager.GetCourse("CSC 999.001"));
        }

        private static void Write(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string Read(NetworkStream stream, int messages)
        {
            string text = "";
            byte[] bytes = new byte[1024];
            // Splitting n terminated messages yields n+1 parts, so reading stops once the expected
            // count has arrived. A zero read means the server closed early.
            while (text.Split('\0').Length <= messages)
            {
                int read = stream.Read(bytes, 0, bytes.Length);
                Assert.NotEqual(0, read);
                text += Encoding.UTF8.GetString(bytes, 0, read);
            }
            return text;
        }
    }
}
