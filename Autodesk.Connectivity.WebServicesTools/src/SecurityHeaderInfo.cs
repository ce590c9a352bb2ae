namespace Autodesk.Connectivity.WebServicesTools
{
    /// <summary>
    /// Simple class for holding security header information.
    /// </summary>
    public class SecurityHeaderInfo
    {
        public SecurityHeaderInfo(long userId, string ticket)
        {
            UserId = userId;
            Ticket = ticket;
            IsAnonymous = false;
        }

        /// <summary>
        /// Anonymous header: UserId stays 0 and Ticket stays null, so check IsAnonymous before
        /// using either.
        /// </summary>
        public SecurityHeaderInfo()
        {
            // With no params, we assume this is the constructor for an anonymous user.
            IsAnonymous = true;
        }

        public long UserId { get; private set; }

        public string Ticket { get; private set; }

        public bool IsAnonymous { get; private set; }
    }
}
