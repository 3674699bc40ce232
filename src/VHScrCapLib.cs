/*
 * Declares managed COM interop types for the VHScrCap library: dual interfaces, creatable classes
 * and the plumbing that turns its connection-point notifications into a .NET event. Handlers added
 * to VHScrCap_Notification go through the event provider. On first use, the provider finds the
 * connection point for _IVHScrCapEvents on the COM object and advises one sink helper per handler,
 * and each incoming notification calls that helper's delegate. Removing a handler unadvises its
 * helper, and removing the last one releases the connection point so the next add starts over.
 */
namespace VHScrCapLib
{
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Wrapper object for the COM event interface _IVHScrCapEvents
	/// </summary>
	[TypeLibType	(	System.Runtime.InteropServices.TypeLibTypeFlags.FHidden	)]

	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _IVHScrCapEvents_SinkHelper: VHScrCapLib._IVHScrCapEvents
	{
		/// <summary>
		/// Handler this sink forwards to; it is assigned only after Advise returns, so it is still
		/// null for a notification that arrives in between.
		/// </summary>
		public _IVHScrCapEvents_VHScrCap_NotificationEventHandler m_VHScrCap_NotificationDelegate;
		/// <summary>
		/// Cookie returned by IConnectionPoint.Advise; remove_VHScrCap_Notification passes it back
		/// to Unadvise to detach exactly this sink.
		/// </summary>
		public int m_dwCookie;
		#region _IVHScrCapEvents Members

		/// <summary>
		/// Called by the COM source through _IVHScrCapEvents; passes the string unchanged to the
		/// single stored handler.
		/// </summary>
		public void VHScrCap_Notification(System.String  param)
		
		{
			// The null check drops notifications for a sink whose handler has not been set yet.
			if(m_VHScrCap_NotificationDelegate!=null)
				m_VHScrCap_NotificationDelegate(param);
		}
		/// <summary>
		/// Internal, so only code in this assembly creates sinks; the cookie and delegate stay
		/// empty until add_VHScrCap_Notification fills them.
		/// </summary>
		internal _IVHScrCapEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_VHScrCap_NotificationDelegate = null;
		}
		#endregion
	}
	internal sealed partial class _IVHScrCapEvents_EventProvider: _IVHScrCapEvents_Event, IDisposable
	{
		/// <summary>
		/// COM object given to the constructor, seen as a connection point container; it is kept
		/// for the provider's lifetime so Init can run again after the last handler is removed.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer ;
		/// <summary>
		/// One sink helper per added handler, in add order; null before the first add and after the
		/// last remove.
		/// </summary>
		System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Runs on the first add, or the first add after the list was cleared: looks up the
		/// connection point by the events interface's IID and starts an empty sink list, so the
		/// list and the connection point exist together.
		/// </summary>
		private void Init()
			
		{
			System.Guid eventsInterfaceId = typeof(_IVHScrCapEvents).GUID;
			m_ConnectionPointContainer.FindConnectionPoint( ref eventsInterfaceId , out m_ConnectionPoint );
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}


	

		/// <summary>
		/// Each call advises a new sink, even for a handler that was already added, so adding the
		/// same delegate twice gives two sinks and two calls per notification.
		/// </summary>
		public void add_VHScrCap_Notification(_IVHScrCapEvents_VHScrCap_NotificationEventHandler theDelegate)
		{			
			// lock(this) serializes adds and removes, which share the list and the connection
			// point.
			lock(this)
			{
				if(m_ConnectionPoint==null)
				{
					this.Init();
				}
				_IVHScrCapEvents_SinkHelper helper = new _IVHScrCapEvents_SinkHelper();
				int cookie = 0;
				// Advise runs before the sink is stored; if it throws, nothing is added to the
				// list.
				m_ConnectionPoint.Advise(helper,out cookie);
				helper.m_dwCookie = cookie;
				helper.m_VHScrCap_NotificationDelegate = theDelegate;
				m_aEventSinkHelpers.Add(helper);
			}
		}
		/// <summary>
		/// Removes only the first sink whose delegate equals theDelegate (same target and method);
		/// a delegate that was never added changes nothing.
		/// </summary>
		public void remove_VHScrCap_Notification(_IVHScrCapEvents_VHScrCap_NotificationEventHandler theDelegate)
		{
			lock(this)
				
			{
				if(m_aEventSinkHelpers!=null)
				
				{
					int currentEventSinkCount= m_aEventSinkHelpers.Count;
					// The count is read once; the loop stays correct because it breaks right after
					// RemoveAt.
					for(int i=0;i<currentEventSinkCount;i++)
						
					{
						_IVHScrCapEvents_SinkHelper currentHelper = (_IVHScrCapEvents_SinkHelper)m_aEventSinkHelpers[i];
						if(currentHelper.m_VHScrCap_NotificationDelegate!=null&&currentHelper.m_VHScrCap_NotificationDelegate.Equals(theDelegate))
						
						
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(currentHelper.m_dwCookie);
							// Uses the count from before removal: with two sinks, removing one
							// keeps the connection; removing the last (count 1) releases the
							// connection point and clears both fields, so a later add calls Init
							// again.
							if(currentEventSinkCount==1)
							
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint= null;
								m_aEventSinkHelpers=null;
							}
							break;
						}
					}

				}

			}
		}


		/// <summary>
		/// The runtime passes the COM object here; the cast throws InvalidCastException if the
		/// object does not implement IConnectionPointContainer.
		/// </summary>
		public _IVHScrCapEvents_EventProvider (System.Object objectWithConnectionPoints)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) objectWithConnectionPoints;
		}
		public void Dispose()
		{
			
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			System.GC.SuppressFinalize(this);
		}
		
	}
    /// <summary>
    /// Dual interface of the main object; the DispIds choose the dispatch slot of each call and
    /// must match the library's type information.
    /// </summary>
    [ComImport(), Guid("B2BDC548-B536-4EC1-B077-62401CA381C6"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IVHScrCap
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void special_unlock([In, MarshalAs(UnmanagedType.BStr)] string param1, [In, MarshalAs(UnmanagedType.BStr)] string param2);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        void CheckEvent([In] uint dwTimeMS);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        void FixProperties();
    }

    /// <summary>
    /// CoClass lets code write new VHScrCap(), which creates a VHScrCapClass, and this interface
    /// also exposes the notification event.
    /// </summary>
    [ComImport, Guid("B2BDC548-B536-4EC1-B077-62401CA381C6"), CoClass(typeof(VHScrCapClass))]
    public interface VHScrCap : IVHScrCap, _IVHScrCapEvents_Event
    {
    }

    /// <summary>
    /// IUnknown-based, vtable-only interface with the same single notification method as the
    /// dispatch events interface.
    /// </summary>
    [ComImport(), Guid("8B441DC8-8572-4A13-B8F9-D82CA79AD5FE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IVHScrCapCB
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void VHScrCap_Notification([In, MarshalAs(UnmanagedType.BStr)] string param);
    }

    /// <summary>
    /// get_object returns a raw IUnknown-marshaled object that callers cast to the interface they
    /// need.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("5BA2A6FF-EB4D-4455-A5D3-93F22EBDD091")]
    public interface IVHScrCapEnum
    {
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CreateDlgN([In] int n);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        void CreateDlg([In, MarshalAs(UnmanagedType.IUnknown)] object pVHScrCap);
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        object get_object([In] uint n);
    }

    [ComImport, Guid("5BA2A6FF-EB4D-4455-A5D3-93F22EBDD091"), CoClass(typeof(VHScrCapEnumClass))]
    public interface VHScrCapEnum : IVHScrCapEnum
    {
    }

    [Guid("E17078C0-9414-4B91-A1FF-07DF97712B26"), ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IVHScrCapWndEnum
    {
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), SpecialName]
        long get_windowhandle([In] uint n);
    }

    [ComImport, Guid("E17078C0-9414-4B91-A1FF-07DF97712B26"), CoClass(typeof(VHScrCapWndEnumClass))]
    public interface VHScrCapWndEnum : IVHScrCapWndEnum
    {
    }

    /// <summary>
    /// ComSourceInterfaces names the events interface in a double-null-terminated list; the extern
    /// event's add and remove are supplied by the runtime through the provider named on
    /// _IVHScrCapEvents_Event.
    /// </summary>
    [ComImport, Guid("CA120208-830C-41EC-A5F0-69C21F0E88CA"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces("VHScrCapLib._IVHScrCapEvents\0\0")]
    public class VHScrCapClass : IVHScrCap, VHScrCap, _IVHScrCapEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        public virtual extern void special_unlock([In, MarshalAs(UnmanagedType.BStr)] string param1, [In, MarshalAs(UnmanagedType.BStr)] string param2);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void CheckEvent([In] uint dwTimeMS);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        public virtual extern void FixProperties();
        public virtual extern event _IVHScrCapEvents_VHScrCap_NotificationEventHandler VHScrCap_Notification;
    }

    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("25C51EB1-C8C4-4014-98CB-AE8422908238")]
    public class VHScrCapEnumClass : IVHScrCapEnum, VHScrCapEnum
    {
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void CreateDlgN([In] int n);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        public virtual extern void CreateDlg([In, MarshalAs(UnmanagedType.IUnknown)] object pVHScrCap);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern object get_object([In] uint n);
    }

    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("AA43176F-21A7-47F2-A135-41A883F182E4")]
    public class VHScrCapWndEnumClass : IVHScrCapWndEnum, VHScrCapWndEnum
    {
        [SpecialName, DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern long get_windowhandle([In] uint n);
    }

    /// <summary>
    /// IDispatch-only source interface; the COM object raises a notification by calling DispId 1 on
    /// each advised sink.
    /// </summary>
    [ComImport, Guid("4A52512A-641B-4ACE-B008-8560295157CC"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IVHScrCapEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        void VHScrCap_Notification([In, MarshalAs(UnmanagedType.BStr)] string param);
    }

    /// <summary>
    /// ComEventInterface ties this managed event interface to its source interface and to the
    /// provider class that implements add and remove.
    /// </summary>
    [ComEventInterface(typeof(_IVHScrCapEvents), typeof(_IVHScrCapEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IVHScrCapEvents_Event
    {
        event _IVHScrCapEvents_VHScrCap_NotificationEventHandler VHScrCap_Notification;
    }

		/// <summary>
		/// Handler signature; the BStr from the COM side arrives as a .NET string.
		/// </summary>
		[ComVisible(false)]
	public delegate void _IVHScrCapEvents_VHScrCap_NotificationEventHandler ([In, MarshalAs(UnmanagedType.BStr)] string param);


}
