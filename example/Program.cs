namespace WelnoRel.SAMS.UDT.Example
{
	using System;

	/// <summary>
	/// Does what a caller of the library does: fills a UDTResult, compares its Number and logs it.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.WriteLine("usage: Example.exe DOMAIN SOURCE MESSAGE [LOGNAME]");
				return 1;
			}

			UDTResult.PSDomainName = args[0];
			UDTResult oResult = new UDTResult();
			Console.WriteLine("new result is successOk: " + (oResult.Number == oResult.successOk));

			oResult.Number = enmERR.sqlServerNotExist;
			oResult.pbSuccess = false;
			oResult.Source = args[1];
			oResult.Message = args[2];
			if (args.Length > 3)
			{
				oResult.WriteError(args[3]);
			}
			else
			{
				oResult.WriteError();
			}

			Console.WriteLine("logged " + oResult.Number + " = " + (int)oResult.Number);
			Console.WriteLine("log folder: " + Environment.CurrentDirectory);
			return 0;
		}
	}
}
