using System;

public static class Program
{
	public static void Main(string[] a_args)
	{
		Console.WriteLine("boot not written yet");
	}
}
