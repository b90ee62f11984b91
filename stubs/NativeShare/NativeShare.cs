// Stand-in for the NativeShare plug-in: there is no share sheet here, so it prints what it would share.
using System;
using System.IO;

public static class NativeShare
{
	public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText) =>
		Console.WriteLine("NativeShare.Share \"" + body + "\" " + filePath + " (" + new FileInfo(filePath).Length + " bytes, " + mimeType + ")");
}
