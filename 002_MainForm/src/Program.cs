/*
 * Runs the Windows Forms message loop on a StringMQOBuilder form built from the command-line
 * arguments.
 */
using System;
using System.Windows.Forms;

namespace MQOString
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new StringMQOBuilder(args));
		}
	}
}
