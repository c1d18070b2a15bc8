using System.Windows.Forms;

namespace LUD
{
	class other
	{
		//Shows an error and where it happened, in debug mode only
		public static void exception(string message, string where)
		{
			if (main.set.debugMode)
			{
				MessageBox.Show(message + "\r\n\r\n" + where, main.lang["softName"] + " - " + main.lang["menuDebugMode"]);
			}
		}
	}
}
