/*
 * Starts the desktop form whose class name, inside namespace HR, is given as the first
 * command-line argument.
 */
using System;
using System.Windows.Forms;

namespace HR
{
	static class Program
	{
		/// <summary>
		/// 打开命令行指定的窗体：SomeSchedules、CardResults或SomeSalaries
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run((Form)Activator.CreateInstance(Type.GetType("HR." + args[0], true)));
		}
	}
}
