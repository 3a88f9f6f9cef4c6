using System;
using SqlSugar;

namespace BrileTia.Utility.Crontab
{
    public class CrontabScreenRunLoggin
    {

        /// <summary>
        /// The database assigns Id on insert, so callers leave it unset.
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        public string Name { get; set; }
        public DateTime CreateTime { get; set; }

        public string Record { get; set; }

        public int Minute { get; set; }
        public string EndTime { get; set; }
    }
}
