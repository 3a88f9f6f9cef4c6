namespace BrileTia.Core.Config
{
    /// <summary>
    /// The setting is stored in CommonConfig under the name "LastSoftUpdate".
    /// </summary>
    public class LastSoftUpdate : CommonBase
    {
        public LastSoftUpdate() : base("LastSoftUpdate")
        {

        }
    }
}
