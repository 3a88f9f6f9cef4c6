using SqlSugar;

namespace BrileTia.Utility.Crontab
{
    public class CrontabScreenTaskModel
    {

        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The helper sets this to 1 when a task is created or reopened and to 0 when it is closed.
        /// </summary>
        public int Status { get; set; }
        public int Minute { get; set; }
        public int IsSync { get; set; }
        public string BeginTime { get; set; }
        public string EndTime { get; set; }
    }
}
