namespace EvdeRex.ClientApp.Remote
{
    /// <summary>
    /// Number and pin from the remote CONNECT command, kept as text without any check.
    /// </summary>
    public class ConnectionRequestsDataArgs
    {
        private readonly string number;
        private readonly string pin;

        public string Number
        {
            get { return number; }
        }

        public string Pin
        {
            get { return pin; }
        }

        public ConnectionRequestsDataArgs(string number, string pin)
        {
            this.number = number;
            this.pin = pin;
        }
    }
}
