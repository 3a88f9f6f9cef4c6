/*
 * Exposes a static, parameterless Run entry point whose body is empty.
 */
namespace BrileTia.Core.RunTime.ComputerRestart
{
  public class MainEntrance
  {
    public static void Run()
    {
    }
  }
}
