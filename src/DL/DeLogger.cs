/*
 * Provides static logging and debug output configured from a scene component. Awake sets the log
 * folder under Application.persistentDataPath and copies every inspector setting into static
 * state, so Log needs Awake to have run first. Log appends a timestamped line to a text file whose
 * name depends on a separation tag and the interval. Debug writes to the Unity console, filtered
 * by a tag list, and can buffer lines into content. Each can mirror its output to the other, and
 * the DEBUG and LOG tags plus the never flags stop the mirror from bouncing back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using System.Text;

namespace DL
{
	public class DeLogger: MonoBehaviour
	{
		public const string DEBUG = "DEBUG";
		public const string LOG = "LOG";
		public const string LOG_EXTENSION = ".txt";

		public bool _DisplayDebugBox = false;

		public bool _LogDebug = false;
		
		public bool _DebugLog = false;
		public LoggingInterval _interval;
		public bool _UseSensoredDebugList = false;
		public string[] _SensoredDebugList;
		public string[] _SeparationLogList;
		private static bool enableDebug = false;
		private static string name = null;
		private static bool enableLog = false;
		private static bool logDebug = false;
		private static bool debugLog = false;
		private static bool useSpecialLogList = false;
		private static bool useSensoredDebugList = false;
		private static bool sensoredDebugList = false;
		private static bool enableUntaggedDebugInfo = false;
		/// <summary>
		/// Gathers debug lines, each ending in '\n', while DisplayDebugBox is on.
		/// </summary>
		public static string content = string.Empty;
		public string _Name = "JellyJails";
		public bool _EnableDebug = true;
		public bool _EnableLog = true;
		/// <summary>
		/// Always true here, so every tag added from _SensoredDebugList at Awake is allowed.
		/// </summary>
		private bool _OnlyAllowSensoredList = true;
		public bool _EnableUntaggedDebugInfo = true;
		
		private static string logPath = string.Empty;
		
		public static string LogPath 
		{
			get{ return logPath; }
		}
		
		public static LoggingInterval Interval
		{
			get; set;
		}
		
		private static HashSet<DeLoggerListItem> sensorList = new HashSet<DeLoggerListItem> ();
		private static HashSet<DeLoggerListItem> separationLogList = new HashSet<DeLoggerListItem> ();
		

		private void Awake() 
		{
			logPath = Application.persistentDataPath + "/LOG";
			
			StringBuilder builder = new StringBuilder();
			builder.AppendLine("-----------------DeLogger INITIATED-----------------");
			builder.AppendLine("Version 1.0b");
			builder.Append("Log Root Path: ");
			builder.AppendLine(LogPath);
			builder.AppendLine("-----------------DeLogger INITIATED-----------------");
			
			UnityEngine.Debug.Log(builder.ToString());
			
			//Initialize all static memebers with initial values specified in  editor
			EnableDebug   = _EnableDebug;
			EnableLog     = _EnableLog;
			LogDebug      = _LogDebug;
			DebugLog      = _DebugLog;
			UseSensoredDebugList  = _UseSensoredDebugList;
			AddDebugList (_SensoredDebugList, _OnlyAllowSensoredList);
			EnableUntaggedDebugInfo = _EnableUntaggedDebugInfo;
			Interval      = _interval;
			Name          = _Name;
			AddSeparationLogList (_SeparationLogList);
			DisplayDebugBox = _DisplayDebugBox;
		}

		public static bool DisplayDebugBox
		{
			get; set;
		}
		
		public static bool EnableDebug
		{
			get { return enableDebug; }
			set { enableDebug = value; }
		}
		
		public static string Name
		{
			get { return name; }
			set { name = value; }
		}
		
		public static bool EnableLog
		{
			get { return enableLog; }
			set { enableLog = value; }
		}
		
		public static bool LogDebug
		{
			get { return logDebug; }
			set { logDebug = value; }
		}
		
		public static bool DebugLog
		{
			get { return debugLog; }
			set { debugLog = value; }
		}
		
		public static bool UseSpecialLogList
		{
			get { return useSpecialLogList; }
			set { useSpecialLogList = value; }
		}
		
		public static bool UseSensoredDebugList
		{
			get { return useSensoredDebugList; }
			set { useSensoredDebugList = value; }
		}
		
		public static bool SensoredDebugList
		{
			get { return sensoredDebugList; }
			set { sensoredDebugList = value; }
		}
		
		public static bool EnableUntaggedDebugInfo
		{
			get { return enableUntaggedDebugInfo; }
			set { enableUntaggedDebugInfo = value; }
		}
		
		public static void Log(string msg = null, string tag = null, bool neverDebug = false)
		{
			if ((EnableLog))
			{
				string savePath = LogPath;
				string filename = "Log";
				
				// A tag in the separation list gets its own file, named "Log" plus the tag.
				if(separationLogList.Contains(new DeLoggerListItem(tag)))
					filename += tag;
				
				// The suffix adds year, then month name, then day, then hour as the interval
				// shrinks; an interval not listed adds nothing, so all lines share one file.
				switch(Interval)
				{
				case LoggingInterval.Yearly:
					filename += DateTime.Now.ToString ("yyyy");
					break;
				case LoggingInterval.Monthly:
					filename += DateTime.Now.ToString ("yyyyMMMM");
					break;
				case LoggingInterval.Daily:
					filename += DateTime.Now.ToString ("yyyyMMMMdd");
					break;
				case LoggingInterval.Hourly:
					filename += DateTime.Now.ToString ("yyyyMMMMddHH");
					break;
				}
				
				Directory.CreateDirectory (savePath);
				savePath += "/" + filename + LOG_EXTENSION;
				// Opened in append mode and closed on every call, so each line is on disk when Log
				// returns.
				StreamWriter file = new StreamWriter (savePath, true);
				string loggedText = DateTime.Now.ToString ("yyyyMMMMdd-HH:mm:ss| ") + (string.IsNullOrEmpty (tag) ? string.Empty : tag + ": ") + msg;
				// Echoes to the console tagged LOG, which Debug never writes back; lines that came
				// from Debug carry the DEBUG tag and are not echoed.
				if (DebugLog && tag != DEBUG && !neverDebug)
				{
					Debug (loggedText, LOG);
				}
				file.WriteLine (loggedText);
				file.Flush ();
				file.Close ();
			}
		}
		
		public static void Debug(string msg = null, string tag = null, bool neverLog = false)
		{
			if (EnableDebug)
			{
				if (string.IsNullOrEmpty (msg))
					msg = DateTime.Now.ToString ();
				
				// Untagged messages skip the tag list and are gated only by
				// enableUntaggedDebugInfo.
				if (string.IsNullOrEmpty (tag))
				{
					if(!enableUntaggedDebugInfo)
						return;
				}
				else if (UseSensoredDebugList)
				{
					DeLoggerListItem listItem = new DeLoggerListItem (tag);
					// Contains uses the item as comparer and matches by name only. Find then
					// compares name and allow flag; on no match it returns a default item whose
					// Allow is false. So a tag passes only if an entry of that name is marked
					// allowed, and unknown tags are dropped.
					if (sensorList.Contains (listItem, listItem))
					{
						List<DeLoggerListItem> resultList = new List<DeLoggerListItem> (sensorList);
						listItem = resultList.Find (target =>
						                            {
							return target.Equals (listItem);
						}
						);
						if (!listItem.Allow)
							return;
					}
					else
						return;
				}
				
				string loggedText = (string.IsNullOrEmpty (tag) ? string.Empty : tag + ": ") + msg;
				UnityEngine.Debug.Log (loggedText);
				
				if(DisplayDebugBox)
					content = content + loggedText + '\n';
				
				// Mirrors to the file tagged DEBUG so Log does not echo it back.
				if (LogDebug && tag != LOG && !neverLog)
				{
					Log (loggedText, DEBUG);
				}
				
				
			}
		}
		
		public static bool AddDebugList(ICollection<string> list, bool allowAll = true)
		{
			bool all = true;
			foreach (string s in list)
			{
				// Add is evaluated before && so every name is added even after an earlier failure;
				// the result is true only if all names were non-null and new.
				if(s != null)
					all = sensorList.Add (new DeLoggerListItem (s, allowAll)) && all;
				else
					all = false;
			}
			
			return all;
		}
		
		public static bool AddDebugList(string item, bool allow = true)
		{
			if (item == null)
				return false;
			
			return sensorList.Add (new DeLoggerListItem (item, allow));
		}
		
		public static bool AddSeparationLogList(ICollection<string> list)
		{
			bool all = true;
			foreach (string s in list)
			{
				// Same rule as AddDebugList: true only when all names are non-null and newly
				// added.
				if(s != null)
					all = separationLogList.Add (new DeLoggerListItem (s)) && all;
				else
					all = false;
			}
			
			return all;
		}
		
		public static bool AddSeparationLogList(string item)
		{
			if (item == null)
				return false;
			
			return separationLogList.Add (new DeLoggerListItem (item));
		}
		
		/// <summary>
		/// The HashSets compare items with default struct equality, which checks both name and
		/// allow; the comparer methods here match on name alone and serve Debug's lookup.
		/// </summary>
		private struct DeLoggerListItem: IEqualityComparer<DeLoggerListItem>
		{
			private string name;
			private bool allow;
			
			public DeLoggerListItem(string name, bool allow = true)
			{
				this.name = name;
				this.allow = allow;
			}
			
			public string Name
			{
				get
				{
					return name;
				}
				set {  name = value; }
			}
			
			public bool Allow
			{
				get { return allow; }
				set { allow = value; }
			}

			public bool Equals (DeLoggerListItem x, DeLoggerListItem y)
			{
				return x.Name == y.Name;
			}
			
			public int GetHashCode (DeLoggerListItem obj)
			{
				// A null name throws here; the Add methods refuse null names.
				return (obj.name.GetHashCode ());
			}
		}
	}

}
