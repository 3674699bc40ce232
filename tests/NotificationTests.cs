/*
 * Drives notifications through the VHScrCap event: handlers are attached through the interface,
 * and Notify queues a text and pumps it with CheckEvent. Each delegate appends its name and the
 * text to m_Received, and the tests compare that list's order.
 */
namespace VHScrCapLib.Tests
{
	using System.Collections.Generic;
	using VHScrCapLib;
	using VHScrCapStubs;
	using Xunit;

	public class NotificationTests
	{
		private readonly VHScrCapStub m_Server = new VHScrCapStub();
		private readonly List<string> m_Received = new List<string>();

		private _IVHScrCapEvents_VHScrCap_NotificationEventHandler Handler(string name)
		{
			return text => m_Received.Add(name + " " + text);
		}

		private void Notify(string text)
		{
			m_Server.Raise(text);
			((VHScrCap)m_Server).CheckEvent(1000);
		}

		[Fact]
		public void NotificationsReachEveryAttachedHandlerInOrder()
		{
			VHScrCap capture = m_Server;
			_IVHScrCapEvents_VHScrCap_NotificationEventHandler first = Handler("first");
			capture.VHScrCap_Notification += first;
			capture.VHScrCap_Notification += Handler("second");
			// The same delegate attached twice runs twice per notification, in attach order, as
			// the expected list shows.
			capture.VHScrCap_Notification += first;
			Notify("a");
			Notify("b");
			Assert.Equal(new[] { "first a", "second a", "first a", "first b", "second b", "first b" }, m_Received);
		}

		[Fact]
		public void DetachingStopsOnlyThatHandler()
		{
			VHScrCap capture = m_Server;
			_IVHScrCapEvents_VHScrCap_NotificationEventHandler second = Handler("second");
			capture.VHScrCap_Notification += Handler("first");
			capture.VHScrCap_Notification += second;
			// The test expects that removing a delegate that was never attached leaves the other
			// two receiving.
			capture.VHScrCap_Notification -= Handler("never attached");
			Notify("a");
			capture.VHScrCap_Notification -= second;
			Notify("b");
			Assert.Equal(new[] { "first a", "second a", "first b" }, m_Received);
		}

		[Fact]
		public void ReleasingTheCaptureObjectUnadvisesEverySink()
		{
			VHScrCap capture = m_Server;
			capture.VHScrCap_Notification += Handler("first");
			capture.VHScrCap_Notification += Handler("second");
			// The test expects Dispose to leave no sink, so the "a" that CheckEvent still dequeues
			// reaches no handler.
			m_Server.Dispose();
			Notify("a");
			Assert.Empty(m_Received);
		}
	}
}
