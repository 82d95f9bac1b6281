/*
 * Holds one giveJobInfoId, read and written through the giveJobInfoID property. It starts at 0
 * when built with no argument, otherwise at the value passed in.
 */
using System.Data.SqlClient;

namespace My.Hr
{
    /// <summary>
    /// 人员库项，保存招聘信息的Id
    /// </summary>
    public class PersonStore
    {
        private int giveJobInfoId;
        public PersonStore()
        {}
        public PersonStore(int giveJobInfoId)
        {
            this.giveJobInfoId = giveJobInfoId;
        }
        public int giveJobInfoID
        {
            get
            {
                return this.giveJobInfoId;
            }
            set
            {
                this.giveJobInfoId = value;
            }
        }

    }
}
