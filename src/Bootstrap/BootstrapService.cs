namespace BrileTia.Bootstrap
{
    public class BootstrapService
    {
        /// <summary>
        /// Types must be registered and the container built before the guards resolve from it.
        /// </summary>
        public static void Load()
        {
            BootstrapRegisterType.Load();
            BootstrapObject.Load();
            BootstrapPackage.Load();
            BootstrapGuard.Load();
        }
        public static void Run()
        {
            BootstrapConfig.Run();
        }
    }
}
