/*
 * Periods for logging, from the longest to the shortest.
 */
namespace DL {
	public enum LoggingInterval {
		Yearly,
		Monthly,
		Daily,
		Hourly
	}
}
