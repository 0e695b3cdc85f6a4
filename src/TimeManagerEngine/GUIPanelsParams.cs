/*
 * Holds static, shared titles, bodies and button callbacks for a confirmation panel and a message
 * panel.
 */
namespace TimeManagerEngine
{
	public static class GUIPanelsParams
	{
		public delegate void PanelButtonClick();
		public static string confirmTitle = string.Empty;
		public static string confirmBody = string.Empty;
		public static string messageTitle = string.Empty;
		public static string messageBody = string.Empty;
		/// <summary>
		/// Null until assigned, so invoking it unchecked would throw.
		/// </summary>
		public static PanelButtonClick OnConfirmYes;
		public static PanelButtonClick OnConfirmNo;
		public static PanelButtonClick OnMessageOk;
	}
}
