using UnityEngine;

// Interface for logging to a file
public class Logging : MonoBehaviour 
{
		// Change this to write or not using a log file
		public const bool writeLogfile = true;
	
		/// <summary>
		/// These methods have no body, so calls to them do nothing whatever writeLogfile is set to.
		/// </summary>
		public static void Log(string data) 
		{
		}
	
		public static void WriteToLogFile(string data) 
		{
		}
	
		public static void ClearCurrentFile() 
		{
		}
}
