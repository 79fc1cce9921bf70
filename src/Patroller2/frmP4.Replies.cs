/*
 * Takes one parsed reply (a message type plus its raw bytes) and routes it by type. It updates the
 * logger list, status labels, level/spread table, charts, command controls and timers to match.
 * Most replies carry a 24-bit big-endian logger serial, at bytes 4–6 or 5–7 depending on the type.
 * The outcome for that serial is recorded through updateList, together with recievedReply or
 * resetRepliesExpected. Level/spread data and the four-part histogram arrive over several replies,
 * building up in _tempLevel/_tempSpread and _histoArray until the final part draws or tabulates
 * them. The mode flags _setPatrolMode and _setFixedNetworkMode are set by earlier requests and
 * cleared here once the logger confirms.
 */
namespace Patroller2
{
	using System;
	using System.Drawing;
	using System.Linq;
	using System.Net.Sockets;
	using System.Windows.Forms;
	using ChartLib;
	using InTheHand.Net.Sockets;
	using Microsoft.WindowsCE.Forms;

	/// <summary>
	/// Brief: This form is used for all P4 communication.
	/// </summary>
	public partial class frmP4 : System.Windows.Forms.Form
	{
		#region Private Methods
		/// <summary>
		/// Update the form with information on the last read.
		/// </summary>
		/// <param name="args">ReadEventArgs. The results of the read.</param>
		public void UpdateForm(ReadEventArgs args)
		{
			bool inProgress = false;
			// Any reply proves the interface is alive, so the interface timeout counter and timer
			// are reset before the message is inspected.
			_timeoutInterfaceCount = 0;
			tmrInterfaceTimeout.Enabled = false;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

			// Types outside this list end the command exchange at once, so the command timeout
			// stops and the command controls come back. The listed types are queued, partial or
			// multi-step replies; their own cases release the controls, if at all, only when the
			// final part arrives.
			if (((args.messageType != RxCmd.QUEUE_COMMAND_RESPONSE)
				&& (args.messageType != RxCmd.SENSOR_CHECK)
				&& (args.messageType != RxCmd.LPS_UTILITY)
				&& (args.messageType != 142)
				&& (args.messageType != 140)
				&& (args.messageType != RxCmd.QUEUE_COMMAND_RESPONSE)
				&& (args.messageType != 133))
				)
			{
				tmrCommandTimeout.Enabled = false;
				cbP4Commands.Enabled = true;
				btnSend.Enabled = true;
				pbCommandTimeout.Value = 0;
				pbCommandTimeout.Visible = false;
			}

			// Shared by the cases that decode a 24-bit logger serial from three consecutive bytes.
			int serial;

			switch (args.messageType)
			{
					#region 78 Q Permalog list

				case RxCmd.PERMALOG_LIST:

					// The list view is emptied on every list reply, even if the reply turns out to
					// hold no loggers.
					lvPermalogList.Items.Clear();
					// Six framing bytes are removed and the rest split into 4-byte ids; e.g. 18
					// bytes gives (18-6)/4 = 3 loggers at offsets 5, 9 and 13. Integer division
					// drops a trailing partial id. Under 10 bytes the count is zero or negative,
					// so the block is skipped and _permalogList keeps its previous contents.
					int numberOfLoggers = (args.completeBytes.Length - 6) / 4;
					//ids start at position 5
					if (numberOfLoggers > 0)
					{
						int i = 0;
						int loggerIdPosition = 5;
						// _permalogList is rebuilt only when at least one logger id is present.
						_permalogList.Clear();
						try
						{
							for (i = 0; i < numberOfLoggers; i++)
							{
								// Each id is big-endian; bytes 00 01 02 03 give 0x00010203 =
								// 66051, which is narrowed back to int for PermalogPlus.
								ulong loggerSerial = (ulong)((args.completeBytes[loggerIdPosition]) << 24 |
															 (args.completeBytes[loggerIdPosition + 1]) << 16 |
															 (args.completeBytes[loggerIdPosition + 2]) << 8 |
															 args.completeBytes[loggerIdPosition + 3]);
								PermalogPlus permalog = new PermalogPlus((int)loggerSerial);
								_permalogList.Add(permalog);
								loggerIdPosition += 4;
							}
							// updateListView repaints from _permalogList, and the label then
							// reports how many rows the view holds.
							updateListView();
							lblDiscoverMessage.Text = Patroller2.CResourceHandler.Instance.NameText("P4_AvailableP_Str") + " " + lvPermalogList.Items.Count;
						}
						catch (ArgumentOutOfRangeException e)
						{
							// A malformed list shows an error with the exception text instead of
							// propagating. Loggers added before the failure stay in _permalogList.
							MessageBox.Show(Patroller2.CResourceHandler.Instance.NameText("P4_AddP4Error_Str") + ": " + e.Message);
						}
						catch (ArgumentNullException e)
						{
							MessageBox.Show(Patroller2.CResourceHandler.Instance.NameText("P4_AddP4Error_Str") + ": " + e.Message);
						}
						catch (System.NullReferenceException e)
						{
							MessageBox.Show(Patroller2.CResourceHandler.Instance.NameText("P4_AddP4Error_Str") + ": " + e.Message);
						}
					}
					break;

					#endregion

					#region Commands Queued

				case RxCmd.QUEUE_COMMAND_RESPONSE:
					// The chained assignment puts the same queued text on both labels.
					lblUtilityMessage.Text = lblSerialNumber.Text = _loggerToSetup + " " + Patroller2.CResourceHandler.Instance.NameText("P4_CmdQue_Str");
					break;

					#endregion

					#region LPS/Server Responses

				case RxCmd.PATROLLER_RESPONSE:
					// Only status values 1, 2 and 4 in byte 7 mark the logger as queued. The
					// serial is bytes 4–6 big-endian, e.g. 01 02 03 gives 65536 + 512 + 3 = 66051.
					if (args.completeBytes[7] == 1 || args.completeBytes[7] == 2 ||
						args.completeBytes[7] == 4)
					{
						serial = (args.completeBytes[4] << 16);
						serial += (args.completeBytes[5] << 8);
						serial += args.completeBytes[6];
						this.updateList(serial, PermalogPlus.status.QUEUED, PermalogPlus.comms.EMPTY, false);
						updateListView();
					}
					break;

					#endregion

					#region Patroller Requests

				case RxCmd.PATROLLER_REQUEST:
					// Here the serial is one byte later (bytes 5–7). Byte 8 chooses which parser
					// reads the payload, and byte 4 is a separate status checked only when byte 8
					// matches none of 1, 2 or 3.
					serial = (args.completeBytes[5] << 16);
					serial += (args.completeBytes[6] << 8);
					serial += (args.completeBytes[7]);
					if (args.completeBytes[8] == 2)
					{
						// The reply is counted for this serial before the payload is parsed and
						// the logger marked successful.
						recievedReply(serial);
						this.ParsePatrolWindow(args.completeBytes);
						lblSerialNumber.Text = _loggerToSetup + " " + Patroller2.CResourceHandler.Instance.NameText("P4_DataRecd_Str");
						this.updateList(serial, PermalogPlus.status.SUCCEED, PermalogPlus.comms.EMPTY, true);
						lblDiscoverMessage.Text = Patroller2.CResourceHandler.Instance.NameText("P4_CommandComplete_Str") + ": " + serial;
					}
					else if (args.completeBytes[8] == 3)
					{
						recievedReply(serial);
						this.ParseLoggingDays(args.completeBytes);
						lblLogDaysMessage.Text = _loggerToSetup + " " + Patroller2.CResourceHandler.Instance.NameText("P4_DataRecd_Str");
						this.updateList(serial, PermalogPlus.status.SUCCEED, PermalogPlus.comms.EMPTY, true);
						lblDiscoverMessage.Text = Patroller2.CResourceHandler.Instance.NameText("P4_CommandComplete_Str") + ": " + serial;
					}
					else if (args.completeBytes[8] == 1)
					{
						recievedReply(serial);
						this.ParseRTC(args.completeBytes);
						lblTimeSetMessage.Text = _loggerToSetup + " " + Patroller2.CResourceHandler.Instance.NameText("P4_DataRecd_Str");
						this.updateList(serial, PermalogPlus.status.SUCCEED, PermalogPlus.comms.EMPTY, true);
						lblDiscoverMessage.Text = Patroller2.CResourceHandler.Instance.NameText("P4_CommandComplete_Str") + ": " + serial;
					}
					else if (args.completeBytes[4] == 0)
					{
						// Failures go through resetRepliesExpected instead of recievedReply.
						// NO_LISTEN is recorded for status 0 and NOT_SENT for status 1.
						this.resetRepliesExpected(serial);
						this.updateList(serial, PermalogPlus.status.FAIL, PermalogPlus.comms.NO_LISTEN, true);
						lblDiscoverMessage.Text = Patroller2.CResourceHandler.Instance.NameText("P4_CommandFailed_Str") + ": " + serial;
					}
					else if (args.completeBytes[4] == 1)
					{
						this.resetRepliesExpected(serial);
						this.updateList(serial, PermalogPlus.status.FAIL, PermalogPlus.comms.NOT_SENT, true);
						lblDiscoverMessage.Text = Patroller2.CResourceHandler.Instance.NameText("P4_CommandFailed_Str") + ": " + serial;
					}
					break;

					#endregion

					#region Remote Requests Queued

				case RxCmd.REQUEST_COMMAND_RESPONSE:
					// Byte 4 is the serial's high byte in this reply, so the value 208 there is
					// screened out before the three bytes are read as a serial.
					if (args.completeBytes[4] != 208)
					{
						serial = (args.completeBytes[4] << 16);
						serial += (args.completeBytes[5] << 8);
						serial += args.completeBytes[6];
						this.updateList(serial, PermalogPlus.status.QUEUED, PermalogPlus.comms.EMPTY, false);
						updateListView();
					}
					break;

					#endregion

					#region Remote Server Responses

				case RxCmd.REQUEST_RESPONSE:
					// Serial at bytes 5–7 with status in byte 4. 0 and 1 are failures; 203, 209
					// and 213 are successes. Any other status leaves the list untouched and
					// records no reply.
					serial = (args.completeBytes[5] << 16);
					serial += (args.completeBytes[6] << 8);
					serial += (args.completeBytes[7]);
					if (args.completeBytes[4] == 0)
					{
						recievedReply(serial);
						this.updateList(serial, PermalogPlus.status.FAIL, PermalogPlus.comms.NO_LISTEN, false);
					}
					else if (args.completeBytes[4] == 1)
					{
						recievedReply(serial);
						this.updateList(serial, PermalogPlus.status.FAIL, PermalogPlus.comms.NOT_SENT, false);
					}
					else if (args.completeBytes[4] == 203)
					{
						//The Permalog is home and will be reading the message next it wakes
						// The permalog will send a message back after a succesful pickup.
						this.updateList(serial, PermalogPlus.status.SUCCEED, PermalogPlus.comms.EMPTY, false);
						recievedReply(serial);
					}
					else if (args.completeBytes[4] == 209)
					{
						this.updateList(serial, PermalogPlus.status.SUCCEED, PermalogPlus.comms.EMPTY, false);
						recievedReply(serial);
					}
					else if (args.completeBytes[4] == 213)
					{
						this.updateList(serial, PermalogPlus.status.SUCCEED, PermalogPlus.comms.EMPTY, false);
						recievedReply(serial);
					}
					break;

					#endregion

					#region P4 Utilities

				case RxCmd.LPS_UTILITY:
					// Replies longer than 10 bytes carry level/spread data, with part number 10–13
					// in byte 8. Shorter ones report only a delivery status in byte 4.
					if (args.completeBytes.Length > 10)
					{
						// This bitmap is cleared through _chart but never shown. Part 10 builds
						// and shows a fresh white bitmap in its place.
						Bitmap x = new Bitmap(pbP4Utility.Width, pbP4Utility.Height);
						Graphics g = Graphics.FromImage(x);
						_chart.ClearScreen(g);
						switch (args.completeBytes[8])
						{
							case 10:
								x = new Bitmap(pbP4Utility.Width, pbP4Utility.Height);
								g = Graphics.FromImage(x);
								g.Clear(Color.White);
								pbP4Utility.Image = x;
								// Column 0 holds the row label and column 1 comes from the setting
								// reply's byte 10. Bytes 9–22 fill columns 2–15.
								_tempLevel[0] = Patroller2.CResourceHandler.Instance.NameText("P4_Level_Str");
								for (int i = 0; i < 14; i++)
								{
									_tempLevel[i + 2] = args.completeBytes[i + 9].ToString();
								}
								break;

							case 11:
								// The payload again starts at byte 9, so i = 14 reads byte 9 into
								// column 16, and i = 27 reads byte 22 into column 29.
								for (int i = 14; i < 28; i++)
								{
									_tempLevel[i + 2] = args.completeBytes[i - 5].ToString();
								}
								break;

							case 12:
								// Parts 12 and 13 fill the spread row in the same column layout as
								// parts 10 and 11 fill the level row.
								_tempSpread[0] = Patroller2.CResourceHandler.Instance.NameText("P4_Spread_Str");
								for (int i = 0; i < 14; i++)
								{
									_tempSpread[i + 2] = args.completeBytes[i + 9].ToString();
								}
								break;

							case 13:
								for (int i = 14; i < 28; i++)
								{
									_tempSpread[i + 2] = args.completeBytes[i - 5].ToString();
								}
								// Part 13 is the last, so all data columns 1–29 should now hold
								// text. Columns not yet filled by the earlier parts and the
								// setting reply stay unset, and int.Parse then throws.
								_tempLeak[0] = Patroller2.CResourceHandler.Instance.NameText("P4_Status_Str");
								for (int i = 0; i < 29; i++)
								{
									int level;
									int spread;
									level = int.Parse(_tempLevel[i + 1]);
									spread = int.Parse(_tempSpread[i + 1]);
									// A column is a leak when level exceeds spread by more than
									// 15. Level 40 and spread 20 differ by 20 and are a leak;
									// level 30 and spread 20 differ by 10 and are not.
									if ((level - spread) > 15)
									{
										_tempLeak[i + 1] = Patroller2.CResourceHandler.Instance.NameText("Gen_Lk_Str");
									}
									else
									{
										_tempLeak[i + 1] = Patroller2.CResourceHandler.Instance.NameText("Gen_NoLk_Str");
									}
								}
								// Columns are rebuilt each time: a blank row-label column, then
								// the latest column for index 1 and numeric headers 2–29. The
								// result is 30 columns, matching the string arrays.
								lstLevelSpread.Columns.Clear();
								ColumnHeader chInitial = new ColumnHeader();
								chInitial.Text = "";
								chInitial.Width = HISTO3_INDEX;
								lstLevelSpread.Columns.Add(chInitial);
								for (int i = 1; i <= 29; i++)
								{
									ColumnHeader columHeader = new ColumnHeader();
									if (i == 1)
									{
										columHeader.Text = Patroller2.CResourceHandler.Instance.NameText("P4_Latest_Str");
										columHeader.Width = HISTO3_INDEX;
										lstLevelSpread.Columns.Add(columHeader);
									}
									else
									{
										columHeader.Text = i.ToString("d");
										columHeader.Width = 40;
										lstLevelSpread.Columns.Add(columHeader);
									}
								}
								// Three rows follow in order: level, spread and leak status, each
								// aligned by index with the headers.
								lstLevelSpread.Items.Clear();
								ListViewItem levelItem = new ListViewItem(_tempLevel);
								lstLevelSpread.Items.Add(levelItem);
								ListViewItem spreadItem = new ListViewItem(_tempSpread);
								lstLevelSpread.Items.Add(spreadItem);
								ListViewItem statusItem = new ListViewItem(_tempLeak);
								lstLevelSpread.Items.Add(statusItem);
								// The completed table ends the command, so the timeout stops, the
								// command list is re-enabled and the save button appears.
								tmrCommandTimeout.Enabled = false;
								cbP4Commands.Enabled = true;
								pbCommandTimeout.Value = 0;
								pbCommandTimeout.Visible = false;
								lstLevelSpread.Visible = true;
								btnSaveLevAndSp.Visible = true;
								break;

							default:
								break;
						}
					}
					else
					{
						// Status 0 means no response and 1 means undelivered. Any other short
						// status leaves the controls locked until the command timer acts.
						if (args.completeBytes[4] == 0)
						{
							lblUtilityMessage.Text = _loggerToSetup + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_NoResponse_Str");
							tmrCommandTimeout.Enabled = false;
							cbP4Commands.Enabled = true;
							pbCommandTimeout.Value = 0;
							pbCommandTimeout.Visible = false;
						}
						else if (args.completeBytes[4] == 1)
						{
							lblUtilityMessage.Text = _loggerToSetup + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_MessageUndelivered_Str");
							tmrCommandTimeout.Enabled = false;
							cbP4Commands.Enabled = true;
							pbCommandTimeout.Value = 0;
							pbCommandTimeout.Visible = false;
						}
					}
					break;

					#endregion

					#region Noise Checks

				case RxCmd.SENSOR_CHECK:

					// Status 203 only echoes the setup message. Status 201 carries one of four
					// histogram parts, chosen by byte 8 (0x0e to 0x11).
					if (args.completeBytes[4] == 203)
					{
						lblSerialNumber.Text = _loggerToSetup + " " + _setupMessage;
						lblUtilityMessage.Text = _loggerToSetup + " " + _setupMessage;
					}
					else if (args.completeBytes[4] == 201)
					{	//plog backwards messages

						if (args.completeBytes[8] == 0x0e)
						{
							lblUtilityMessage.Text = _loggerToSetup + ": 25%";
							int histoValue = 0;
							int arrayPos = 9;
							// Values are 16-bit little-endian from byte 9, e.g. 34 12 gives 0x1234
							// = 4660. A short packet raises IndexOutOfRangeException and ends the
							// part. Insert raises ArgumentOutOfRangeException when i exceeds the
							// list's count, i.e. an earlier part was not stored.
							for (int i = 0; i < HISTO2_INDEX; i++)
							{
								try
								{
									histoValue = args.completeBytes[arrayPos] + (args.completeBytes[arrayPos + 1] << 8);
									_histoArray.Insert(i, histoValue);
									arrayPos += 2;
								}
								catch (ArgumentOutOfRangeException)
								{
									MessageBox.Show(Patroller2.CResourceHandler.Instance.NameText("P4_IncompleteHistogram_Str"));
								}
								catch (IndexOutOfRangeException)
								{
									MessageBox.Show(Patroller2.CResourceHandler.Instance.NameText("P4_IncompleteHistogram_Str"));
									break;
								}
							}
						}
						else if (args.completeBytes[8] == 0x0f)
						{
							lblUtilityMessage.Text = _loggerToSetup + ": 50%";
							int histoValue = 0;
							int arrayPos = 9;
							// Each part restarts its payload at byte 9, while the list index
							// continues from where the previous part stopped.
							for (int i = HISTO2_INDEX; i < HISTO3_INDEX; i++)
							{
								try
								{
									histoValue = args.completeBytes[arrayPos] + (args.completeBytes[arrayPos + 1] << 8);
									_histoArray.Insert(i, histoValue);
									arrayPos += 2;
								}
								catch (ArgumentOutOfRangeException)
								{
									MessageBox.Show(Patroller2.CResourceHandler.Instance.NameText("P4_IncompleteHistogram_Str"));
								}
								catch (IndexOutOfRangeException)
								{
									MessageBox.Show(Patroller2.CResourceHandler.Instance.NameText("P4_IncompleteHistogram_Str"));
									break;
								}
							}
						}
						else if (args.completeBytes[8] == 0x10)
						{
							lblUtilityMessage.Text = _loggerToSetup + ": 75%";
							int histoValue = 0;
							int arrayPos = 9;
							for (int i = HISTO3_INDEX; i < HISTO4_INDEX; i++)
							{
								try
								{
									histoValue = args.completeBytes[arrayPos] + (args.completeBytes[arrayPos + 1] << 8);
									_histoArray.Insert(i, histoValue);
									arrayPos += 2;
								}
								catch (ArgumentOutOfRangeException)
								{
									MessageBox.Show(Patroller2.CResourceHandler.Instance.NameText("P4_IncompleteHistogram_Str"));
								}
								catch (IndexOutOfRangeException)
								{
									MessageBox.Show(Patroller2.CResourceHandler.Instance.NameText("P4_IncompleteHistogram_Str"));
									break;
								}
							}
						}
						else if (args.completeBytes[8] == 0x11)
						{
							// The final part fills indices up to 99, giving 100 bins, then ends
							// the command and charts the whole array.
							lblUtilityMessage.Text = _loggerToSetup + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_Histogram100_Str");
							int histoValue = 0;
							int arrayPos = 9;
							for (int i = HISTO4_INDEX; i < 100; i++)
							{
								try
								{
									histoValue = args.completeBytes[arrayPos] + (args.completeBytes[arrayPos + 1] << 8);
									_histoArray.Insert(i, histoValue);
									arrayPos += 2;
								}
								catch (ArgumentOutOfRangeException)
								{
									MessageBox.Show(Patroller2.CResourceHandler.Instance.NameText("P4_IncompleteHistogram_Str"));
									break;
								}
								catch (IndexOutOfRangeException)
								{
									MessageBox.Show(Patroller2.CResourceHandler.Instance.NameText("P4_IncompleteHistogram_Str"));
									break;
								}
							}
							// The command ends only after this last part, so the timeout keeps
							// running across the first three.
							tmrCommandTimeout.Enabled = false;
							cbP4Commands.Enabled = true;
							pbCommandTimeout.Value = 0;
							pbCommandTimeout.Visible = false;
							Bitmap histoBitmap = new Bitmap(pbP4Utility.Width, pbP4Utility.Height);
							Graphics histoGraphics = Graphics.FromImage(histoBitmap);
							_chart.XAxisLabel = "dB";
							_chart.YAxisLabel = "%";
							_chart.AddData(_histoArray.ToArray());
							_chart.Draw(histoGraphics, CChart.GRAPHTYPE.Histogram);
							pbP4Utility.Image = histoBitmap;

							// The logger serial comes from bytes 5–7. The line written is the
							// serial then every bin, each followed by a comma, e.g. serial S with
							// bins 5 and 7 gives "S,5,7,".
							byte[] serialBytes = new byte[3];
							serialBytes[0] = args.completeBytes[5];
							serialBytes[1] = args.completeBytes[6];
							serialBytes[2] = args.completeBytes[7];
							String fileSerial = CUtility.Instance.BytesToSerial(serialBytes);
							System.Text.StringBuilder histoString = new System.Text.StringBuilder(_histoArray.Count * 2);
							histoString.Append(fileSerial).Append(',');
							foreach (int i in _histoArray)
							{
								histoString.Append(i.ToString("d")).Append(',');
							}
							CUtility.Instance.MessageToFile("\\P4HistogramOld.txt", null, histoString.ToString());
						}
					}
					// This check runs after the byte-4 branches above for every sensor check. It
					// takes bytes 9–208 as 100 big-endian signed 16-bit bins; e.g. FF 38 gives
					// unchecked short -200. The byte order is the opposite of the four-part
					// format.
					if (args.completeBytes.Length > 200) //len is more than 200, must be a histogram
					{
						Bitmap histoBitmap = new Bitmap(pbP4Utility.Width, pbP4Utility.Height);
						Graphics histoGraphics = Graphics.FromImage(histoBitmap);
						short bin = 0;
						int index = 9;
						for (int i = 0; i < 100; i++)
						{
							bin = unchecked((short)(args.completeBytes[index] << 8 | args.completeBytes[index + 1]));
							_histogramList.Insert(i, bin);
							index += 2;
						}
						_chart.XAxisLabel = "dB";
						_chart.YAxisLabel = "%";
						_chart.AddData(_histogramList.ToArray());
						_chart.Draw(histoGraphics, CChart.GRAPHTYPE.Histogram);
						pbP4Utility.Image = histoBitmap;

						// In this single-packet format the serial sits at bytes 4–6, one earlier
						// than in the parts.
						byte[] serialBytes = new byte[3];
						serialBytes[0] = args.completeBytes[4];
						serialBytes[1] = args.completeBytes[5];
						serialBytes[2] = args.completeBytes[6];
						String fileSerial = CUtility.Instance.BytesToSerial(serialBytes);
						System.Text.StringBuilder histoFile = new System.Text.StringBuilder(_histogramList.Count * 2);
						// The timestamp prefix is dd/MM/yy hh:mm, with hh on a 12-hour clock.
						histoFile.Append(DateTime.Now.ToString("dd")).Append('/')
							.Append(DateTime.Now.ToString("MM")).Append('/')
							.Append(DateTime.Now.ToString("yy")).Append(' ')
							.Append(DateTime.Now.ToString("hh:mm")).Append(',');
						foreach (int i in _histogramList)
						{
							histoFile.Append(i.ToString("d")).Append(',');
						}
						if (cbSignalToFile.Checked)
						{
							// ddMMMMyy gives day, full month name and two-digit year. All
							// histograms from one logger on one day share a file.
							string filepath = @"\Program Files\Patroller\h" + fileSerial + "_" + DateTime.Now.ToString("ddMMMMyy") + ".csv";
							CUtility.Instance.MessageToFile(filepath, null, histoFile.ToString());
						}
						tmrCommandTimeout.Enabled = false;
						cbP4Commands.Enabled = true;
						pbCommandTimeout.Value = 0;
						pbCommandTimeout.Visible = false;
					}

					else if (args.completeBytes[4] == 0)
					{	//FAIL
						lblUtilityMessage.Text = Patroller2.CResourceHandler.Instance.NameText("P4_CommandFailed_Str");
						tmrCommandTimeout.Enabled = false;
						cbP4Commands.Enabled = true;
						pbCommandTimeout.Value = 0;
						pbCommandTimeout.Visible = false;
					}
					else if (args.completeBytes[8] == 0x00)
					{	//FAIL
						lblUtilityMessage.Text = Patroller2.CResourceHandler.Instance.NameText("P4_NoHistogramsToDisplay_Str");
						tmrCommandTimeout.Enabled = false;
						cbP4Commands.Enabled = true;
						pbCommandTimeout.Value = 0;
						pbCommandTimeout.Visible = false;
					}
					break;

					#endregion

					#region Send Gets

				case RxCmd.PLOG_CAN_UNDERSTAND:

					lblSerialNumber.Text = _loggerToSetup + " " + _setupMessage;
					break;

					#endregion

					#region Command Error

				case RxCmd.REQUEST_ERROR:
					lblUtilityMessage.Text = lblSerialNumber.Text = _loggerToSetup + " " + Patroller2.CResourceHandler.Instance.NameText("P4_CmdError_Str");
					break;

					#endregion

					#region P4 Miscellaneous

				case RxCmd.P4_HISTOGRAM_REPLY:
					// This reply only triggers the follow-up request. The bins arrive later as
					// P4_HISTOGRAM_DATA.
					RequestHistogram();
					break;

				case RxCmd.P4_HISTOGRAM_DATA:
					Bitmap histoBitmap2 = new Bitmap(pbP4Utility.Width, pbP4Utility.Height);
					Graphics histoGraphics2 = Graphics.FromImage(histoBitmap2);
					short bin2 = 0;
					// Bins start at byte 6 and run up to the offset held in byte 1. For example,
					// byte 1 = 16 gives bins at 6, 8, 10, 12 and 14, five in all, each big-endian
					// signed.
					int index2 = 6;
					int count2 = 0;
					while (index2 < args.completeBytes[1])
					{
						bin2 = unchecked((short)(args.completeBytes[index2] << 8 | args.completeBytes[index2 + 1]));
						_histogramList.Insert(count2, bin2);
						index2 += 2;
						count2++;
					}
					_chart.XAxisLabel = "dB";
					_chart.YAxisLabel = "%";
					_chart.AddData(_histogramList.ToArray());
					_chart.Draw(histoGraphics2, CChart.GRAPHTYPE.Histogram);
					pbP4Utility.Image = histoBitmap2;

					break;

				case RxCmd.P4_SETTING_REPLY:
					// The status in byte 4 picks the handling. This white bitmap is the drawing
					// surface for the signal-level and noise replies.
					Bitmap replyBitmap = new Bitmap(pbP4Utility.Width, pbP4Utility.Height);
					Graphics replyGraphics = Graphics.FromImage(replyBitmap);
					replyGraphics.Clear(Color.White);

					switch (args.completeBytes[4])
					{
						case 203:
							lblUtilityMessage.Text = _loggerToSetup + " " + _setupMessage;
							lblSerialNumber.Text = _loggerToSetup + " " + _setupMessage;
							// Byte 8 = 5 confirms a mode command. The serial from bytes 5–7 is
							// marked successful, and whichever mode flag was pending is cleared
							// and reported, patrol mode first.
							if (args.completeBytes[8] == 5)
							{
								btnSend.Enabled = true;
								cbP4Commands.Enabled = true;
								_timeoutCount = 0;
								tmrCommandTimeout.Enabled = false;
								pbCommandTimeout.Visible = false;
								serial = (args.completeBytes[5] << 16);
								serial += (args.completeBytes[6] << 8);
								serial += (args.completeBytes[7]);
								this.updateList(serial, PermalogPlus.status.SUCCEED, PermalogPlus.comms.EMPTY, false);
								recievedReply(serial);
								if (_setPatrolMode)
								{
									_setPatrolMode = false;
									lblUtilityMessage.Text = _loggerToSetup + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_SetToPatrolMode_Str");
								}
								else if (_setFixedNetworkMode)
								{
									_setFixedNetworkMode = false;
									lblUtilityMessage.Text = _loggerToSetup + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_SetToFixedNetworkMode_Str");
								}
							}
							break;
						case 0:
							String switchSerial;
							byte[] serialBytes = new byte[3];
							serialBytes[0] = args.completeBytes[5];
							serialBytes[1] = args.completeBytes[6];
							serialBytes[2] = args.completeBytes[7];
							// The serial text from BytesToSerial is parsed back to an int so the
							// list entry can be marked NOT_SENT.
							switchSerial = CUtility.Instance.BytesToSerial(serialBytes);
							updateList(Int32.Parse(switchSerial), PermalogPlus.status.FAIL, PermalogPlus.comms.NOT_SENT, false);
							lblDiscoverMessage.Text = switchSerial + " " + Patroller2.CResourceHandler.Instance.NameText("P4_NoResponse_Str");
							lblUtilityMessage.Text = switchSerial + " " + Patroller2.CResourceHandler.Instance.NameText("P4_NoResponse_Str");
							Cursor.Current = System.Windows.Forms.Cursors.Default;
							tmrTimeout.Enabled = false;
							_timeoutCount = 0;
							pbCommandTimeout.Visible = false;
							lvPermalogList.Enabled = true;
							break;
						case 1:
							String switchSerial2;
							byte[] serialBytes2 = new byte[3];
							serialBytes2[0] = args.completeBytes[5];
							serialBytes2[1] = args.completeBytes[6];
							serialBytes2[2] = args.completeBytes[7];
							switchSerial2 = CUtility.Instance.BytesToSerial(serialBytes2);
							// Statuses 1 and 2 only report the problem and free the list. They do
							// not change the logger's status in the list.
							lblDiscoverMessage.Text = switchSerial2 + " " + Patroller2.CResourceHandler.Instance.NameText("P4_NoListenWindow_Str");
							lblUtilityMessage.Text = switchSerial2 + " " + Patroller2.CResourceHandler.Instance.NameText("P4_NoListenWindow_Str");
							Cursor.Current = System.Windows.Forms.Cursors.Default;
							tmrTimeout.Enabled = false;
							_timeoutCount = 0;
							lvPermalogList.Enabled = true;
							break;
						case 2:
							String switchSerial3;
							byte[] serialBytes3 = new byte[3];
							serialBytes3[0] = args.completeBytes[5];
							serialBytes3[1] = args.completeBytes[6];
							serialBytes3[2] = args.completeBytes[7];
							switchSerial3 = CUtility.Instance.BytesToSerial(serialBytes3);
							lblDiscoverMessage.Text = switchSerial3 + " " + Patroller2.CResourceHandler.Instance.NameText("P4_NoMessageSpace_Str");
							lblUtilityMessage.Text = switchSerial3 + " " + Patroller2.CResourceHandler.Instance.NameText("P4_NoMessageSpace_Str");
							Cursor.Current = System.Windows.Forms.Cursors.Default;
							tmrTimeout.Enabled = false;
							_timeoutCount = 0;
							lvPermalogList.Enabled = true;
							break;
						case 201:
							// Byte 8 = 5 answers a mode read. With a mode change pending, byte 11
							// is handed to the set method. Otherwise bytes 10 and 12 identify the
							// mode: 64 with P4_INTERFACE_TIMEOUT is patrol, and 255 with 2 is
							// fixed network.
							if (args.completeBytes[8] == 5)
							{
								btnSend.Enabled = true;
								cbP4Commands.Enabled = true;
								_timeoutCount = 0;
								tmrCommandTimeout.Enabled = false;
								pbCommandTimeout.Visible = false;
								if (_setPatrolMode)
								{
									SetPermalogToPatrolMode(args.completeBytes[11]);
								}
								else if (_setFixedNetworkMode)
								{
									SetPermalogToFixedNetworkMode(args.completeBytes[11]);
								}
								else if (args.completeBytes[10] == 64)
								{
									if (args.completeBytes[12] == P4_INTERFACE_TIMEOUT)
									{
										lblUtilityMessage.Text = _loggerToSetup + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_InPatrolMode_Str");
									}
									else
									{
										lblUtilityMessage.Text = _loggerToSetup + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_InUnknownMode_Str");
									}
								}
								else if (args.completeBytes[10] == 255)
								{
									if (args.completeBytes[12] == 2)
									{
										lblUtilityMessage.Text = _loggerToSetup + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_InFixedNetworkMode_Str");
									}
									else
									{
										lblUtilityMessage.Text = _loggerToSetup + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_InUnknownMode_Str");
									}
								}
								else
								{
									lblUtilityMessage.Text = _loggerToSetup + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_InUnknownMode_Str");
								}
							}
							else if (args.completeBytes[8] == 22)
							{
								// The offset byte is signed, so 0xFB becomes -5.
								numericUpDownGMTOffset.Value = (sbyte)args.completeBytes[9];
							}
							else
							{
								// Any other 201 reply holds the latest level and spread in bytes
								// 10 and 11, which fill column 1. LevelAndSpread then asks for the
								// history, and the command timeout watches for LPS_UTILITY parts
								// 10–13.
								_tempLevel[1] = args.completeBytes[10].ToString();
								_tempSpread[1] = args.completeBytes[11].ToString();
								pbCommandTimeout.Visible = true;
								tmrSendCommand.Enabled = false;
								tmrCommandTimeout.Enabled = true;
								LevelAndSpread();
							}
							break;
						case 213:
							int rfLogLength = args.completeBytes.Length;
							byte[] serialBytes4 = new byte[3];
							serialBytes4[0] = args.completeBytes[5];
							serialBytes4[1] = args.completeBytes[6];
							serialBytes4[2] = args.completeBytes[7];
							String fileSerial = CUtility.Instance.BytesToSerial(serialBytes4);
							// An 11-byte reply is a live signal reading. Other lengths report a
							// setting result chosen by byte 8.
							if (rfLogLength == 11)
							{
								byte level = args.completeBytes[8];
								byte signalStage = args.completeBytes[9];
								int stage = 0;
								// The stage is the number of set low bits in a contiguous mask;
								// e.g. 0x07 gives 3 and 0x3F gives 6. Any other pattern counts as
								// 0.
								switch (signalStage)
								{
									case 0x3F:
										stage = 6;
										break;
									case 0x1F:
										stage = 5;
										break;
									case 0x0F:
										stage = 4;
										break;
									case 0x07:
										stage = 3;
										break;
									case 0x03:
										stage = 2;
										break;
									case 0x01:
										stage = 1;
										break;
									case 0x00:
										stage = 0;
										break;
									default:
										stage = 0;
										break;
								}

								if (cbSignalToFile.Checked)
								{
									string levelMessage = Patroller2.CResourceHandler.Instance.NameText("P4_Level_Str") + ": " + level.ToString("d") + "   "
										+ Patroller2.CResourceHandler.Instance.NameText("P4_Stage_Str") + ": " + stage.ToString("d");
									CUtility.Instance.MessageToFile("\\P4Level.txt", null, levelMessage);
								}

								// Command index 0 writes the level as text and counts readings.
								// Emptying the counter box restarts the count from zero on the
								// next reading.
								if (cbP4Commands.SelectedIndex == 0)
								{
									if (txtBoxP4Debugcounter.TextLength == 0)
									{
										_isensorcheckcounter = 0; //start the counter: debugging tool 
									}
									_graphicsText = Patroller2.CResourceHandler.Instance.NameText("P4_Level_Str") + ": " + level.ToString("d") + "   ";
									_chart.DrawString(replyGraphics, _graphicsText, 20f);
									_isensorcheckcounter += 1;
									txtBoxP4Debugcounter.Text = _isensorcheckcounter.ToString();
								}
								else if (cbP4Commands.SelectedIndex == 1)
								{
									//Noise Histogram
									_noiseList.Add(level);
									// Only the latest 14 readings are kept; the fifteenth pushes
									// out the oldest before the noise chart is redrawn.
									if (_noiseList.Count > 14)
									{
										_noiseList.RemoveAt(0);
									}
									_chart.XAxisLabel = Patroller2.CResourceHandler.Instance.NameText("Cowl_NoiseHist_Lbl");
									_chart.YAxisLabel = Patroller2.CResourceHandler.Instance.NameText("Cowl_YAxis_Lbl");
									_chart.AddData(_noiseList.ToArray());
									_chart.Draw(replyGraphics, CChart.GRAPHTYPE.Noise);
								}

								lblUtilityMessage.Text = fileSerial + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_SignalLevelRx_Str");
								_receivedSignal = true;
							}
							else
							{
								// Non-reading replies show a blank chart. Byte 8 = 7 reports sound
								// check state from byte 10 (0 off, anything else on), and 4
								// confirms sleep and marks the logger successful.
								_chart.ClearScreen(replyGraphics);
								System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
								if (args.completeBytes[8] == 7)
								{
									if (args.completeBytes[10] == 0)
									{
										_soundCheckEnabled = false;
										lblUtilityMessage.Text = fileSerial + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_SoundCheckOff_Str");
									}
									else
									{
										_soundCheckEnabled = true;
										lblUtilityMessage.Text = fileSerial + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_SoundCheckOn_Str");
									}
								}
								else if (args.completeBytes[8] == 4)
								{
									lblDiscoverMessage.Text = fileSerial + " : " + Patroller2.CResourceHandler.Instance.NameText("P4_SleepSet_Str");
									updateList(Int32.Parse(fileSerial), PermalogPlus.status.SUCCEED, PermalogPlus.comms.EMPTY, false);
								}
							}
							// Every 213 reply replaces the picture, so non-reading results leave a
							// blank image.
							pbP4Utility.Image = replyBitmap;
							break;
						case 225:
							String switchSerial5;
							byte[] serialBytes5 = new byte[3];
							serialBytes5[0] = args.completeBytes[5];
							serialBytes5[1] = args.completeBytes[6];
							serialBytes5[2] = args.completeBytes[7];
							switchSerial5 = CUtility.Instance.BytesToSerial(serialBytes5);
							// Byte 8 is shown as a count of seconds.
							lblUtilityMessage.Text = switchSerial5 + ": " + Patroller2.CResourceHandler.Instance.NameText("P4_ContinuousRF_Str") + " - " + args.completeBytes[8].ToString("d") + "s";
							break;
						case 255:
							String switchSerial6;
							byte[] serialBytes6 = new byte[3];
							serialBytes6[0] = args.completeBytes[5];
							serialBytes6[1] = args.completeBytes[6];
							serialBytes6[2] = args.completeBytes[7];
							switchSerial6 = CUtility.Instance.BytesToSerial(serialBytes6);
							lblUtilityMessage.Text = switchSerial6 + " " + Patroller2.CResourceHandler.Instance.NameText("Gen_Msg_Error");
							Cursor.Current = System.Windows.Forms.Cursors.Default;
							tmrTimeout.Enabled = false;
							_timeoutCount = 0;
							break;

						default:
							// Unlisted statuses report no data and free the list the same way the
							// failure statuses do.
							lblDiscoverMessage.Text = _loggerToSetup + " " + Patroller2.CResourceHandler.Instance.NameText("P4_NoData_Str");
							Cursor.Current = System.Windows.Forms.Cursors.Default;
							tmrTimeout.Enabled = false;
							_timeoutCount = 0;
							lvPermalogList.Enabled = true;
							break;
					}
					// The permalog list is re-enabled after every setting reply, whichever status
					// it carried.
					lvPermalogList.Enabled = true;
					break;

					#endregion
			}

			if (inProgress)
			{
				pbConnectionProgress.Visible = false;
			}
		}
		#endregion

	}
}
