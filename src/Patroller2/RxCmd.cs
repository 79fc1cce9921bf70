namespace Patroller2
{
	/// <summary>
	/// Brief: Message types of the replies the P4 interface sends to the PDA (byte 3 of a reply).
	/// </summary>
	public static class RxCmd
	{
		/// <summary>
		/// List of the Permalogs the interface has found (reply to 0x78).
		/// </summary>
		public const int PERMALOG_LIST = 0x78;

		/// <summary>
		/// Reply to a P4 read/write/execute request (0x7A): byte 4 is the reply type.
		/// </summary>
		public const int P4_SETTING_REPLY = 0x7B;

		/// <summary>
		/// The interface has fetched the histograms from the logger (reply to 0x7F).
		/// </summary>
		public const int P4_HISTOGRAM_REPLY = 0x7F;

		/// <summary>
		/// Histogram data (reply to 0x80).
		/// </summary>
		public const int P4_HISTOGRAM_DATA = 0x80;

		/// <summary>
		/// Remote request queued by the interface.
		/// </summary>
		public const int REQUEST_COMMAND_RESPONSE = 0x83;

		/// <summary>
		/// Remote server response to a queued request.
		/// </summary>
		public const int REQUEST_RESPONSE = 0x87;

		/// <summary>
		/// The Permalog has understood the command sent to it.
		/// </summary>
		public const int PLOG_CAN_UNDERSTAND = 0x89;

		/// <summary>
		/// Histogram download from the logger (reply to 0x8C).
		/// </summary>
		public const int SENSOR_CHECK = 0x8D;

		/// <summary>
		/// 28 day level and spread (reply to 0x8E).
		/// </summary>
		public const int LPS_UTILITY = 0x8F;

		/// <summary>
		/// Multisetup read: the settings read from the logger (reply to 0x90).
		/// </summary>
		public const int PATROLLER_REQUEST = 0x91;

		/// <summary>
		/// Multisetup write: the settings queued for the logger (reply to 0x92).
		/// </summary>
		public const int PATROLLER_RESPONSE = 0x93;

		/// <summary>
		/// The command is queued in the interface; the interface is busy.
		/// </summary>
		public const int QUEUE_COMMAND_RESPONSE = 0xCB;

		/// <summary>
		/// The command was in error (negative acknowledge).
		/// </summary>
		public const int REQUEST_ERROR = 0xFF;
	}
}
