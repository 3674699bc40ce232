namespace VHScrCapLib
{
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
	}
}
