// Stand-in for the game-analytics plug-in: design events are printed, not sent.
public static class GA {
	public static class API {
		public static class Design {
			public static void NewEvent(string eventName) { System.Console.WriteLine("GA: " + eventName); }
		}
	}
}
