namespace SpaceTime.DataModel
{
	internal class UIDFactory
	{
		private static UIDFactory _instance = null; // the unique instance
		private long _incrementalCounter;
			
		// Initializes a new instance of the UIDFactory class.
		private UIDFactory() 
		{ 
			_incrementalCounter = 0;
		}

		// Allows the client to access the unique instance. 
		public static UIDFactory GetInstance()
		{
			if (_instance == null) { _instance = new UIDFactory(); }
			return _instance;
		}

		// Generates new UID.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public long NewUID()
		{
			// Synchronized makes the increment and return atomic per instance. Ids start at 1 and
			// grow by one per call.
			_incrementalCounter++;
			return _incrementalCounter;
		}
   	}
}
