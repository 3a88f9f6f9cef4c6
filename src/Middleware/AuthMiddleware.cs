using BrileTia.Software.Application;

namespace BrileTia.Middleware
{
    internal class AuthMiddleware
    {
        public static void Sucess()
        {
            // Resets the runtime service when authorization succeeds.
            RuntimeService.Reset();
        }
    }
}
