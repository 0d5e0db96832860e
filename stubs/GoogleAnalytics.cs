// Stand-in for the analytics plug-in: it reports each screen it is told of on standard output.
using System;

public class GoogleAnalytics {
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string title) {
		Console.WriteLine("analytics screen: " + title);
	}
}
