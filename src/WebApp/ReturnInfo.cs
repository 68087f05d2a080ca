using System.Data;

namespace SMS.Common
{
	/// <summary>
	/// 数据操作的结果: 是否成功, 提示信息, 返回的数据
	/// </summary>
	public class ReturnInfo
	{
		public bool isSuccess;
		public string message = "";
		public DataSet returnValue;
	}

	/// <summary>
	/// 编辑页面的状态
	/// </summary>
	public enum EditMode
	{
		New,
		Edit
	}
}
