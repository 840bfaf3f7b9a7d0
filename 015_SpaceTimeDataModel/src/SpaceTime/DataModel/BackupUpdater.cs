using System;
using System.Threading;

namespace SpaceTime.DataModel
{
	/// <summary>The thread created by the data adapter, used to periodically save the world state backup.</summary>
	internal class BackupUpdater
	{
        private SpaceTimeDataAdapterImpl _dataAdapter;
        private int _freq;
        private int _delay;

        /// <summary>
        /// freq and delay arrive in seconds and are kept in milliseconds; freq 60 becomes 60000.
        /// </summary>
        public BackupUpdater(SpaceTimeDataAdapterImpl dataAdapter, int freq, int delay)
        {
            _dataAdapter = dataAdapter;
            _freq = freq * 1000;
            _delay = delay * 1000 ;
        }

        public void Run()
        {
			int sleepTime = _freq;

			while (true) {
                 Thread.Sleep(sleepTime);

				// if a backup is required
				 if (_dataAdapter.BackupRequired == true) {
					 // A backup is saved only once no new request has come for _delay ms;
					 // otherwise the check repeats after half that time.
					 if ((DateTime.Now - _dataAdapter.LastBackupRequestTime).TotalMilliseconds >= _delay) {
						 _dataAdapter.SaveBackup();
						sleepTime = _freq;
					 }
					 else {
						// data modified recently, sleep for a bit
						sleepTime = _delay / 2;
					 }
				 }
            }
        }
	}
}
