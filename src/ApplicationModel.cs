/*
 * Holds game-wide settings and results as static fields, so every scene reads and writes the same
 * values without needing an instance. WriteProperties saves the nine record times to a text file
 * in Unity's persistent data folder, one "name#value" line each. ReadProperties parses that file
 * back into the same fields. The other fields are not saved by either method and only live in
 * memory.
 */
using System;
using System.IO;

public class ApplicationModel {

	public static int difficulty=0; //1-easy, 2-medium, 3-hard

	public static bool freezeWalking = false;

	//data storage
	public static int recordTimeSecsEasy = -1;
	public static int recordTimeSecsMedium = -1;
	public static int recordTimeSecsHard = -1;
	/// <summary>
	/// The suffixes 1 and 2 add two more easy/medium/hard sets. All nine start at -1 until
	/// ReadProperties or other code assigns them.
	/// </summary>
	public static int recordTimeSecsEasy1 = -1;
	public static int recordTimeSecsMedium1 = -1;
	public static int recordTimeSecsHard1 = -1;
	public static int recordTimeSecsEasy2 = -1;
	public static int recordTimeSecsMedium2 = -1;
	public static int recordTimeSecsHard2 = -1;

	public static DateTime lastGameStartingTime = DateTime.MaxValue;
	/// <summary>
	/// StartingSceneScript reads the file only while lastGameEndingTime still equals this MinValue
	/// default.
	/// </summary>
	public static DateTime lastGameEndingTime = DateTime.MinValue;

	public static bool enableIntesAds = false;
	
	public static bool levelDone = false;

	public static float frameRateDetected = 0;

	public static bool bannersEnabled = false;

	public static int controlMethod = 1;

	public static bool scaleDouble = false;

	public static bool scale075 = false;

	public static int season=0; //0-summer, 1-winter, 2-wizard
	

	public static void WriteProperties()
	{
		String path = "WASapplprops.txt";

		//use persistent storage rather than local application directory (Android can't create files there)
		var dir = UnityEngine.Application.persistentDataPath;
		
		var fn = dir + "/" + path;
		
		// The file name is fixed and the false argument turns off appending, so each call replaces
		// the whole file.
		using (StreamWriter outfile = 
		       new StreamWriter(fn, false)) {
			//store as lines name#value
			outfile.WriteLine("recordTimeSecsEasy#" + recordTimeSecsEasy);
			outfile.WriteLine("recordTimeSecsMedium#" + recordTimeSecsMedium);
			outfile.WriteLine("recordTimeSecsHard#" + recordTimeSecsHard);

			outfile.WriteLine("recordTimeSecsEasy1#" + recordTimeSecsEasy1);
			outfile.WriteLine("recordTimeSecsMedium1#" + recordTimeSecsMedium1);
			outfile.WriteLine("recordTimeSecsHard1#" + recordTimeSecsHard1);

			outfile.WriteLine("recordTimeSecsEasy2#" + recordTimeSecsEasy2);
			outfile.WriteLine("recordTimeSecsMedium2#" + recordTimeSecsMedium2);
			outfile.WriteLine("recordTimeSecsHard2#" + recordTimeSecsHard2);
		}
	}
	
	public static void ReadProperties()
	{	
		String path = "WASapplprops.txt";

		//use persistent storage rather than local application directory (Android can't create files there)
		var dir = UnityEngine.Application.persistentDataPath;
		
		var fn = dir + "/" + path;
		
		// A missing file makes the reader constructor throw before any field changes.
		// StartingSceneScript.Start catches and logs that exception.
		using (StreamReader outfile = 
		       new StreamReader(fn)) {
			String textLine;
			char[] separatorChars = new char[] { '#' };
			
			while ((textLine = outfile.ReadLine()) != null) {
				UnityEngine.Debug.Log("PropertiesLine:" + textLine);
				// For example, "recordTimeSecsHard#95" splits into parts[0] "recordTimeSecsHard",
				// which picks the field, and parts[1] "95", which becomes 95.
				string[] parts = textLine.Split (separatorChars);
				//parse string and assign integers
				if(parts[0].Equals("recordTimeSecsEasy")) {
					// A non-numeric value makes Convert.ToInt32 throw, so earlier lines stay
					// applied and later lines go unread.
					recordTimeSecsEasy = Convert.ToInt32(parts[1]);
				} else if(parts[0].Equals("recordTimeSecsMedium")) {
					recordTimeSecsMedium = Convert.ToInt32(parts[1]);
				} else if(parts[0].Equals("recordTimeSecsHard")) {
					recordTimeSecsHard = Convert.ToInt32(parts[1]);

				}else if(parts[0].Equals("recordTimeSecsEasy1")) {
					recordTimeSecsEasy1 = Convert.ToInt32(parts[1]);
				} else if(parts[0].Equals("recordTimeSecsMedium1")) {
					recordTimeSecsMedium1 = Convert.ToInt32(parts[1]);
				} else if(parts[0].Equals("recordTimeSecsHard1")) {
					recordTimeSecsHard1 = Convert.ToInt32(parts[1]);

				}else if(parts[0].Equals("recordTimeSecsEasy2")) {
					recordTimeSecsEasy2 = Convert.ToInt32(parts[1]);
				} else if(parts[0].Equals("recordTimeSecsMedium2")) {
					recordTimeSecsMedium2 = Convert.ToInt32(parts[1]);
				} else if(parts[0].Equals("recordTimeSecsHard2")) {
					recordTimeSecsHard2 = Convert.ToInt32(parts[1]);

				}
				else {
					// An unknown key is only logged, and reading goes on with the next line.
					UnityEngine.Debug.Log ("Unknown properties in props file");
				}
			}
		}
	}
}
