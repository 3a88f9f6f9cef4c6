namespace BrileTia.Bootstrap
{
    public class BootstrapObject
    {
        /// <summary>
        /// Load does nothing.
        /// </summary>
        public static void Load()
        {

        }
    }
}
