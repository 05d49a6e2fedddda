/*
 * Appends messages, without adding newlines, to a relative log file and ignores any write error.
 */
using System;
using System.IO;

namespace OskKeyboard  {
	public class Log
	{
		private const string PATH = "log.txt";

		public static void LogInfo(string mes)
		{
			try {
				File.AppendAllText (PATH, mes);
			} catch(Exception){
				
			}
		}

	}
}
