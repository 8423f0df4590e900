namespace Kudzu_Globals
{
    using System.Net.Sockets;

    /// <summary>
    /// The connection behind one client: its socket.
    /// </summary>
    public class CliData
    {
        private Socket ClientSock;

        public CliData(Socket sock)
        {
            this.ClientSock = sock;
        }

        public Socket Sock
        {
            get
            {
                return this.ClientSock;
            }
        }
    }
}
