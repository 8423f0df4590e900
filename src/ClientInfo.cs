/*
 * Accumulates text received from one client and gives that client a display name, reaching the
 * socket through the CliData it wraps. AddToMessage appends to the buffer and returns all of it
 * until ClearMessage empties it.
 */
namespace Server
{
    using Kudzu_Globals;
    using System.Net.Sockets;

    public class ClientInfo
    {
        private string ClientMessage = "";
        private string ClientNick = null;
        private CliData ParentData;

        public ClientInfo(CliData cd)
        {
            this.ParentData = cd;
        }

        public string AddToMessage(string message)
        {
            // Returns the whole buffer, not just the new piece: adding "he" then "llo" returns
            // "hello".
            this.ClientMessage = this.ClientMessage + message;
            return this.ClientMessage;
        }

        public void ClearMessage()
        {
            this.ClientMessage = "";
        }

        public CliData Parent
        {
            get
            {
                return this.ParentData;
            }
        }

        public string ClientName
        {
            get
            {
                // Until a nick is set, the name falls back to the socket's remote endpoint text,
                // and setting it back to null restores that fallback.
                if (this.ClientNick == null)
                {
                    return this.Parent.Sock.RemoteEndPoint.ToString();
                }
                return this.ClientNick;
            }
            set
            {
                this.ClientNick = value;
            }
        }

        public string Message
        {
            get
            {
                return this.ClientMessage;
            }
        }

        public Socket Sock
        {
            get
            {
                // Read through Parent on each call, so it follows whatever socket the CliData
                // holds at that moment.
                return this.Parent.Sock;
            }
        }
    }
}
