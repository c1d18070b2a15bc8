/*
 * Stand-in for Microsoft Excel, a host program that is not on this machine. It has only the
 * members that xls.cs calls: it keeps the cells that are set, and SaveAs writes them to the named
 * file as CSV text, whatever format is asked. Formatting (widths, fonts, number formats) is kept
 * but not written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
	public enum XlFileFormat { xlExcel5 = 39, xlExcel8 = 56, xlOpenXMLWorkbook = 51, xlCSVWindows = 23 }

	public class Application
	{
		public bool Visible { get; set; }
		public bool DisplayAlerts { get; set; }
		public Workbooks Workbooks { get; } = new Workbooks();
		public _Worksheet ActiveSheet { get { return Workbooks.sheet; } }
		public void Quit() { }
	}

	public class Workbooks
	{
		internal _Worksheet sheet;
		public void Add(object template) { sheet = new _Worksheet(); }
		public void Close() { sheet = null; }
	}

	public class _Worksheet
	{
		internal readonly Dictionary<Tuple<int, int>, object> cells = new Dictionary<Tuple<int, int>, object>();
		public string Name { get; set; }
		public Range Cells { get { return new Range(this, ""); } }
		public Range Range { get { return Cells; } }
		public Hyperlinks Hyperlinks { get { return new Hyperlinks(); } }

		public void SaveAs(object fileName, object fileFormat, object password, object writeResPassword, object readOnlyRecommended,
			object createBackup, object addToMru, object textCodepage, object textVisualLayout, object local)
		{
			int rows = cells.Keys.Select(k => k.Item1).DefaultIfEmpty(0).Max();
			int cols = cells.Keys.Select(k => k.Item2).DefaultIfEmpty(0).Max();
			StringBuilder csv = new StringBuilder();
			for (int row = 1; row <= rows; row++)
			{
				string[] line = new string[cols];
				for (int col = 1; col <= cols; col++)
				{
					object value;
					string text = cells.TryGetValue(Tuple.Create(row, col), out value) ? Convert.ToString(value) : "";
					line[col - 1] = text.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
				}
				csv.Append(string.Join(",", line)).Append("\r\n");
			}
			File.WriteAllText((string)fileName, csv.ToString(), Encoding.UTF8);
		}
	}

	public class Range
	{
		private readonly _Worksheet sheet;
		private readonly string address;

		internal Range(_Worksheet sheet, string address)
		{
			this.sheet = sheet;
			this.address = address;
		}

		public Range this[string cell] { get { return new Range(sheet, cell); } }
		public object this[int row, string column]
		{
			get { object value; return sheet.cells.TryGetValue(Tuple.Create(row, columnIndex(column)), out value) ? value : null; }
			set { sheet.cells[Tuple.Create(row, columnIndex(column))] = value; }
		}
		public Range EntireColumn { get { return this; } }
		public Range Cells { get { return this; } }
		public object ColumnWidth { get; set; }
		public object NumberFormat { get; set; }
		public Font Font { get; } = new Font();

		// "G12" is column G, row 12; letters count from A = 1 as in a spreadsheet.
		internal void setValue(object value)
		{
			string letters = new string(address.TakeWhile(char.IsLetter).ToArray());
			this[int.Parse(address.Substring(letters.Length)), letters] = value;
		}

		private static int columnIndex(string letters)
		{
			return letters.ToUpperInvariant().Aggregate(0, (index, letter) => index * 26 + letter - 'A' + 1);
		}
	}

	public class Font
	{
		public object Size { get; set; }
		public object Bold { get; set; }
	}

	public class Hyperlinks
	{
		// The cell shows the link's text.
		public object Add(object anchor, string address, object subAddress, object screenTip, object textToDisplay)
		{
			((Range)anchor).setValue(textToDisplay);
			return null;
		}
	}
}
