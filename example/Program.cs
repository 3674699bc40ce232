/*
 * Subscribes a console printer to the capture notification event, queues each command-line
 * argument and pumps it with CheckEvent, then queries the capture and window enumerators and
 * disposes the server.
 */
namespace VHScrCapExample
{
	using System;
	using VHScrCapLib;
	using VHScrCapStubs;

	internal static class Program
	{
		private static void Main(string[] args)
		{
			// A Windows program writes new VHScrCap() here; COM activation throws on other systems.
			VHScrCapStub server = new VHScrCapStub();
			VHScrCap capture = server;
			capture.VHScrCap_Notification += text => Console.WriteLine("Notification: " + text);
			foreach(string arg in args)
			{
				// The text is queued before CheckEvent runs, so CheckEvent finds it and delivers
				// it at once instead of waiting.
				server.Raise(arg);
				capture.CheckEvent(1000);
			}
			capture.FixProperties();

			VHScrCapEnum captures = new VHScrCapEnumStub(capture);
			object first = captures.get_object(0);
			captures.CreateDlgN(0);
			captures.CreateDlg(first);

			VHScrCapWndEnum windows = new VHScrCapWndEnumStub(0x20A3C);
			Console.WriteLine("Window handle: 0x{0:X}", windows.get_windowhandle(0));
			server.Dispose();
		}
	}
}
