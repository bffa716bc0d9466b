/*
 * Checks, as a caller would, how UDTResult writes error logs under Error_Logs in the current
 * directory and how it survives serialization. The constructor and Dispose give each test its own
 * temporary working directory, and LogPath rebuilds the expected file name for today so the tests
 * can read what was written.
 */
namespace WelnoRel.SAMS.UDT.Tests
{
	using System;
	using System.Data;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;
	using Xunit;

	/// <summary>
	/// The logs land under the current directory, so each test runs in a fresh temporary one and
	/// restores the old one afterwards; xunit runs the tests of one class one after another.
	/// </summary>
	public class UDTResultTests : IDisposable
	{
		private readonly string msOldDirectory;
		private readonly string msDirectory;

		public UDTResultTests()
		{
			msOldDirectory = Environment.CurrentDirectory;
			// The "N" format gives 32 hex digits with no hyphens, so each test gets a unique
			// folder.
			msDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(msDirectory);
			Environment.CurrentDirectory = msDirectory;
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = msOldDirectory;
			// The old directory is restored first, so the folder being deleted is no longer the
			// working directory; the recursive delete also removes the logs written inside it.
			Directory.Delete(msDirectory, true);
		}

		private static string LogPath(string sPrefix)
		{
			DateTime today = DateTime.Today;
			// The month and day are padded to two digits, so month 3 and day 5 become "03" and
			// "05".
			return Path.Combine("Error_Logs", string.Format("{0} {1} {2:00} {3:00}.txt", sPrefix, today.Year, today.Month, today.Day));
		}

		[Fact]
		public void WriteErrorAppendsEntriesToTheDaysLog()
		{
			UDTResult.PSDomainName = "CORP";
			UDTResult oResult = new UDTResult();
			oResult.MsDomainName = "INSTANCE";
			oResult.Source = "Audit";
			oResult.Message = "first";
			oResult.WriteError();
			oResult.Message = "second";
			oResult.WriteError();

			string sLog = File.ReadAllText(LogPath("ErrorLog"));
			// Splitting on the marker gives one more piece than there are matches: two writes give
			// three pieces, so the count is 2.
			Assert.Equal(2, sLog.Split(new string[] { "Domain Name: [CORP]" }, StringSplitOptions.None).Length - 1);
			Assert.DoesNotContain("INSTANCE", sLog);
			Assert.Contains("Audit" + Environment.NewLine + "-----", sLog);
			Assert.True(sLog.IndexOf("first") < sLog.IndexOf("second"));
		}

		[Fact]
		public void WriteErrorWithANameWritesItsOwnLogAndSwallowsFailures()
		{
			UDTResult oResult = new UDTResult();
			oResult.Message = "named";
			oResult.WriteError("Oracle");
			Assert.Contains("named", File.ReadAllText(LogPath("ErrorLogs-Oracle")));
			Assert.False(File.Exists(LogPath("ErrorLog")));

			TextWriter oOldOut = Console.Out;
			StringWriter oOut = new StringWriter();
			Console.SetOut(oOut);
			try
			{
				// A NUL character makes the path invalid, and the test expects WriteError to print
				// to the console instead of throwing.
				oResult.WriteError("bad\0name");
			}
			finally
			{
				Console.SetOut(oOldOut);
			}
			Assert.NotEqual("", oOut.ToString().Trim());
		}

		[Fact]
		public void UDTResultSurvivesABinaryFormatterRoundTrip()
		{
			DataTable oTable = new DataTable("Users");
			oTable.Columns.Add("Name", typeof(string));
			oTable.Rows.Add("scott");
			UDTResult oResult = new UDTResult();
			oResult.Number = enmERR.recNotFound;
			oResult.Message = "no such user";
			oResult.DataTable = oTable;

			MemoryStream oStream = new MemoryStream();
			new BinaryFormatter().Serialize(oStream, oResult);
			// The stream is rewound so that deserializing starts from the first byte.
			oStream.Position = 0;
			UDTResult oCopy = (UDTResult)new BinaryFormatter().Deserialize(oStream);

			Assert.Equal(oCopy.RecNotFound, oCopy.Number);
			Assert.Equal("no such user", oCopy.Message);
			Assert.Equal("scott", oCopy.DataTable.Rows[0]["Name"]);
		}
	}
}
