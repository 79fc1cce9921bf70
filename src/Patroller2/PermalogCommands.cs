namespace Patroller2
{
   /// <summary>
   /// Brief: P4 interface command codes sent by the PDA (byte 0 of a message) and the codes of its replies
   /// (byte 3 of a reply); the reply codes are those of RxCmd.
   /// </summary>
   public enum PermalogCommands
   {
      /// <summary>
      /// Reply codes are taken from RxCmd so that a reply byte and its member compare equal.
      /// FreeDownloadedHistograms is the one code defined only here.
      /// </summary>
      DiscoverP4 = RxCmd.PERMALOG_LIST,                                          // 0x78
      P4EnumerateHistograms = (int)CMessageInterface.P4MessageCodes.SEND_REQUEST, // 0x7A
      Status = RxCmd.P4_SETTING_REPLY,                                           // 0x7B
      P4DownloadHistogram = RxCmd.P4_HISTOGRAM_REPLY,                            // 0x7F
      FreeDownloadedHistograms = 0x81,
      Busy = RxCmd.QUEUE_COMMAND_RESPONSE,                                       // 0xCB
      Error = RxCmd.REQUEST_ERROR                                                // 0xFF
   }

   /// <summary>
   /// Brief: P4 sub-command sent to the logger through the interface (byte 1 of a 0x7A message).
   /// </summary>
   public enum UsbCommand
   {
      /// <summary>
      /// Each sub-command is the P4 message code itself, so a member cast to int is the value sent.
      /// </summary>
      AqualogStatus = (int)CMessageInterface.P4MessageCodes.READ_BY_ID,               // 200
      SetupStartUpLogging = (int)CMessageInterface.P4MessageCodes.WRITE_BY_ID,        // 202
      HistogramRequest = (int)CMessageInterface.P4MessageCodes.READ_HISTOGRAM,        // 232
      HistogramDownload = (int)CMessageInterface.P4MessageCodes.ENUM_HISTOGRAMS,      // 234
      DeleteHistograms = (int)CMessageInterface.P4MessageCodes.ERASE_HISTOGRAMS       // 236
   }
}
