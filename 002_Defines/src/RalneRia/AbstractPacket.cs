namespace RalneRia
{
    /// <summary>
    /// Base of the relay's packets: one type byte, then what the packet writes in OnWrite, read
    /// back in the same order by OnRead. Strings go as CIn and COut carry them.
    /// </summary>
    abstract class AbstractPacket
    {
        public enum Type
        {
            COMMAND,
        }

        private COut _kOut = new COut();
        private CIn _kIn = new CIn();

        public abstract Type type { get; }

        protected abstract void OnWrite();
        protected abstract void OnRead();

        protected void _WriteString(string str)
        {
            _kOut.Push(str);
        }

        protected string _ReadString()
        {
            string str;
            _kIn.Pop(out str);
            return str;
        }
    }
}
