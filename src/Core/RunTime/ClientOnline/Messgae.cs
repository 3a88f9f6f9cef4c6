namespace BrileTia.Core.RunTime.ClientOnline
{
    /// <summary>
    /// Handle does nothing.
    /// </summary>
    class Messgae
    {
        public void Handle()
        {

        }
    }
}
