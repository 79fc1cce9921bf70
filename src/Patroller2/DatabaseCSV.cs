namespace Patroller2
{
	#region
	using System.Collections;
	using System.Text;

	#endregion
	/// <summary> Reading of the CSV files that CSVToDB2 imports. </summary>
	public sealed partial class CDatabase
	{
		#region Private Methods

		/// <summary>
		///     Split one line of a CSV file at the commas that are not inside quotes.
		///     Empty fields are kept; the quotes around a field are removed and a doubled quote inside one is a quote.
		/// </summary>
		/// <param name = "line"> One line of comma separated values. </param>
		/// <returns> The fields of the line, in order. </returns>
		private static string[] CSVSplit (string line)
		{
			ArrayList fields = new ArrayList();
			StringBuilder field = new StringBuilder();
			bool inQuotes = false;

			for (int i = 0; i < line.Length; i++)
				{
					char c = line[i];
					if (c == '"')
						{
							// Only inside quotes is "" an escaped quote; outside quotes each quote
							// just toggles the mode, so "" there adds nothing to the field.
							if (inQuotes && i + 1 < line.Length && line[i + 1] == '"')
								{
									field.Append('"');
									i++;
								}
							else
								{
									inQuotes = !inQuotes;
								}
						}
					else if (c == ',' && !inQuotes)
						{
							fields.Add(field.ToString());
							field = new StringBuilder();
						}
					else
						{
							field.Append(c);
						}
				}
			// The last field has no comma after it, so an empty line returns one empty field and
			// "a," returns "a" and "".
			fields.Add(field.ToString());

			return (string[]) fields.ToArray(typeof(string));
		} // end CSVSplit

		#endregion
	}
}
