namespace BrileTia.Core.Config
{
    /// <summary>
    /// This setting is stored under the name "HardwareSign".
    /// </summary>
    public class HardwareSign:CommonBase
    {
        public HardwareSign():base("HardwareSign")
        {

        }
    }
}
