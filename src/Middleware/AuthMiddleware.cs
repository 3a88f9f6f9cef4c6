using BrileTia.Software.Application;

namespace BrileTia.Middleware
{
    internal class AuthMiddleware
    {
        public static void Success()
        {
            // Resets the runtime service when authorization succeeds.
            RuntimeService.Reset();
        }
    }
}
