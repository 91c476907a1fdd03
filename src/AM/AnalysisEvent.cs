/*
 * Builds analytics design events from ordered name layers and sends them through GA.API.Design,
 * echoing each one to DeLogger. AnalysisEvent keeps its layers in a list and joins them with ':'
 * to form the event name. It also flags when a value or location has been set, so an assigned zero
 * is not read as "no value". AnalysisManager's ReportDesign overloads post the event first, then
 * call Report, which hands it to DeLogger.Log and DeLogger.Debug according to two static switches.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AM
{
	public class AnalysisEvent 
	{
		protected LinkedList<string> events = new LinkedList<string>();
		private float value;
		/// <summary>
		/// Set by the Value setter; it lets an assigned 0 be told apart from no value, which
		/// decides which ReportDesign overload runs.
		/// </summary>
		private bool valueAssigned;
		private Vector3 location;
		private bool locationAssigned;

		public AnalysisEvent(string layer)
		{
			AddLayer(layer);
		}

		public AnalysisEvent(AnalysisEvent evnt)
		{
			// The layer list is copied, so layers later added to the copy leave the source event
			// unchanged.
			this.events = new LinkedList<string>(evnt.events);
			this.value = evnt.value;
			this.location = evnt.location;
			this.valueAssigned = evnt.valueAssigned;
			this.locationAssigned = evnt.locationAssigned;
		}

		public string EventName
		{
			get
			{
				StringBuilder builder = new StringBuilder();
				// Layers are joined in insertion order with ':' between them, so Level, Pipe,
				// Enter gives "Level:Pipe:Enter"; with no layers the name is empty.
				for(LinkedListNode<string> eventName = events.First; eventName != null; eventName = eventName.Next)
				{
					builder.Append(eventName.Value);
					if(eventName.Next != null)
						builder.Append(':');
				}
				return builder.ToString();
			}
		}

		public float Value
		{
			set 
			{ 
				this.value = value;
				this.valueAssigned = true;
			} 
			get 
			{ 
				return value;
			} 
		}

		public bool ValueAssigned { get { return valueAssigned; } }

		public Vector3 Location
		{
			set 
			{ 
				this.location = value;
				this.locationAssigned = true;
			} 
			get 
			{ 
				return location;
			} 
		}

		public bool LocationAssigned { get { return locationAssigned; } }

		public LinkedList<string> Events
		{
			get
			{
				return new LinkedList<string>(events);
			}
		}

		public static AnalysisEvent AddLayer(AnalysisEvent evnt, string layer)
		{
			AnalysisEvent newEvent = new AnalysisEvent(evnt);
			newEvent.AddLayer(layer);
			return newEvent;
		}

		public AnalysisEvent AddLayer(string layer)
		{
			events.AddLast(layer);
			return this;
		}

		public AnalysisEvent AddLayer(AnalysisEvent layers)
		{
			// Appends the other event's layers after this one's in a fresh list; the other event's
			// value and location are not taken.
			events = new LinkedList<string>(this.events.Concat(layers.events));
			return this;
		}
	}

	public static class AnalysisManager 
	{
		private static bool logAnalysisInfo = false;
		private static bool debugAnalysisInfo = false;

		private static void Report(string content)
		{
			if(LogAnalysisInfo)
				DL.DeLogger.Log(content, "AnalysisManager", true);
			if(DebugAnalysisInfo)
				DL.DeLogger.Debug(content, "AnalysisManager", true); 
		}

		private static void Report(string content, float? value)
		{
			content += "| Value: " + value;
			Report(content);
		}

		private static void Report(string content, Vector3 location)
		{
			content += "| Location: " + location.ToString();
			Report(content);
		}

		private static void Report(string content, float? value, Vector3 location)
		{
			content += "| Value: " + value + "| Location: " + location.ToString();
			Report(content);
		}

		public static bool LogAnalysisInfo
		{
			set
			{
				logAnalysisInfo = value;
			}

			get
			{
				return logAnalysisInfo;
			}
		}

		public static bool DebugAnalysisInfo
		{
			set
			{
				debugAnalysisInfo = value;
			}

			get
			{
				return debugAnalysisInfo;
			}
		}


		public static void ReportDesign(string evnt)
		{
			GA.API.Design.NewEvent(evnt);
			Report(evnt);
		}

		public static void ReportDesign(string evnt, float? value)
		{
			GA.API.Design.NewEvent(evnt, value);
			Report(evnt, value);
		}

		public static void ReportDesign(AnalysisEvent evnt)
		{
			if(evnt.ValueAssigned)
				ReportDesign(evnt.EventName, evnt.Value);
			else
				ReportDesign(evnt.EventName);
		}


	}
}
