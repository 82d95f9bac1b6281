namespace SystemFramework
{
	/// <summary>
	/// 全局信息：当前用户的ID（写入CreateBy）
	/// </summary>
	public class Global
	{
		public static int UserID;
	}
}
