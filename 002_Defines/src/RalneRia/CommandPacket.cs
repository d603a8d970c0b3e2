/*
 * A packet whose only payload is one string command, written and read through the base class's
 * string helpers. It reports type COMMAND and starts with an empty, non-null command.
 */
using System.Net.Sockets;
using UnityEngine;

namespace RalneRia
{
    class CommandPacket : AbstractPacket
    {
        public CommandPacket()
        {
            command = string.Empty;
        }

        public string command { get; set; }

        public override Type type { get { return AbstractPacket.Type.COMMAND; } }

        protected override void OnWrite()
        {
            _WriteString( command );
        }

        protected override void OnRead()
        {
            command = _ReadString();
        }
    }
}
