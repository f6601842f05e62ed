// Stand-in for the ScreenshotManager plug-in, not that plug-in: nothing is drawn here, so a shot is a
// blank placeholder file album/name.type under the system temp folder. As the real one, it raises
// OnScreenshotSaved(path) on a later frame, once the frame is drawn.
using System;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
	public static event Action<string> OnScreenshotSaved;

	public static void SaveScreenshot (string a_fileName, string a_albumName, string a_fileType)
	{
		string folder = Path.Combine (Path.GetTempPath (), a_albumName);
		string path = Path.Combine (folder, a_fileName + "." + a_fileType);
		PlayerLoop.AtEndOfFrame (() =>
		{
			Directory.CreateDirectory (folder);
			File.WriteAllBytes (path, new byte[0]);
			if (OnScreenshotSaved != null)
				OnScreenshotSaved (path);
		});
	}
}
