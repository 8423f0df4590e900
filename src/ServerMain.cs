/*
 * Accepts TCP clients and serves each on its own thread, all sharing one CourseManager. A client
 * first receives the lecture list; after that, each complete message it sends gets one reply, in
 * order. A NICK message sets the client's name, and any other message is taken as a course code
 * that enrols the client and returns the roster.
 */
namespace Server
{
    using Kudzu_Globals;
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Starts the course server. Every message, both ways, is UTF-8 text ending with '\0'.
    /// </summary>
    public class ServerMain
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8000;
            TcpListener listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Console.WriteLine("Listening on port " + port);
            Listen(listener, new CourseManager());
        }

        public static void Listen(TcpListener listener, CourseManager manager)
        {
            while (true)
            {
                ClientInfo client = new ClientInfo(new CliData(listener.AcceptSocket()));
                new Thread(() => Serve(client, manager)).Start();
            }
        }

        private static void Serve(ClientInfo client, CourseManager manager)
        {
            // One Decoder per connection carries an incomplete UTF-8 sequence over to the next
            // Receive, so a character split between reads still decodes correctly.
            Decoder decoder = Encoding.UTF8.GetDecoder();
            byte[] bytes = new byte[1024];
            char[] chars = new char[Encoding.UTF8.GetMaxCharCount(bytes.Length)];
            int read;
            try
            {
                Send(client, manager.LectureList);
                while ((read = client.Sock.Receive(bytes)) > 0)
                {
                    string text = client.AddToMessage(new string(chars, 0, decoder.GetChars(bytes, 0, read, chars, 0)));
                    // Only text up to the last terminator is complete, e.g. buffered "CSC
                    // 480.001\0NICK b" gives end 11, answers "CSC 480.001" and keeps "NICK b" for
                    // the next read.
                    int end = text.LastIndexOf('\0');
                    if (end < 0)
                    {
                        continue;
                    }
                    client.ClearMessage();
                    client.AddToMessage(text.Substring(end + 1));
                    foreach (string message in text.Substring(0, end).Split('\0'))
                    {
                        Send(client, Answer(client, manager, message));
                    }
                }
            }
            catch (SocketException)
            {
            }
            // Reached once the peer closes (Receive returns 0) or a SocketException ends the loop.
            client.Sock.Close();
        }

        private static string Answer(ClientInfo client, CourseManager manager, string message)
        {
            // The lock serialises all client threads over the shared manager and its courses'
            // enrolment lists.
            lock (manager)
            {
                if (message.StartsWith("NICK "))
                {
                    client.ClientName = message.Substring(5);
                    return client.ClientName + '\0';
                }
                Course course = manager.GetCourse(message);
                if (course == null)
                {
                    return "ERROR unknown course " + message + '\0';
                }
                // The client's current name is appended on every request, so enrolling again adds
                // it again.
                course.StudentsEnrolled.Add(client.ClientName);
                string answer = course.Name + '\0' + course.AdminName + '\0';
                foreach (string student in course.StudentsEnrolled)
                {
                    answer += student + '\0';
                }
                return answer;
            }
        }

        private static void Send(ClientInfo client, string text)
        {
            client.Sock.Send(Encoding.UTF8.GetBytes(text));
        }
    }
}
