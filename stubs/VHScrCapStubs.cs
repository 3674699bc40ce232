// A plain stand-in of the screen-capture COM server, a Windows component that can't run here.
// It keeps the server's connection point, delivers the notifications raised on it, and lists
// the capture objects and window handles it is given. It captures nothing and stays locked.
namespace VHScrCapStubs
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Threading;
	using VHScrCapLib;

	public sealed class VHScrCapStub: VHScrCap, IConnectionPointContainer, IConnectionPoint, IDisposable
	{
		private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
		private const int E_ACCESSDENIED = unchecked((int)0x80070005);
		private readonly Queue<string> m_Pending = new Queue<string>();
		private readonly SortedDictionary<int, _IVHScrCapEvents> m_Sinks = new SortedDictionary<int, _IVHScrCapEvents>();
		private int m_LastCookie;
		private _IVHScrCapEvents_Event m_EventProvider;

		public void Raise(string text)
		{
			lock(m_Pending)
			{
				m_Pending.Enqueue(text);
				Monitor.Pulse(m_Pending);
			}
		}

		public void special_unlock(string param1, string param2)
		{
			throw new COMException("The capture server stays locked.", E_ACCESSDENIED);
		}

		public void CheckEvent(uint dwTimeMS)
		{
			string text;
			lock(m_Pending)
			{
				// INFINITE (0xFFFFFFFF) becomes Timeout.Infinite.
				if(m_Pending.Count==0)
					Monitor.Wait(m_Pending, (int)dwTimeMS);
				if(!m_Pending.TryDequeue(out text))
					return;
			}
			List<_IVHScrCapEvents> sinks;
			lock(m_Sinks)
				sinks = new List<_IVHScrCapEvents>(m_Sinks.Values);
			foreach(_IVHScrCapEvents sink in sinks)
				sink.VHScrCap_Notification(text);
		}

		public void FixProperties()
		{
		}

		private _IVHScrCapEvents_Event EventProvider
		{
			get
			{
				lock(this)
				{
					if(m_EventProvider==null)
					{
						ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_IVHScrCapEvents_Event), typeof(ComEventInterfaceAttribute));
						m_EventProvider = (_IVHScrCapEvents_Event)Activator.CreateInstance(attribute.EventProvider, this);
					}
					return m_EventProvider;
				}
			}
		}

		public event _IVHScrCapEvents_VHScrCap_NotificationEventHandler VHScrCap_Notification
		{
			add
			{
				EventProvider.VHScrCap_Notification += value;
			}
			remove
			{
				EventProvider.VHScrCap_Notification -= value;
			}
		}

		public void Dispose()
		{
			lock(this)
				(m_EventProvider as IDisposable)?.Dispose();
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if(riid!=typeof(_IVHScrCapEvents).GUID)
				throw new COMException("No such connection point.", CONNECT_E_NOCONNECTION);
			ppCP = this;
		}

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			lock(m_Sinks)
			{
				pdwCookie = ++m_LastCookie;
				// A sink that lacks the event interface throws InvalidCastException here, whereas
				// COM Advise returns CONNECT_E_CANNOTCONNECT.
				m_Sinks.Add(pdwCookie, (_IVHScrCapEvents)pUnkSink);
			}
		}

		public void Unadvise(int dwCookie)
		{
			lock(m_Sinks)
				if(!m_Sinks.Remove(dwCookie))
					throw new COMException("No such connection.", CONNECT_E_NOCONNECTION);
		}

		/// <summary>
		/// These four members throw in this stub, whereas COM returns an enumerator, the interface
		/// ID or the container.
		/// </summary>
		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotImplementedException();
		}

		public void GetConnectionInterface(out Guid pIID)
		{
			throw new NotImplementedException();
		}

		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
		{
			throw new NotImplementedException();
		}

		public void EnumConnections(out IEnumConnections ppEnum)
		{
			throw new NotImplementedException();
		}
	}

	public sealed class VHScrCapEnumStub: VHScrCapEnum
	{
		private readonly VHScrCap[] m_Objects;

		public VHScrCapEnumStub(params VHScrCap[] objects)
		{
			m_Objects = objects;
		}

		public object get_object(uint n)
		{
			return m_Objects[n];
		}

		public void CreateDlgN(int n)
		{
			Console.WriteLine("Property dialog of capture object {0} of {1}", n, m_Objects.Length);
		}

		public void CreateDlg(object pVHScrCap)
		{
			CreateDlgN(Array.IndexOf(m_Objects, pVHScrCap));
		}
	}

	public sealed class VHScrCapWndEnumStub: VHScrCapWndEnum
	{
		private readonly long[] m_Handles;

		public VHScrCapWndEnumStub(params long[] handles)
		{
			m_Handles = handles;
		}

		public long get_windowhandle(uint n)
		{
			return m_Handles[n];
		}
	}
}
