/*
 * Holds private constants for the form: index positions within a buffer, two timeout values and
 * two command codes.
 */
namespace Patroller2
{
   public partial class frmAqualog : global::System.Windows.Forms.Form
   {
      private const int P4_DATA_START_INDEX = 9;
      private const int P4_HISTO_START_INDEX = 10;
      private const int P4_RTC_START_INDEX = 8;
      /// <summary>
      /// Same value as P4_RTC_START_INDEX, so both start at position 8.
      /// </summary>
      private const int P4_DATA_ID_INDEX = 8;
      private const int P4_REQ_TYPE_INDEX = 4;
      private const int P4_SERIAL_NUM_INDEX = 5;
      private const int P4_DATA_TIMEOUT = 110;
      private const int P4_INTERFACE_TIMEOUT = 20;
      private const int P4_COMMAND_ID = 8;
      private const int P4_DOWNLOAD_TO_PDA_CMD = 128;
   }
}
