/*
 * Forwards the explicitly implemented notification event to the add and remove methods. At
 * finalization it unadvises each recorded sink cookie, releases the connection point and clears
 * both fields.
 */
namespace VHScrCapLib
{
	using System;
	using System.Runtime.InteropServices;

	internal sealed partial class _IVHScrCapEvents_EventProvider
	{
		event _IVHScrCapEvents_VHScrCap_NotificationEventHandler _IVHScrCapEvents_Event.VHScrCap_Notification
		{
			add
			{
				add_VHScrCap_Notification(value);
			}
			remove
			{
				remove_VHScrCap_Notification(value);
			}
		}

		~_IVHScrCapEvents_EventProvider()
		{
			lock(this)
			{
				// This also runs on the finalizer thread, where an exception would end the process.
				try
				{
					if(m_ConnectionPoint==null)
						return;
					foreach(_IVHScrCapEvents_SinkHelper helper in m_aEventSinkHelpers)
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					Marshal.ReleaseComObject(m_ConnectionPoint);
					// With the field cleared, any later pass returns at the null check above.
					m_ConnectionPoint=null;
					m_aEventSinkHelpers=null;
				}
				catch(Exception)
				{
				}
			}
		}
	}
}
