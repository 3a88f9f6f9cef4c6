namespace BrileTia.Core.RunTime.ClientOnline
{
    /// <summary>
    /// Handle does nothing.
    /// </summary>
    class Message
    {
        public void Handle()
        {

        }
    }
}
