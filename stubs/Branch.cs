// Stand-in for the deep-link service's SDK. No link opened the game here, so a session answers at
// once with no parameters and no error.
using System;
using System.Collections.Generic;

public class Branch {
	public delegate void BranchCallbackWithParams(Dictionary<string, object> parameters, string error);

	public static void initSession(BranchCallbackWithParams callback) {
		Console.WriteLine("deep links: session started");
		callback(new Dictionary<string, object>(), null);
	}
}
