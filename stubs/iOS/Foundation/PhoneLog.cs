// Stand-in for the phone's screen: what a person would see is printed, one line each, and kept for tests.
using System;
using System.Collections.Generic;

namespace Foundation
{
	public static class PhoneLog
	{
		public static readonly List<string> Lines = new List<string>();

		public static void Print(string line)
		{
			lock (Lines) Lines.Add(line);
			Console.WriteLine(line);
		}
	}
}
