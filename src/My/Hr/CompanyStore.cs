/*
 * Holds one getJobInfoId, set through the constructor or the getJobInfoID property; the
 * parameterless constructor leaves it at 0.
 */
using System.Data.SqlClient;

namespace My.Hr
{
	/// <summary>
	/// 企业库项，保存求职信息的Id
	/// </summary>
	public class CompanyStore
	{
        private int getJobInfoId;
		public CompanyStore()
		{}
        public CompanyStore(int getJobInfoId)
        {
            this.getJobInfoId = getJobInfoId;
        }
        public int getJobInfoID
        {
            get
            {
                return this.getJobInfoId;
            }
            set
            {
                this.getJobInfoId = value;
            }
        }

	}
}
